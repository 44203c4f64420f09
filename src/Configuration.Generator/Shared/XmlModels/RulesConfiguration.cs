/*
 * Root of a rules document. Repeated Rule elements fill Rules and repeated DinSet elements fill
 * Dinset, with no wrapping element around either list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels
{
  [XmlRoot]
  public class RulesConfiguration
  {
    [XmlElement(ElementName = "Rule")]
    public List<PropertyRule> Rules { get; set; }

    [XmlElement(ElementName = "DinSet")]
    public List<DinSet> Dinset { get; set; }
  }
}
