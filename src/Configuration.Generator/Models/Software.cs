/*
 * Software node of the configuration model, with a required version, an optional DiffFor version,
 * a title, spec children and hardware children. The typed Version and DiffFor properties keep
 * their string attribute forms in step whenever they are set, so serialization writes the current
 * values. Hardware lookup matches a single expanded hardware version.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Configuration.Generator.Models;

public class Software : ItemHolder, ISoftware
{
    private Version _diffFor;
    private Version _version;

    public Software(XElement element, List<XElement> addItems, List<XElement> removeItems, List<XElement> modifyItems)
        : base(element, addItems, removeItems, modifyItems)
    {
    }

    public Software()
    {

    }

    [XmlAttribute(AttributeName = "Version")]
    public string VersionString { get; set; }

    [XmlAttribute(AttributeName = "DiffFor")]
    public string DiffForString { get; set; }

    [XmlElement(ElementName = "Spec")]
    public List<Spec> Specs { get; set; }

    [XmlElement(ElementName = "Hardware")]
    public List<Hardware> Hardwares { get; set; }

    [XmlAttribute]
    public string Title { get; set; }

    [XmlIgnore]
    public Version Version
    {
        get => _version;
        // Assigning null stores null and sets VersionString to an empty string, so the attribute
        // stays non-null.
        set
        {
            _version = value;
            VersionString = _version?.ToString() ?? string.Empty;
        }
    }

    [XmlIgnore]
    public Version DiffFor
    {
        get => _diffFor;
        set
        {
            _diffFor = value;
            DiffForString = _diffFor?.ToString() ?? string.Empty;
        }
    }

    public bool HasDiffFor => DiffFor != null;

    /// <summary>
    /// Returns the first hardware whose expanded Versions contain the exact string, so a query for
    /// "FM25:10" matches a hardware declared as "FM25:[9-12]".
    /// </summary>
    public bool TryGetHardware(string hardwareVersion, out IHardware hardware)
    {
        foreach (var item in Hardwares)
        {
            if (item.Versions.Contains(hardwareVersion))
            {
                hardware = item;
                return true;
            }
        }

        hardware = null;
        return false;
    }
}
