/*
 * Polygon geozone point settings: start id, offset, number of points, a step, decimal longitude
 * and latitude bounds, and an integer Version.
 */
using System.Xml.Serialization;
using Teltonika.WPF.Base;

namespace Configuration.Generator.Shared.XmlModels;

[XmlRoot]
public class PolygonConfiguration : Model
{
    [XmlAttribute] public int StartId { get; set; }
    [XmlAttribute] public int Offset { get; set; }
    [XmlAttribute] public int PointsCount { get; set; }
    [XmlAttribute] public double Increment { get; set; }
    [XmlAttribute] public decimal MinLong { get; set; }
    [XmlAttribute] public decimal MaxLong { get; set; }
    [XmlAttribute] public decimal MinLat { get; set; }
    [XmlAttribute] public decimal MaxLat { get; set; }
    [XmlAttribute] public int Version { get; set; }
}
