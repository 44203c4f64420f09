/*
 * A UiControl subtype with no extra members, used as the geofencing OutputControl element.
 */
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels;

public sealed class GeozoneItem : UiControl
{
}
