/*
 * XML model for an eco-driving calculator control, with acceleration, braking and cornering ids as
 * attributes plus nested default parameters.
 */
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels.Calculators.EcoDrivingCalculator;

public class CalculatorModel : UiControl
{
    [XmlAttribute]
    public int AccelerationId { get; set; }
    [XmlAttribute]
    public int BrakingId { get; set; }
    [XmlAttribute]
    public int CorneringId { get; set; }
    public EcoDrivingParameters EcoDrivingParameters { get; set; }
}
