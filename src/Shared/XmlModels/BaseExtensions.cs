/*
 * XML root model for a BaseExtensions document, holding its repeated Software elements as a list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels;

[XmlRoot(ElementName = "BaseExtensions")]
public sealed class BaseExtensions
{
    public BaseExtensions()
    {
        // Starts non-null, so a document with no Software elements still gives an empty list.
        Softwares = new List<Software>();
    }

    [XmlElement (ElementName = "Software")]
    public List<Software> Softwares { get; set; }
}
