/*
 * Root XML element that wraps a single Preset child for deserialization.
 */
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels.Presets
{
    [XmlRoot]
    public class PresetRoot
    {
        [XmlElement(ElementName = "Preset")]
        public Preset Preset { get; set; }
    }
}
