/*
 * Builds Spec models whose Add, Remove and Modify items come directly from the Spec element itself
 * rather than from a patch file. Each element needs an integer Id. PatchNo keeps its default of 0.
 * SpecFactory falls back to this class for elements that have no PatchNo.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Configuration.Generator.Models;

namespace Configuration.Generator.Factories;

public class OldSpecFactory : ISpecFactory
{
    private readonly IXElementParser _xElementParser;

    public OldSpecFactory(IXElementParser xElementParser)
    {
        _xElementParser = xElementParser ?? throw new System.ArgumentNullException(nameof(xElementParser));
    }

    public List<Models.Spec> BuildSpecs(ICollection<XElement> specElements, List<SpecFile> specFiles)
    {
        List<Models.Spec> specs = new List<Models.Spec>(specElements.Count);

        foreach (XElement specElement in specElements)
        {
            //Spec id number
            int id = _xElementParser.ParseIntStrict(specElement, "Id");

            //Build specs
            List<XElement> addItems = _xElementParser.ParseElementsElements(specElement, "Add", "Item");
            List<XElement> removeItems = _xElementParser.ParseElementsElements(specElement, "Remove", "Item");
            List<XElement> modifyItems = _xElementParser.ParseElementsElements(specElement, "Modify", "Item");

            Models.Spec spec = new Models.Spec(specElement, addItems, removeItems, modifyItems)
            {
                Id = id
            };

            specs.Add(spec);
        }

        return specs;
    }
}
