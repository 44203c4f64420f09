/*
 * XML root whose HardwareVersionType child elements become an array.
 */
using System.Xml.Serialization;

namespace Configuration.Generator;

[XmlRoot("HardwareVersionTypes")]
public class HardwareVersionTypes
{
	[XmlElement("HardwareVersionType")]
	public HardwareVersionType[] Types { get; set; }
}
