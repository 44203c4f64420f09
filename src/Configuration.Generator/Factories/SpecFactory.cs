/*
 * Builds Spec models from Spec elements. When an element has a PatchNo, the items come from the
 * matching patch of the spec file that has the same Id. Without a PatchNo, the element is handed
 * to OldSpecFactory, which reads its inline items. A PatchNo that is not an integer, a missing
 * spec file or a missing patch each throw InvalidConfigurationException.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Configuration.Generator.Exceptions;
using Configuration.Generator.Models;

namespace Configuration.Generator.Factories;

public class SpecFactory : ISpecFactory
{
    private readonly IXElementParser _xElementParser;

    public SpecFactory(IXElementParser xElementParser)
    {
        _xElementParser = xElementParser ?? throw new System.ArgumentNullException(nameof(xElementParser));
    }

    public List<Models.Spec> BuildSpecs(ICollection<XElement> specElements, List<SpecFile> specFiles)
    {
        List<Models.Spec> specs = new List<Models.Spec>(specElements.Count);

        foreach (XElement specElement in specElements)
        {
            //Spec id number and patch numbers
            int id = _xElementParser.ParseIntStrict(specElement, "Id");
            var patchNoString = _xElementParser.ParseAttributeLoose(specElement, "PatchNo");
            // An empty or whitespace-only PatchNo counts as absent and takes the inline-items
            // path.
            if (!string.IsNullOrWhiteSpace(patchNoString))
            {
                if (!int.TryParse(patchNoString, out int patchNo))
                    throw new InvalidConfigurationException($"Unable to parse patchNo.", specElement);

                // The first file with a matching Id wins, so later files with a duplicate Id are
                // never consulted.
                var specFile = specFiles.FirstOrDefault(x => x.Id == id);
                if (specFile == null)
                    throw new InvalidConfigurationException($"Unable to find spec id({id}) configuration file");

                var specPatch = specFile.Patches.FirstOrDefault(x => x.No == patchNo);
                if (specPatch == null)
                    throw new InvalidConfigurationException($"Unable to find spec id({id}) patch({patchNo})");
                
                // The Add, Remove and Modify items come from the patch; any items written inside
                // the Spec element are not used on this path.
                var spec = new Models.Spec(specElement, specPatch.AddItems, specPatch.RemoveItems, specPatch.ModifyItems)
                {
                    Id = id,
                    PatchNo = patchNo,
                };

                specs.Add(spec);
            }
            else
            {
                // The single element is wrapped in a collection so the whole OldSpecFactory loop,
                // including its strict Id check, is reused.
                specs.AddRange(new OldSpecFactory(_xElementParser).BuildSpecs([specElement], specFiles));
            }
        }

        return specs;
    }
}
