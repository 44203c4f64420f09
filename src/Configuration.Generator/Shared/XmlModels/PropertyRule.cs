/*
 * Rule models. PropertyRule ties a parameter id to conditions (a value, a sum, comparison bounds
 * or a condition string), with a message, Yes and No action lists and nested If dependencies.
 * DinSet maps button and parameter value strings to actions.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels;

[XmlRoot]
public class PropertyRule
{
    [XmlAttribute(AttributeName = "ForParameterId")]
    public int ForParameterId { get; set; }

    [XmlAttribute(AttributeName = "WhenValue")]
    public string WhenValue { get; set; }

    [XmlAttribute(AttributeName = "WhenSum")]
    public string WhenSum { get; set; }

    /// <summary>
    /// These integer attributes read as 0 when absent, so a missing bound and an explicit 0 look
    /// the same.
    /// </summary>
    [XmlAttribute(AttributeName = "WhenMoreThan")]
    public int WhenMoreThan { get; set; }

    [XmlAttribute(AttributeName = "WhenLessThan")]
    public int WhenLessThan { get; set; }

    [XmlAttribute(AttributeName = "Condition")]
    public string Condition { get; set; }
        
    [XmlAttribute(AttributeName = "Message")]
    public string Message { get; set; }

    [XmlElement(ElementName = "YesAction")]
    public List<Action> YesActions { get; set; }

    [XmlElement(ElementName = "NoAction")]
    public List<Action> NoActions { get; set; }
    
    [XmlElement(ElementName = "If")]
    public List<RuleDependence> Dependencies { get; set; }
}
public class DinSet
{
    [XmlAttribute] public string ButtonValues { get; set; }
    [XmlAttribute] public string ParameterValues { get; set; }
    [XmlAttribute] public string Message { get; set; }
    /// <summary>
    /// The DoAction elements fill YesActions, the same property name PropertyRule uses.
    /// </summary>
    [XmlElement(ElementName = "DoAction")] public List<Action> YesActions { get; set; }
    [XmlElement(ElementName = "NoAction")] public List<Action> NoActions { get; set; }

}
