/*
 * XML model of the calculator's defaults: transmission type, driving mode and drive type read from
 * attributes prefixed Default, plus weight and power range elements.
 */
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels.Calculators.EcoDrivingCalculator;

public class EcoDrivingParameters : Teltonika.WPF.Base.Model
{
    [XmlAttribute("DefaultTransmissionType")]
    public int TransmissionType { get; set; }
    [XmlAttribute("DefaultDrivingMode")]
    public int DrivingMode { get; set; }
    [XmlAttribute("DefaultDriveType")]
    public int DriveType { get; set; }
    public VehicleWeightParameter WeightParameter { get; set; }
    public VehiclePowerParameter PowerParameter { get; set; }
}
