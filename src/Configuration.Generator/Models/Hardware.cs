/*
 * Hardware node of the configuration model. It covers one or more expanded hardware versions and
 * holds spec and exp children, an optional Extends version and a link to its parent software.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Configuration.Generator.Models;

public class Hardware : ItemHolder, IHardware
{
    public Hardware(XElement element, List<XElement> addItems, List<XElement> removeItems, List<XElement> modifyItems)
        : base(element, addItems, removeItems, modifyItems)
    {
    }

    public Hardware()
    {

    }

    [XmlElement("Spec")]
    public List<Spec> Specs { get; set; }

    [XmlElement("Exp")]
    public List<Spec> Exp { get; set; }

    [XmlAttribute("Version")]
    public string FullVersion { get; set; }

    /// <summary>
    /// Not serialized; holds the expanded single versions of FullVersion, and the lookups in
    /// Software rely on it.
    /// </summary>
    [XmlIgnore]
    public IEnumerable<string> Versions { get; set; }

    [XmlAttribute]
    public string Extends { get; set; }

    [XmlIgnore]
    public bool HasExtends => Extends != null;

    [XmlIgnore]
    public Software ParentSoftware { get; set; }

    public bool TryGetSpec(int id, out Spec spec)
    {
        // Searches Specs only, not Exp, and returns the first spec with that Id.
        spec = Specs.FirstOrDefault(s => s.Id == id);
        return spec != null;
    }
}
