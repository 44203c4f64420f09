using System.Collections.Generic;
using System.Xml.Linq;
using Configuration.Generator.Models;

namespace Configuration.Generator.Factories;

public class OldSpecFactory : ISpecFactory
{
    private readonly IXElementParser _configurationElementFactory;

    public OldSpecFactory(IXElementParser configurationElementFactory)
    {
        _configurationElementFactory = configurationElementFactory ?? throw new System.ArgumentNullException(nameof(configurationElementFactory));
    }

    public List<Models.Spec> BuildSpecs(ICollection<XElement> specElements, List<SpecFile> specFiles)
    {
        List<Models.Spec> specs = new List<Models.Spec>(specElements.Count);

        foreach (XElement specElement in specElements)
        {
            //Spec id number
            int id = _configurationElementFactory.ParseIntStrict(specElement, "Id");

            //Build specs
            List<XElement> addItems = _configurationElementFactory.ParseElementsElements(specElement, "Add", "Item");
            List<XElement> removeItems = _configurationElementFactory.ParseElementsElements(specElement, "Remove", "Item");
            List<XElement> modifyItems = _configurationElementFactory.ParseElementsElements(specElement, "Modify", "Item");

            Models.Spec spec = new Models.Spec(specElement, addItems, removeItems, modifyItems)
            {
                Id = id
            };

            specs.Add(spec);
        }

        return specs;
    }
}
