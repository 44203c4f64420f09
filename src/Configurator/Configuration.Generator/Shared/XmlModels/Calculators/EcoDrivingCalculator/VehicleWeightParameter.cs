using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels.Calculators.EcoDrivingCalculator;

/// <summary>
/// Weight range for the calculator. It maps the DefaultWeight attribute to Weight, alongside
/// minimum, maximum and increment attributes read from XML.
/// </summary>
public class VehicleWeightParameter : Teltonika.WPF.Base.Model
{
    [XmlAttribute("DefaultWeight")]
    public int Weight { get; set; }
    [XmlAttribute] 
    public int MinWeight { get; set; }
    [XmlAttribute]
    public int MaxWeight { get; set; }
    [XmlAttribute]
    public int WeightIncrement { get; set; }
}
