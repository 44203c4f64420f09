/*
 * Numeric delay parameter settings, read from attributes and used by GeozoneCollection. They give
 * a start id and offset, the value type, a step, decimal min and max bounds, a default and units.
 */
using System.Xml.Serialization;
using Teltonika.WPF.Base;

namespace Configuration.Generator.Shared.XmlModels;

[XmlRoot]
public class DelayConfiguration : Model
{
    [XmlAttribute] public int StartId { get; set; }
    [XmlAttribute] public int Offset { get; set; }
    [XmlAttribute] public string ParameterType { get; set; }
    [XmlAttribute] public double Increment { get; set; }
    [XmlAttribute] public decimal Min { get; set; }
    [XmlAttribute] public decimal Max { get; set; }
    [XmlAttribute] public string Default { get; set; }
    [XmlAttribute] public string Units { get; set; }
}
