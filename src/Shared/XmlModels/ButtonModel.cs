/*
 * UI control model whose XML attributes hold a request id, acknowledgement and
 * negative-acknowledgement response ids, a payload and a timeout.
 */
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels;

public class ButtonModel : UiControl
{
    [XmlAttribute]
    public string RequestId { get; set; }

    [XmlAttribute]
    public string ResponseAckId { get; set; }

    [XmlAttribute]
    public string ResponseNackId { get; set; }

    [XmlAttribute]
    public string Payload { get; set; }

    [XmlAttribute]
    public int Timeout { get; set; }
}
