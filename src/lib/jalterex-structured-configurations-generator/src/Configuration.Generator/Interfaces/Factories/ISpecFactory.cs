/*
 * Declares turning spec XML elements into Spec models using the supplied spec file list.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Configuration.Generator.Models;

namespace Configuration.Generator.Factories
{
    public interface ISpecFactory
    {
        List<Models.Spec> BuildSpecs(ICollection<XElement> specElements, List<SpecFile> specFiles);
    }
}
