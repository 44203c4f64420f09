using System.Collections.Generic;
using System.Xml.Linq;
using Configuration.Generator.Models;

namespace Configuration.Generator.Factories;

public class BaseExtensionFactory : IBaseExtensionFactory
{
    private readonly IXElementParser _configurationElementFactory;
    private readonly ISoftwareFactory _softwareFactory;

    public BaseExtensionFactory(ISoftwareFactory softwareFactory,
        IXElementParser configurationElementFactory)
    {
        _softwareFactory = softwareFactory;
        _configurationElementFactory = configurationElementFactory;
    }

    public BaseExtension BuildBaseExtension(XElement baseExtensionsElement, List<SpecFile> specFiles, List<SpecFile> expFiles)
    {
        List<XElement> softwareElements = _configurationElementFactory.ParseElements(baseExtensionsElement, "Software");
        var extensions = new BaseExtension(_softwareFactory.BuildSoftwares(softwareElements, specFiles, expFiles));

        return extensions;
    }
}
