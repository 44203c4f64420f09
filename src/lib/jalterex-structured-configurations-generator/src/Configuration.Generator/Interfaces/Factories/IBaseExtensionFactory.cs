/*
 * Declares building one BaseExtension model from an XML element together with the given spec and
 * exp file lists.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Configuration.Generator.Models;

namespace Configuration.Generator.Factories
{
    public interface IBaseExtensionFactory
    {
        BaseExtension BuildBaseExtension(XElement baseExtensionsElement, List<SpecFile> specFiles,
            List<SpecFile> expFiles);
    }
}
