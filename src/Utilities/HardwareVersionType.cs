/*
 * XML model for one HardwareVersionType element. Each property comes from the attribute of the
 * same name and stays null when that attribute is absent.
 */
using System.Xml.Serialization;

namespace Configuration.Generator;

[XmlRoot("HardwareVersionType")]
public class HardwareVersionType
{
	[XmlAttribute]
	public string Version { get; set; }

	[XmlAttribute]
	public string BaseOf { get; set; }

	[XmlAttribute]
	public string Alias { get; set; }

	[XmlAttribute]
	public string FmType { get; set; }

	[XmlAttribute]
	public string WikiUrl { get; set; }

	[XmlAttribute]
	public string Attributes { get; set; }
}
