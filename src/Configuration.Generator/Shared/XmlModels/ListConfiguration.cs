/*
 * Settings for a generated list of items: name, type, start id and count, layout, text length
 * limits, numeric bounds, validation, mask, default, image and a read-only flag.
 */
using Configuration.Generator.Shared.XmlModels.Enums;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels;

[XmlRoot]
public sealed class ListConfiguration
{
    /// <summary>
    /// The constructor and the DefaultValue attribute share each constant. Absent attributes read
    /// back as these values, and equal values are not written.
    /// </summary>
    private const int DefaultItemsInColumn = 10;
    private const int DefaultTextMaxLength = 160;

    /// <summary>
    /// Constructor for XmlSerializer
    /// </summary>
    public ListConfiguration()
    {
        ItemsInColumn = DefaultItemsInColumn;
        TextMaxLength = DefaultTextMaxLength;
        // Min and Max start at the full double range, so a list with neither attribute has no
        // effective bound.
        Min = double.MinValue;
        Max = double.MaxValue;
    }

    [XmlAttribute] public string Name { get; set; }
    [XmlAttribute] public string ListType { get; set; }
    [XmlAttribute] public int StartId { get; set; }
    [XmlAttribute] public int NumberOfItems { get; set; }
    [XmlAttribute, DefaultValue(DefaultItemsInColumn)] public int ItemsInColumn { get; set; }
    [XmlAttribute, DefaultValue(DefaultTextMaxLength)] public int TextMaxLength { get; set; }
    [XmlAttribute] public int TextMinLength { get; set; }
    [XmlAttribute, DefaultValue(double.MinValue)] public double Min { get; set; }
    [XmlAttribute, DefaultValue(double.MaxValue)] public double Max { get; set; }
    [XmlAttribute] public string Validate { get; set; }
    [XmlAttribute] public string Mask { get; set; }
    [XmlAttribute] public string Default { get; set; }
    [XmlAttribute] public string Image { get; set; }
    [XmlAttribute, DefaultValue(false)] public bool IsReadOnly { get; set; }
}
