using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels.Calculators.EcoDrivingCalculator;

/// <summary>
/// Power range for the calculator: the default from the DefaultPower attribute, with minimum,
/// maximum and increment attributes.
/// </summary>
public class VehiclePowerParameter
{
    [XmlAttribute("DefaultPower")]
    public int Power { get; set; }
    [XmlAttribute]
    public int MinPower { get; set; }
    [XmlAttribute]
    public int MaxPower { get; set; }
    [XmlAttribute]
    public int PowerIncrement { get; set; }
}
