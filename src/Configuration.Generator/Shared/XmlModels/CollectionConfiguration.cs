/*
 * Describes one selectable collection read from the configuration XML. CollectionConfiguration
 * carries the name, type, mask, button layout and a list of CollectionItem entries. Each entry
 * holds its own text, value, visibility, enable and spec filters.
 */
using Configuration.Generator.Shared.XmlModels.Enums;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels;

[XmlRoot]
public sealed class CollectionConfiguration
{
    /// <summary>
    /// Both the constructor and the DefaultValue attribute use this value. When the attribute is
    /// absent, ButtonsInRow reads as 2, and XmlSerializer does not write a ButtonsInRow of 2.
    /// </summary>
    private const int DefaultButtonsInRow = 2;

    /// <summary>
    /// Constructor for XmlSerializer
    /// </summary>
    public CollectionConfiguration()
    {
        CollectionItems = new();
        ButtonsInRow = DefaultButtonsInRow;
    }

    [XmlAttribute] public string Name { get; set; }
    [XmlAttribute] public string CollectionType { get; set; }
    [XmlAttribute, DefaultValue(DefaultButtonsInRow)] public int ButtonsInRow { get; set; }
    [XmlAttribute] public string Mask { get; set; }
    /// <summary>
    /// There is no wrapper element: each CollectionItem element sits directly under this element.
    /// </summary>
    [XmlElement("CollectionItem")] public List<CollectionItem> CollectionItems { get; set; }
}

[XmlRoot]
public sealed class CollectionItem
{
    [XmlAttribute] public string Text { get; set; }
    [XmlAttribute] public int Value { get; set; }
    [XmlAttribute] public string HWAttribute { get; set; }
    [XmlAttribute] public int VisibilityDependOnId { get; set; }
    [XmlAttribute] public string EnableDependOn { get; set; }
    [XmlAttribute] public bool ClearOnDisable { get; set; }
    [XmlAttribute] public string VisibilityDependOnValues { get; set; }
    [XmlAttribute] public string SpecId { get; set; }
    [XmlAttribute] public string RemovedFromSpecs { get; set; }
    [XmlAttribute] public string OnlyForSpecs { get; set; }
    /// <summary>
    /// An item without a Visible attribute stays visible, because the initializer sets this to
    /// true.
    /// </summary>
    [XmlAttribute] public bool Visible { get; set; } = true;
    [XmlAttribute] public VisibleFor VisibleFor { get; set; }
}
