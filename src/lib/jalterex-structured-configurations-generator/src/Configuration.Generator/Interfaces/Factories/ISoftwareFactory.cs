/*
 * Declares turning a collection of software XML elements into Software models, with the spec and
 * exp file lists passed alongside.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Configuration.Generator.Models;

namespace Configuration.Generator.Factories
{
    public interface ISoftwareFactory
    {
        List<Software> BuildSoftwares(ICollection<XElement> softwareElements, List<SpecFile> specFiles,
            List<SpecFile> expFiles);
    }
}
