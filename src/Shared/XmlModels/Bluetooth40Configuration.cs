/*
 * Bluetooth 4.0 view configuration with no members beyond those it inherits.
 */
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels;

[XmlRoot]
public sealed class Bluetooth40Configuration : ViewConfigurationBase
{
}
