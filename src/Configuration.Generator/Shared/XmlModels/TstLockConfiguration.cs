/*
 * Root model for lock settings. LockCount, ParameterStartId and a Collection name are attributes,
 * with one CollectionConfiguration child element.
 */
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels;

[XmlRoot]
public class TstLockConfiguration
{
  [XmlAttribute]
  public int LockCount { get; set; }

  [XmlAttribute]
  public int ParameterStartId { get; set; }

  [XmlAttribute]
  public string Collection { get; set; }

  [XmlElement]
  public CollectionConfiguration CollectionConfiguration { get; set; }
}
