/*
 * IO view section: the base view data plus an external-data flag, a command mask, a wiki link and
 * the IOItem elements listed directly under it.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels
{
    [XmlRoot]
    public sealed class IoConfiguration : ViewConfigurationBase
    {
        [XmlAttribute] public bool ExternalData { get; set; }
        [XmlAttribute] public string CommandMask { get; set; }
        [XmlAttribute] public string WikiUrl { get; set; }
        [XmlElement("IOItem")] public List<IoItem> IoItems { get; set; }
    }
}
