/*
 * Turns Software XML elements into Software models. Version and Title are required, while DiffFor
 * is optional but must parse as a Version when present. Each element's Add, Remove and Modify
 * items are kept on the model. The Software object is created first so that it can be passed as
 * the parent when its Hardware children are built. Software-level Spec children are then built
 * against the spec files only, because exp files are used only by hardware.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Configuration.Generator.Models;

namespace Configuration.Generator.Factories;

public class SoftwareFactory : ISoftwareFactory
{
    private readonly IXElementParser _xElementParser;
    private readonly IHardwareFactory _hardwareFactory;
    private readonly ISpecFactory _specFactory;

    public SoftwareFactory(IHardwareFactory hardwareFactory,
        IXElementParser xElementParser, ISpecFactory specFactory)
    {
        _hardwareFactory = hardwareFactory;
        _xElementParser = xElementParser;
        _specFactory = specFactory;
    }

    public List<Software> BuildSoftwares(ICollection<XElement> softwareElements, List<SpecFile> specFiles, List<SpecFile> expFiles)
    {
        List<Software> softwares = new List<Software>(softwareElements.Count);

        foreach (XElement softwareElement in softwareElements)
        {
            var version = _xElementParser.ParseVersionStrict(softwareElement, "Version");
            // Returns null when DiffFor is absent, which leaves HasDiffFor false on the model.
            var diffForVersion = _xElementParser.ParseVersionLoose(softwareElement, "DiffFor");
            var title = _xElementParser.ParseAttributeStrict(softwareElement, "Title");
            
            //Add, remove, modify items
            List<XElement> addItems = _xElementParser.ParseElementsElements(softwareElement, "Add", "Item");
            List<XElement> removeItems = _xElementParser.ParseElementsElements(softwareElement, "Remove", "Item");
            List<XElement> modifyItems = _xElementParser.ParseElementsElements(softwareElement, "Modify", "Item");

            List<XElement> hardwareElements = _xElementParser.ParseElements(softwareElement, "Hardware");
            List<XElement> specsElements = _xElementParser.ParseElements(softwareElement, "Spec");
            
            // Setting Version and DiffFor here also fills VersionString and DiffForString through
            // the property setters.
            var software = new Software(softwareElement, addItems, removeItems, modifyItems)
            {
                Version = version,
                Title = title,
                DiffFor = diffForVersion
            };

            // Passing the Software object being built lets every Hardware point back to its
            // parent.
            software.Hardwares = _hardwareFactory.BuildHardwares(hardwareElements, software, specFiles, expFiles);
            software.Specs = _specFactory.BuildSpecs(specsElements, specFiles);
            
            softwares.Add(software);
        }

        return softwares;
    }
}
