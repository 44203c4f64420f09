/*
 * Bluetooth view configuration with no members beyond those it inherits.
 */
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels;

[XmlRoot]
public sealed class BluetoothConfiguration : ViewConfigurationBase
{
}
