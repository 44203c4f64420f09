/*
 * Root Software element. Version, Title and DiffFor are attributes, and repeated Spec and Hardware
 * elements are read into two unwrapped lists.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels
{
  [XmlRoot(ElementName = "Software")]
  public sealed class Software
  {
    [XmlAttribute]
    public string Version { get; set; }

    [XmlAttribute(AttributeName = "Title")]
    public string Title { get; set; }

    [XmlAttribute]
    public string DiffFor { get; set; }

    [XmlElement(ElementName = "Spec")]
    public List<Spec> Specs { get; set; }

    [XmlElement(ElementName = "Hardware")]
    public List<Hardware> Hardwares { get; set; }

    /// <summary>
    /// Hardwares starts as an empty list, so code holding a newly constructed Software can add
    /// hardware entries straight away.
    /// </summary>
    public Software()
    {
      Hardwares = new List<Hardware>();
    }
  }
}
