/*
 * Geofencing view section: the base view data plus an OutputControl element and a Geozones element
 * mapped to GeozoneCollection.
 */
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels;

[XmlRoot]
public sealed class GeofencingConfiguration : ViewConfigurationBase
{
    [XmlElement("OutputControl")] public GeozoneItem OutputControl { get; set; }
    [XmlElement("Geozones")] public GeozoneCollection GeozoneCollection { get; set; }
}
