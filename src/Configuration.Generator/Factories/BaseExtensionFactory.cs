/*
 * Builds the BaseExtension model from a BaseExtensions XML element by handing its direct Software
 * children, with the shared spec and exp file lists, to the software factory.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Configuration.Generator.Models;

namespace Configuration.Generator.Factories;

public class BaseExtensionFactory : IBaseExtensionFactory
{
    private readonly IXElementParser _xElementParser;
    private readonly ISoftwareFactory _softwareFactory;

    public BaseExtensionFactory(ISoftwareFactory softwareFactory,
        IXElementParser xElementParser)
    {
        _softwareFactory = softwareFactory;
        _xElementParser = xElementParser;
    }

    public BaseExtension BuildBaseExtension(XElement baseExtensionsElement, List<SpecFile> specFiles, List<SpecFile> expFiles)
    {
        // Only direct children named Software are read; any other child element is ignored.
        List<XElement> softwareElements = _xElementParser.ParseElements(baseExtensionsElement, "Software");
        return new BaseExtension(_softwareFactory.BuildSoftwares(softwareElements, specFiles, expFiles));
    }
}
