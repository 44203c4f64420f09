/*
 * Base for configuration models, keeping the source XML element for validation; ToString prints
 * that element's XML.
 */
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Configuration.Generator.Models;

public class ConfigurationElement
{

    public ConfigurationElement(XElement element)
    {
        Element = element;
    }

    /// <summary>
    /// Used for validation purposes
    /// </summary>
    [XmlIgnore]
    public XElement Element { get; }

    public override string ToString()
    {
        return Element.ToString();
    }

}
