/*
 * Dallas view section; it adds no members to ViewConfigurationBase.
 */
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels
{
    [XmlRoot]
    public class DallasConfiguration: ViewConfigurationBase
    {

    }
}
