/*
 * Root model of a device configuration document, read from a Configuration element. The
 * constructor gives every repeated section an empty list and Rules a new RulesConfiguration, so
 * callers can enumerate them even when the XML has none. Keyword and TstLock stay null when their
 * elements are absent. GeneratedViewsList flattens all view-bearing sections into one
 * ViewConfigurationBase list for code that treats views alike.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels;

[XmlRoot("Configuration")]
public sealed class Configuration
{
    /// <summary>
    /// Because of XmlSerializer
    /// </summary>
    public Configuration()
    {
        // This matches DefaultValue(1). Documents without SpecId read as 1, and a SpecId of 1 is
        // not written back.
        SpecId = 1;
        ViewConfigurations = [];
        IoConfigurations = [];
        GeofencingConfigurations = [];
        BluetoothConfigurations = [];
        Bluetooth40Configurations = [];
        IbuttonLogScenarioConfigurations = [];
        DallasConfigurations = [];
        Rs232Rs485Configurations = [];
        RulesConfiguration = new();
    }

    [XmlElement] public string Version { get; set; }
    [XmlElement] public string HwVersion { get; set; }
    [XmlElement, DefaultValue(1)] public int SpecId { get; set; }
    [XmlElement] public string Title { get; set; }
    [XmlElement] public string FmType { get; set; }
    [XmlElement] public Keyword Keyword { get; set; }
    [XmlElement("ViewConfiguration")] public List<ViewConfiguration> ViewConfigurations { get; set; }
    [XmlElement("IO")] public List<IoConfiguration> IoConfigurations { get; set; }
    [XmlElement("Geofencing")] public List<GeofencingConfiguration> GeofencingConfigurations { get; set; }
    [XmlElement("Bluetooth")] public List<BluetoothConfiguration> BluetoothConfigurations { get; set; }
    [XmlElement("Bluetooth40")] public List<Bluetooth40Configuration> Bluetooth40Configurations { get; set; }
    [XmlElement("IbuttonLogScenario")] public List<IbuttonLogScenarioConfiguration> IbuttonLogScenarioConfigurations { get; set; }
    [XmlElement("Dallas")] public List<DallasConfiguration> DallasConfigurations { get; set; }
    [XmlElement("Rs232Rs485")] public List<Rs232Rs485Configuration> Rs232Rs485Configurations { get; set; }
    [XmlElement("Rules")] public RulesConfiguration RulesConfiguration { get; set; }
    [XmlElement("TstLock")] public TstLockConfiguration TstLockConfiguration { get; set; }
    /// <summary>
    /// The list is rebuilt on every read, so adding to or removing from the returned list leaves
    /// the model unchanged.
    /// </summary>
    [XmlIgnore] public List<ViewConfigurationBase> GeneratedViewsList => GetAllViewsList();

    /// <summary>
    /// This value is not read from or written to the XML.
    /// </summary>
    [XmlIgnore] public string FamilyName { get; set; }

    /// <summary>
    /// The order is fixed and differs from the declaration order: geofencing views come before IO
    /// views, so code that relies on index positions sees that sequence.
    /// </summary>
    private List<ViewConfigurationBase> GetAllViewsList()
    {
        List<ViewConfigurationBase> lists = new();

        lists.AddRange(ViewConfigurations);
        lists.AddRange(GeofencingConfigurations);
        lists.AddRange(IoConfigurations);
        lists.AddRange(BluetoothConfigurations);
        lists.AddRange(Bluetooth40Configurations);
        lists.AddRange(IbuttonLogScenarioConfigurations);
        lists.AddRange(DallasConfigurations);
        lists.AddRange(Rs232Rs485Configurations);

        return lists;
    }

    public override string ToString() => $"Configuration {Version} - {HwVersion}";
}
