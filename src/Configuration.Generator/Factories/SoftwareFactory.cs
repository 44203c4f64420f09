using System.Collections.Generic;
using System.Xml.Linq;
using Configuration.Generator.Models;

namespace Configuration.Generator.Factories;

public class SoftwareFactory : ISoftwareFactory
{
    private readonly IXElementParser _configurationElementFactory;
    private readonly IHardwareFactory _hardwareFactory;
    private readonly ISpecFactory _specFactory;

    public SoftwareFactory(IHardwareFactory hardwareFactory,
        IXElementParser configurationElementFactory, ISpecFactory specFactory)
    {
        _hardwareFactory = hardwareFactory;
        _configurationElementFactory = configurationElementFactory;
        _specFactory = specFactory;
    }

    public List<Software> BuildSoftwares(ICollection<XElement> softwareElements, List<SpecFile> specFiles, List<SpecFile> expFiles)
    {
        List<Software> softwares = new List<Software>(softwareElements.Count);

        foreach (XElement softwareElement in softwareElements)
        {
            var version = _configurationElementFactory.ParseVersionStrict(softwareElement, "Version");
            var diffForVersion = _configurationElementFactory.ParseVersionLoose(softwareElement, "DiffFor");
            var title = _configurationElementFactory.ParseAttributeStrict(softwareElement, "Title");
            
            //Add, remove, modify items
            List<XElement> addItems = _configurationElementFactory.ParseElementsElements(softwareElement, "Add", "Item");
            List<XElement> removeItems = _configurationElementFactory.ParseElementsElements(softwareElement, "Remove", "Item");
            List<XElement> modifyItems = _configurationElementFactory.ParseElementsElements(softwareElement, "Modify", "Item");

            List<XElement> hardwareElements = _configurationElementFactory.ParseElements(softwareElement, "Hardware");
            List<XElement> specsElements = _configurationElementFactory.ParseElements(softwareElement, "Spec");
            
            var software = new Software(softwareElement, addItems, removeItems, modifyItems)
            {
                Version = version,
                Title = title,
                DiffFor = diffForVersion
            };

            software.Hardwares = _hardwareFactory.BuildHardwares(hardwareElements, software, specFiles, expFiles);
            software.Specs = _specFactory.BuildSpecs(specsElements, specFiles);
            
            softwares.Add(software);
        }

        return softwares;
    }
}
