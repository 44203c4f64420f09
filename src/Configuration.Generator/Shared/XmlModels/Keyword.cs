/*
 * Keyword view section that also carries a ParameterId attribute.
 */
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels
{
    [XmlRoot]
    public sealed class Keyword: ViewConfigurationBase
    {
        [XmlAttribute] public int ParameterId { get; set; }
    }
}
