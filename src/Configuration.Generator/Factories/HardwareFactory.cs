/*
 * Turns Hardware XML elements into Hardware models for one parent software. For each element it
 * expands the required Version pattern into a list of single versions through the interpreter, and
 * reads an optional Extends version. It collects the Add, Remove and Modify items, and builds Spec
 * children against the spec files and Exp children against the exp files. A hardware may not
 * extend a version it already covers itself.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Configuration.Generator.Exceptions;
using Configuration.Generator.Interpreters;
using Configuration.Generator.Models;

namespace Configuration.Generator.Factories;

public class HardwareFactory : IHardwareFactory
{
    private readonly IXElementParser _xElementParser;
    private readonly IHardwareVersionInterpreter _hardwareVersionInterpreter;
    private readonly ISpecFactory _specFactory;

    public HardwareFactory(ISpecFactory specFactory,
        IXElementParser xElementParser, IHardwareVersionInterpreter hardwareVersionInterpreter)
    {
        _specFactory = specFactory;
        _xElementParser = xElementParser;
        _hardwareVersionInterpreter = hardwareVersionInterpreter;
    }

    public List<Hardware> BuildHardwares(ICollection<XElement> hardwareElements, Software parentSoftware, List<SpecFile> specFiles, List<SpecFile> expFiles)
    {
        List<Hardware> hardwares = new List<Hardware>(hardwareElements.Count);
        foreach (XElement hardwareElement in hardwareElements)
        {
            //Parse hardware versions, these are ranges like EFM22:8, EFM20:[1-5], etc
            var hardwareVersion = _xElementParser.ParseAttributeStrict(hardwareElement, "Version");
            // A pattern such as "FM25:[9-12]" expands to FM25:9, FM25:10, FM25:11 and FM25:12, and
            // the later checks and lookups compare against these expanded strings.
            var versions = _hardwareVersionInterpreter.ParseHardwareVersions(hardwareVersion);

            var extendsVersion = _xElementParser.ParseAttributeLoose(hardwareElement, "Extends");
            // Extends is compared as an exact string, so Version "FM25:[9-12]" with Extends
            // "FM25:10" throws, while Extends "FM25:13" passes.
            if (extendsVersion != null && versions.Contains(extendsVersion))
            {
                throw new InvalidConfigurationException($"Hardware version '{hardwareVersion}' contains the extend version '{extendsVersion}'.");
            }
            
            //Add, remove, modify items
            List<XElement> addItems = _xElementParser.ParseElementsElements(hardwareElement, "Add", "Item");
            List<XElement> removeItems = _xElementParser.ParseElementsElements(hardwareElement, "Remove", "Item");
            List<XElement> modifyItems = _xElementParser.ParseElementsElements(hardwareElement, "Modify", "Item");

            //Create hardware
            List<XElement> specElements = _xElementParser.ParseElements(hardwareElement, "Spec");
            List<XElement> expElements = _xElementParser.ParseElements(hardwareElement, "Exp");

            List<Models.Spec> specs = _specFactory.BuildSpecs(specElements, specFiles);
            // Exp elements are resolved against expFiles, not specFiles, so patch numbers look up
            // exp patches.
            List<Models.Spec> exp = _specFactory.BuildSpecs(expElements, expFiles);

            // ParentSoftware is a back reference to the software still being built, which is why
            // SoftwareFactory creates the Software before calling this.
            Hardware hardware = new Hardware(hardwareElement, addItems, removeItems, modifyItems)
            {
                FullVersion = hardwareVersion,
                Specs = specs,
                Extends = extendsVersion,
                ParentSoftware = parentSoftware,
                Versions = versions,
                Exp = exp
            };

            hardwares.Add(hardware);
        }

        return hardwares;
    }
}
