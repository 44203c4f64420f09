/*
 * Base for models that carry Add, Remove and Modify item lists taken from XML. The lists are
 * get-only, so callers change their contents rather than replacing them.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Configuration.Generator.Models;

public abstract class ItemHolder : ConfigurationElement
{
    protected ItemHolder(XElement element, List<XElement> addItems, List<XElement> removeItems, List<XElement> modifyItems)
        : base(element)
    {
        AddItems = addItems;
        RemoveItems = removeItems;
        ModifyItems = modifyItems;
    }

    /// <summary>
    /// Used by the parameterless model constructors; gives empty lists and a null source element.
    /// </summary>
    protected ItemHolder() : base(null)
    {
        AddItems = new();
        RemoveItems = new();
        ModifyItems = new();
    }

    [XmlArray("Remove")]
    [XmlArrayItem()]
    public List<XElement> RemoveItems { get; }

    [XmlArray("Add")]
    [XmlArrayItem()]
    public List<XElement> AddItems { get; }

    [XmlArray("Modify")]
    [XmlArrayItem()]
    public List<XElement> ModifyItems { get; }
}
