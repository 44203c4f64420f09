/*
 * Declares turning a collection of hardware XML elements into Hardware models, given their parent
 * Software and the spec and exp file lists.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Configuration.Generator.Models;

namespace Configuration.Generator.Factories
{
    public interface IHardwareFactory
    {
        List<Hardware> BuildHardwares(ICollection<XElement> hardwareElements, Software parentSoftware,
            List<SpecFile> specFiles, List<SpecFile> expFiles);
    }
}
