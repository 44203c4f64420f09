/*
 * Describes a range slider control. It carries integer MinValue and MaxValue bounds, a units id
 * and a localization id, and an Invert flag. Each repeated Thumb element becomes one Thumb, which
 * binds a parameter id to a localization id.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels.RangeSlider;

public class RangeSliderModel : UiControl
{
  [XmlAttribute]
  public int MinValue { get; set; }

  [XmlAttribute]
  public int MaxValue { get; set; }

  [XmlAttribute]
  public string UnitsId { get; set; }

  [XmlAttribute]
  public string LostLocalizationId { get; set; }

  /// <summary>
  /// The initializer makes this true, so a slider element without an Invert attribute reads back
  /// with Invert set.
  /// </summary>
  [XmlAttribute]
  public bool Invert { get; set; } = true;

  [XmlElement("Thumb")]
  public List<Thumb> Thumbs { get; set; }
}

public class Thumb
{
  [XmlAttribute]
  public int ParameterId { get; set; }

  [XmlAttribute]
  public string LocalizationId { get; set; }
}
