/*
 * A UiControl that also reads two short payload values, ReadPayload and ClearPayload, from
 * attributes.
 */
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels
{
    public class DtcControl : UiControl
    {
        [XmlAttribute] public short ReadPayload { get; set; }
        [XmlAttribute] public short ClearPayload { get; set; }
    }
}
