/*
 * Digital output block layout. It has a label, an offset, an item count and a shared item label,
 * plus four UiControl child elements: enable, on duration, off duration and active time.
 */
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels
{
    public class DoutConfiguration
    {
        [XmlAttribute] public string Label { get; set; }
        [XmlAttribute] public int Offset { get; set; }
        [XmlAttribute] public int ItemsCount { get; set; }
        [XmlAttribute] public string ItemsLabel { get; set; }
        [XmlElement] public UiControl Enable { get; set; }
        [XmlElement] public UiControl DoutOnDuration { get; set; }
        [XmlElement] public UiControl DoutOffDuration { get; set; }
        [XmlElement] public UiControl ActiveTime { get; set; }
    }
}
