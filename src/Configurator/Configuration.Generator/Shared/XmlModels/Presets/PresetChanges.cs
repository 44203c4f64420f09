using System.Collections.Generic;
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels.Presets;

/// <summary>
/// Parameter changes in a preset: a message attribute and repeated Parameter elements, each giving
/// a target value.
/// </summary>
public class PresetChanges
{
    [XmlAttribute]
    public string Message { get; set; }
    [XmlElement(ElementName = "Parameter")]
    public List<PresetParameterToChange> Parameters { get; set; }
}
