/*
 * Settings shared by a run of geozones. StartId, Offset and Count describe the parameter block.
 * Each named child element maps to the UiControl for one per-zone setting, such as shape, radius,
 * coordinates or overspeeding. Polygon, Delay, IoDependency and DoutList carry their own nested
 * configurations.
 */
using Configuration.Generator.Shared.XmlModels.UiControls;
using System.Collections.Generic;
using System.Xml.Serialization;
using Teltonika.WPF.Base;

namespace Configuration.Generator.Shared.XmlModels;

public sealed class GeozoneCollection : Model
{
    [XmlAttribute] public int StartId { get; set; }
    [XmlAttribute] public int Offset { get; set; }
    [XmlAttribute] public int Count { get; set; }
    [XmlAttribute] public string WikiUrl { get; set; }
    /// <summary>
    /// Each control element is optional, and an absent element leaves its property null.
    /// </summary>
    [XmlElement("Priority")] public UiControl Priority { get; set; }
    [XmlElement("GenerateEvent")] public UiControl GenerateEvent { get; set; }
    [XmlElement("EventualRecords")] public UiControl EventualRecords { get; set; }
    [XmlElement("FrameBorder")] public UiControl FrameBorder { get; set; }
    [XmlElement("ShapeType")] public UiControl ShapeType { get; set; }
    [XmlElement("Radius")] public UiControl Radius { get; set; }
    [XmlElement("LatitudeY1")] public UiControl LatitudeY1 { get; set; }
    [XmlElement("LongitudeX1")] public UiControl LongitudeX1 { get; set; }
    [XmlElement("LatitudeY2")] public UiControl LatitudeY2 { get; set; }
    [XmlElement("LongitudeX2")] public UiControl LongitudeX2 { get; set; }
    [XmlElement("Overspeeding")] public UiControl Overspeeding { get; set; }
    [XmlElement("MaxSpeed")] public UiControl MaxSpeed { get; set; }
    [XmlElement("Threshold")] public UiControl Threshold { get; set; }
    [XmlElement("SendSmsTo")] public UiControl SendSmsTo { get; set; }
    [XmlElement("SmsText")] public UiControl SmsText { get; set; }
    [XmlElement("Polygon")] public PolygonConfiguration Polygon { get; set; }
    [XmlElement("Delay")] public DelayConfiguration Delay { get; set; }
    [XmlElement("IoDependency")] public IoDependencyConfiguration IoDependency { get; set; }
    /// <summary>
    /// From here on no element name is given, so each element name defaults to its property name.
    /// </summary>
    [XmlElement] public UiControl DoutCtrl { get; set; }
    [XmlElement] public UiControl GeoDoutEvent { get; set; }
    [XmlElement] public UiControl DoutOnDuration { get; set; }
    [XmlElement] public UiControl DoutOffDuration { get; set; }
    [XmlElement] public UiControl DoutRepeat { get; set; }
    [XmlElement] public DoutConfiguration DoutList { get; set; }
    /// <summary>
    /// This list has no XML attribute, so XmlSerializer maps it by its default rules: a
    /// GeoControlGroups wrapper element holding GroupBox child elements.
    /// </summary>
    public List<GroupBox> GeoControlGroups { get; set; }
}
