using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels.Presets;

/// <summary>
/// One preset change: the parameter Id and the value to set.
/// </summary>
public class PresetParameterToChange
{
    [XmlAttribute]
    public int Id { get; set; }
    [XmlAttribute]
    public string ToValue { get; set; }
}
