/*
 * Describes a block of IO-dependency parameters by item count and start id. It also holds a
 * header, the name of the dependent IO view and an optional nested collection.
 */
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels
{
    [XmlRoot]
    public class IoDependencyConfiguration
    {
        [XmlAttribute] public int ItemCount { get; set; }
        [XmlAttribute] public int StartId { get; set; }
        [XmlAttribute] public string Header { get; set; }
        [XmlAttribute] public string DependentIoViewName { get; set; }

        [XmlElement] public CollectionConfiguration CollectionConfiguration { get; set; }
    }
}
