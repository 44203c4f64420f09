/*
 * Serializable root of the base extensions document, holding its Software entries as repeated
 * Software elements.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Configuration.Generator.Models;

[XmlRoot("BaseExtensions")]
public class BaseExtension
{
    public BaseExtension()
    {

    }

    public BaseExtension(List<Software> softwares)
    {
        Softwares = softwares;
    }

    [XmlElement("Software")]
    public List<Software> Softwares { get; set; }
}
