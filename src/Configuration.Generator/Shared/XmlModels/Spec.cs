/*
 * Identifies a spec by its integer Id attribute and treats two Spec objects as equal when their
 * Ids match.
 */
using System;
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels;

[XmlRoot(ElementName = "Spec")]
public sealed class Spec : IEquatable<Spec>
{
  [XmlAttribute]
  public int Id { get; set; }

  /// <summary>
  /// XmlSerializer needs this parameterless constructor to create instances while reading.
  /// </summary>
  public Spec()
  {
  }

  public Spec(int id)
  {
    Id = id;
  }

  public bool Equals(Spec? other)
  {
    // A null other makes other?.Id a null int?, which never equals Id, so the result is false.
    return other?.Id == Id;
  }
}
