/*
 * XML preset with an Id attribute, repeated Cell elements and a Changes element. Name has no
 * attribute mapping, so the serializer reads it as an element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels.Presets
{
    [XmlRoot]
    public class Preset
    {
        [XmlAttribute]
        public int Id { get; set; }
        [XmlElement(ElementName = "Cell")]
        public List<Cell> Cells { get; set; }
        [XmlElement(ElementName = "Changes")]
        public PresetChanges Changes { get; set; }
        public string Name { get; set; }
    }
}
