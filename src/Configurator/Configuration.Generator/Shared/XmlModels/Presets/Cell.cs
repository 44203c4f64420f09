using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels.Presets
{
    /// <summary>
    /// One preset cell: a string value placed at a row and column given as attributes.
    /// </summary>
    public class Cell
    {
        [XmlAttribute]
        public int Row { get; set; }
        [XmlAttribute]
        public int Column { get; set; }
        [XmlAttribute]
        public string Value { get; set; }
    }
}
