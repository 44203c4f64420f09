/*
 * Models one rule tied to a parameter id. The ValueIs attribute is read into Value, and the rule
 * also carries a Message. Repeated DoAction and NoAction elements, with no wrapping element, fill
 * YesActions and NoActions. Each Action names an ActionType, a target ParameterId and a Value
 * string.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels
{
  public class RuleDependence
  {
    [XmlAttribute(AttributeName = "ParameterId")]
    public int ParameterId { get; set; }

    [XmlAttribute(AttributeName = "ValueIs")]
    public string Value { get; set; }

    [XmlAttribute(AttributeName = "Message")]
    public string Message { get; set; }

    [XmlElement(ElementName = "DoAction")]
    public List<Action> YesActions { get; set; }

    [XmlElement(ElementName = "NoAction")]
    public List<Action> NoActions { get; set; }
  }

  public class Action
  {
    [XmlAttribute]
    public ActionType Type { get; set; }

    [XmlAttribute]
    public int ParameterId { get; set; }

    [XmlAttribute]
    public string Value { get; set; }
  }
}
