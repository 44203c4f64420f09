using System.Xml.Linq;
using Configuration.Generator.Exceptions;
using Configuration.Generator.Models;

namespace Configuration.Generator;

/// <summary>
/// Applies add, remove and modify items, duplicate removal and spec, feature and hardware filtering
/// to configuration XML trees in place.
/// </summary>
public class ConfigurationCompiler : IConfigurationCompiler
{
    private readonly IConfigurationFormatter _configurationFormatter;
    private readonly IConfigurationParser _configurationParser;

    public ConfigurationCompiler(IConfigurationFormatter configurationFormatter,
        IConfigurationParser configurationParser)
    {
        _configurationFormatter = configurationFormatter;
        _configurationParser = configurationParser;
    }

    /// <summary>
    /// Return chain of softwares from first one (for supplied software version) to last version in diff (if diff use exists)
    /// </summary>
    /// <param name="softwares">Collection of softwares to search and form chain</param>
    /// <param name="softwareVersion">Version to search in software collection</param>
    /// <returns></returns>
    public ICollection<Software> FilterValidSoftwares(ICollection<Software> softwares, Version softwareVersion,
        Version configuratorVersion)
    {
        List<Software> formattedSoftwares = [];
        Version softwareVersionInSearch = softwareVersion;

        while (true)
        {
            Software? software = softwares.FirstOrDefault(sw => sw.Version == softwareVersionInSearch);
            if (software == null)
            {
                break;
            }

            formattedSoftwares.Add(software);

            if (!software.HasDiffFor)
            {
                break;
            }

            // Walk backwards: each software names the version it is a diff for, and the chain ends
            // at a software without a diff or at a version not present in the collection.
            softwareVersionInSearch = software.DiffFor;
        }

        // Reversed so the base comes first and each diff follows the version it applies to. For
        // example, 3 diffs 2 and 2 diffs 1 are collected as [3, 2, 1] and returned as [1, 2, 3].
        // An unknown softwareVersion gives an empty result.
        formattedSoftwares.Reverse();

        return formattedSoftwares.ToList();
    }

    /// <summary>
    /// Simplifies add items if they are added consequently (item - diff - diff; or item - modify - modify).
    /// </summary>
    /// <param name="addItems">Collection of items to simplify</param>
    /// <param name="reverseAddOrder">If items ordered  newest to oldest enable reverse adding order</param>
    /// <returns></returns>
    public ICollection<XElement> SimplifyAddItems(ICollection<XElement> addItems, bool reverseAddOrder)
    {
        // Add items to store sequence of versions
        List<XElement> simplifiedAddItems = [];

        // Clone items
        List<XElement> addItemsByOrder = addItems.Select(ai => new XElement(ai)).ToList();
        if (reverseAddOrder)
        {
            addItemsByOrder.Reverse();
        }

        // Select all children having a Guid attribute
        List<XElement> allAddItemChildrenWithGuid = addItemsByOrder
            .Descendants()
            .Where(e => (string?)e.Attribute("Guid") != null)
            .ToList();

        // Loop thru all add items
        foreach (XElement addItem in addItemsByOrder)
        {
            // Get item guid
            var addItemGuid = (string?)addItem.Attribute("Guid");

            // Get all child elements that includes add items
            List<XElement> matchedChildElements = allAddItemChildrenWithGuid
                .Where(c => (string?)c.Attribute("Guid") == addItemGuid)
                .ToList();

            // An item whose Guid appears nowhere inside another item starts a new group. Otherwise
            // it is folded into every element carrying its Guid and is not returned itself, so
            // with items ordered oldest first a later diff lands inside the earlier item.
            if (matchedChildElements.Count == 0)
            {
                //  Item need to be added to new group of add items
                simplifiedAddItems.Add(addItem);
            }
            else
            {
                //  Item need to update existing add item child
                IEnumerable<XElement> addItemElements = addItem.Elements();
                foreach (XElement matchedChildElement in matchedChildElements)
                {
                    // Each matched position gets its own copies of the children, since elements
                    // that already have a parent are cloned on add.
                    matchedChildElement.AddBeforeSelf(addItemElements);
                }
            }
        }

        return simplifiedAddItems;
    }

    /// <summary>
    /// Removes root elements having same parameter id and are with same element name as previous in sequence.
    /// </summary>
    /// <param name="baseRoot"></param>
    /// <param name="specId"></param>
    public void RemoveBaseDuplicates(XElement baseRoot, int specId)
    {
        // Spec 1 keeps all duplicates.
        if (specId == 1)
        {
            return;
        }

        IEnumerable<IGrouping<(string? ParameterId, XName ElementName), XElement>> duplicatedElementsGroupedByParameterIdAndElementName =
            from d in baseRoot.Descendants()
            where d.Attribute("ParameterId") != null
            group d by (ParameterId: d.Attribute("ParameterId")?.Value, ElementName: d.Name)
            into g
            where g.Count() > 1
            select g;

        foreach (
            IGrouping<(string? ParameterId, XName ElementName), XElement>
                duplicatedElementGroupedByParameterIdAndElementName in duplicatedElementsGroupedByParameterIdAndElementName
            )
        {
            // One qualifying member is enough for the whole group; then every earlier member is
            // removed, whether or not it qualifies itself.
            bool hasMatchingCriteria = duplicatedElementGroupedByParameterIdAndElementName.Any(x =>
                string.IsNullOrEmpty(x.Attribute("VisibilityDependOnId")?.Value)
                &&
                string.IsNullOrEmpty(x.Parent?.Attribute("VisibilityDependOnId")?.Value)
                &&
                string.IsNullOrEmpty(x.Parent?.Attribute("VisibilityDependOn")?.Value)
                &&
                string.IsNullOrEmpty(x.Attribute("CanDublicate")?.Value)
                &&
                string.IsNullOrEmpty(x.Attribute("VisibilityDependOn")?.Value)
                &&
                string.IsNullOrEmpty(x.Attribute("ValueIs")?.Value)
                &&
                !x.Name.LocalName.Equals("If", StringComparison.InvariantCultureIgnoreCase)
                &&
                !x.Name.LocalName.Equals("DoAction", StringComparison.InvariantCultureIgnoreCase)
                &&
                !x.Name.LocalName.Equals("NoAction", StringComparison.InvariantCultureIgnoreCase));
            if (hasMatchingCriteria)
            {
                // Remove all items besides item that is last in sequence (last appended item)
                duplicatedElementGroupedByParameterIdAndElementName.Take(duplicatedElementGroupedByParameterIdAndElementName.Count() - 1)
                    .Remove();
            }
        }
    }

    /// <summary>
    /// Adds elements to collection or list items.
    /// </summary>
    /// <param name="guidElements">List of add items.</param>
    /// <param name="addElements">List of items where add should happen.</param>
    public ICollection<XElement> AddElements(ICollection<XElement> guidElements, ICollection<XElement> addElements)
    {
        var targetElementsForNextIteration = guidElements
            .ToList();
        // Collection to store those elements that will be target of other add elements
        List<XElement> forTargetElements = [];
        foreach (XElement addElement in addElements)
        {
            var addElementGuid = (string?)addElement.Attribute("Guid");

            // Get all child elements including item guids
            List<XElement> guidFilteredTargetElements = targetElementsForNextIteration
                .Where(e => (string?)e.Attribute("Guid") == addElementGuid)
                .ToList();

            if (guidFilteredTargetElements.Count == 0)
            {
                continue;
            }

            foreach (XElement target in guidFilteredTargetElements)
            {
                var addItemElements = addElement.Elements().ToList();
                // The target stays in place after the inserted children and keeps serving as an
                // anchor for later add elements with the same Guid.
                target.AddBeforeSelf(addItemElements);

                // The inserted nodes are copies, because LINQ to XML clones an element that
                // already has a parent, so they are found again as the nearest preceding siblings
                // of the anchor. For example, 3 children inserted before target are the last 3 of
                // ElementsBeforeSelf.
                List<XElement> addedGuidedElements = target
                    .ElementsBeforeSelf()
                    .Reverse()
                    .Take(addItemElements.Count)
                    .DescendantsAndSelf()
                    .Where(d => (string?)d.Attribute("Guid") != null)
                    .ToList();

                forTargetElements.AddRange(addedGuidedElements);
                // Inserted elements with a Guid, nested ones included, become targets for later
                // add elements in this same pass, so the order of addElements matters: an item can
                // only extend content added by an item before it.
                targetElementsForNextIteration.AddRange(addedGuidedElements);
            }
        }

        return forTargetElements;
    }

    /// <summary>
    /// Removes element in config by guid.
    /// </summary>
    /// <param name="guidElements">List of items with guids.</param>
    /// <param name="removeElements">List of remove items with guids.</param>
    public void RemoveElements(ICollection<XElement> guidElements, ICollection<XElement> removeElements)
    {
        foreach (XElement el in removeElements)
        {
            var removeItemGuid = (string?)el.Attribute("Guid");

            foreach (XElement? element in guidElements.Where(element => (string?)element.Attribute("Guid") == removeItemGuid))
            {
                // An element may already be detached by an earlier remove item or by removal of
                // its ancestor, and Remove on a parentless node throws InvalidOperationException.
                if (element.Parent != null)
                    element.Remove();
            }
        }
    }

    /// <summary>
    /// Modifies data from modify items in target items.
    /// </summary>
    /// <param name="guidElements">List of items with guids.</param>
    /// <param name="modifyElements">List of modify items with guids.</param>
    public void ModifyElements(ICollection<XElement> guidElements, ICollection<XElement> modifyElements)
    {
        foreach (XElement modifyItem in modifyElements)
        {
            var modifyElementGuid = (string?)modifyItem.Attribute("Guid");

            foreach (XElement? target in guidElements.Where(element => (string?)element.Attribute("Guid") == modifyElementGuid))
            {
                // Wrapped in a one-element array to reuse ModifyTargetElements; when several
                // modify items share a Guid, the later one wins.
                ModifyTargetElements(target, [modifyItem]);
            }
        }
    }

    /// <summary>
    /// Iterate thru hardware and software pairs to collect add/remove items.
    /// </summary>
    /// <param name="hardwareSoftwarePairs"></param>
    /// <param name="specId"></param>
    /// <returns></returns>
    public (ICollection<XElement> addItems, ICollection<XElement> removeItems) CollectAddRemoveItems(
        ICollection<HardwareSoftwarePair> hardwareSoftwarePairs, int specId)
    {
        List<XElement> softwareAddItems = [];
        List<XElement> softwareRemoveItems = [];

        foreach (var hardwareSoftwarePair in hardwareSoftwarePairs)
        {
            Tuple<ICollection<XElement>, ICollection<XElement>> addRemoveItems =
                _configurationParser.CollectAddRemoveItems(
                    hardwareSoftwarePair.Software, hardwareSoftwarePair.HardwareVersion, specId);

            // Items are concatenated in pair order, so later pairs' items follow earlier ones.
            softwareAddItems.AddRange(addRemoveItems.Item1);
            softwareRemoveItems.AddRange(addRemoveItems.Item2);
        }

        return (addItems: softwareAddItems, removeItems: softwareRemoveItems);
    }

    /// <summary>
    /// Iterate thru softwares and pack add/remove items into collection.
    /// </summary>
    /// <param name="softwares"></param>
    /// <param name="hardwareVersion"></param>
    /// <param name="specId"></param>
    /// <returns></returns>
    public (ICollection<XElement> addItems, ICollection<XElement> removeItems) CollectAddRemoveItems(IEnumerable<Software> softwares,
        string hardwareVersion,
        int specId)
    {
        List<XElement> softwareAddItems = [];
        List<XElement> softwareRemoveItems = [];

        foreach (Software software in softwares)
        {
            softwareAddItems.AddRange(_configurationParser.CollectAddItems(software, hardwareVersion, specId));
            softwareRemoveItems.AddRange(_configurationParser.CollectRemoveItems(software, hardwareVersion, specId));
        }

        return (addItems: softwareAddItems, removeItems: softwareRemoveItems);
    }

    /// <summary>
    /// Iterate thru softwares and pack modify items into collection.
    /// </summary>
    /// <param name="softwares"></param>
    /// <param name="hardwareVersion"></param>
    /// <param name="specId"></param>
    /// <returns></returns>
    public ICollection<XElement> CollectModifyItems(IEnumerable<Software> softwares, string hardwareVersion, int specId)
    {
        List<XElement> softwareModifyItems = [];

        foreach (Software software in softwares)
        {
            softwareModifyItems.AddRange(_configurationParser.CollectModifyItems(software, hardwareVersion, specId));
        }

        return softwareModifyItems;
    }

    /// <summary>
    /// Adds collections and lists from separate config roots to base configuration.
    /// </summary>
    /// <param name="baseRoot">Base root, where items will be added.</param>
    /// <param name="collectionsRoot">Colletions configuration.</param>
    /// <param name="listsRoot">Lists configuration.</param>
    /// <param name="hwAttributes">Hardware attributes.</param>
    public void AddCollectionsAndLists(XElement baseRoot, XElement collectionsRoot, XElement listsRoot,
        List<string> hwAttributes)
    {
        Dictionary<string, XElement> collectionConfigurations =
            _configurationFormatter.ParseChildrenToDictionary(collectionsRoot, "CollectionConfiguration", "Name");
        Dictionary<string, XElement> listConfigurations =
            _configurationFormatter.ParseChildrenToDictionary(listsRoot, "ListConfiguration", "Name");
        Dictionary<string, List<XElement>> collectionListNodes =
            _configurationFormatter.ParseDescendantNodes(baseRoot, ["Collection", "List", "SourceBindToList"]);

        if (collectionListNodes.TryGetValue("Collection", out List<XElement>? collections))
        {
            // Only collections receive the hardware attributes; lists and list-bound sources are
            // matched by name alone.
            _configurationFormatter.MatchAndAddElements(collections, collectionConfigurations, "Collection", hwAttributes);
        }

        if (collectionListNodes.TryGetValue("List", out List<XElement>? lists))
        {
            _configurationFormatter.MatchAndAddElements(lists, listConfigurations, "List");
        }

        if (collectionListNodes.TryGetValue("SourceBindToList", out List<XElement>? sources))
        {
            _configurationFormatter.MatchAndAddElements(sources, listConfigurations, "SourceBindToList");
        }
    }

    /// <summary>
    /// Adds and merges template from separate config roots to base configuration.
    /// </summary>
    /// <param name="baseRoot">Base root, where items will be added.</param>
    /// <param name="templatesRoot">Templates root, where items are taken from.</param>
    public void AddTemplates(XElement baseRoot, XElement templatesRoot)
    {
        Dictionary<string, XElement> templateConfigurations =
            _configurationFormatter.ParseChildrenToDictionary(templatesRoot, "IOTemplate", "Name");
        Dictionary<string, List<XElement>> templateListNodes =
            _configurationFormatter.ParseDescendantNodes(baseRoot, ["IOTemplate"]);

        // With only IOTemplate requested, a non-empty result is expected to hold that key;
        // otherwise the indexer throws KeyNotFoundException.
        if (templateListNodes.Count == 0)
        {
            return;
        }

        _configurationFormatter.MatchAndMergeElements(templateListNodes["IOTemplate"], templateConfigurations, "IOTemplate");
    }

    /// <summary>
    /// Sets collection items visible only if their hardware attribute is present in hardware attributes.
    /// </summary>
    /// <param name="baseRoot"></param>
    /// <param name="hwAttributes"></param>
    public void RemoveCollectionItemsByAttributes(XElement baseRoot, List<string> hwAttributes)
    {
        // Filter descendants
        foreach (XElement descendant in baseRoot.Descendants().Where(d => d.Attribute("HWAttribute") != null))
        {
            // Exact, case-sensitive match. The element is only marked Visible "true" or "false"
            // and stays in the tree.
            var isVisible = hwAttributes.Any(y => y.Equals(descendant.Attribute("HWAttribute")?.Value));
            descendant.SetAttributeValue("Visible", isVisible.ToString().ToLower());
        }
    }

    /// <summary>
    /// Hide the CollectionItem objects that are only visible for certain spec
    /// </summary>
    /// <param name="baseRoot"></param>
    /// <param name="specId"></param>
    public void HideCollectionItemsBySpecIdAttributes(XElement baseRoot, int specId)
    {
        List<XElement> showOnlyForSpec = baseRoot.Descendants().Where(d =>
            d.Name.LocalName == "CollectionItem" && d.Attribute("OnlyForSpecs") != null).ToList();

        foreach (var descendant in showOnlyForSpec)
        {
            ArgumentNullException.ThrowIfNull(descendant, nameof(descendant));

            var items = (descendant.Attribute("OnlyForSpecs") ?? throw new ArgumentException("OnlyForSpecs"))
                .Value.Split(',').ToList();
            descendant.SetAttributeValue("Visible", items.Exists(i => i.Trim().Equals(specId.ToString())).ToString().ToLower());
        }

        // Evaluated after OnlyForSpecs, so an item carrying both attributes ends up with the
        // visibility decided by RemovedFromSpecs.
        List<XElement> removedFromSpecs = baseRoot.Descendants().Where(d =>
                d.Name.LocalName == "CollectionItem" && d.Attribute("RemovedFromSpecs") != null)
            .ToList();

        foreach (XElement removeDescendant in removedFromSpecs)
        {
            ArgumentNullException.ThrowIfNull(removeDescendant, nameof(removeDescendant));
            var items = (removeDescendant.Attribute("RemovedFromSpecs") ?? throw new ArgumentException("RemovedFromSpecs"))
                .Value.Split(',').ToList();
            removeDescendant.SetAttributeValue(
                "Visible",
                (!items.Exists(i => i.Trim().Equals(specId.ToString()))).ToString().ToLower());
        }
    }

    /// <summary>
    /// Removes placeholders and comments from config root.
    /// </summary>
    /// <param name="baseRoot"></param>
    public void RemovePlaceholdersAndComments(XElement baseRoot)
    {
        // Materialized first, because removing nodes while DescendantNodes is being enumerated
        // would break the iteration.
        IEnumerable<XNode> descendants = baseRoot.DescendantNodes().ToList();

        foreach (XNode el in descendants)
        {
            switch (el)
            {
                case XComment _:
                case XElement element when element.Name == "Placeholder":
                    el.Remove();
                    break;
            }
        }
    }

    /// <summary>
    /// Appends Version, HwVersion and Title elements ahead of configuration definition.
    /// </summary>
    /// <param name="baseRoot">Base root to add elements</param>
    /// <param name="softwareVersion">Software version to add</param>
    /// <param name="title">Configuration title</param>
    /// <param name="hardwareVersion"></param>
    /// <param name="fmType"></param>
    /// <param name="specId"></param>
    public void AddHeaderElements(XElement baseRoot, string softwareVersion, string title, string hardwareVersion, string fmType,
        int specId)
    {
        // Spec 1 is the default and gets no SpecId element.
        if (specId != 1)
        {
            baseRoot.AddFirst(new XElement("SpecId", specId));
        }

        // Inserted at the front after SpecId, giving Version, HwVersion, Title, FmType, SpecId,
        // then the existing content.
        baseRoot.AddFirst(
            new XElement("Version", softwareVersion),
            new XElement("HwVersion", hardwareVersion),
            new XElement("Title", title),
            new XElement("FmType", fmType));
    }

    /// <summary>
    /// Remove element if it is not present in features.
    /// </summary>
    /// <param name="baseRoot"></param>
    /// <param name="features"></param>
    /// <exception cref="InvalidConfigurationException"></exception>
    public void RemoveElementsIfFeaturesDoNotMatch(XElement baseRoot, ICollection<int> features)
    {
        // The list is a snapshot, so elements inside an already removed subtree are still parsed,
        // and a non-integer Feature there still throws. With an empty features collection every
        // element carrying Feature is removed.
        foreach (XElement element in baseRoot.DescendantsAndSelf().Where(e => e.Attribute("Feature") != null).ToList())
        {
            int elementFeature;
            if (!int.TryParse((string?)element.Attribute("Feature"), out elementFeature))
            {
                throw new InvalidConfigurationException("Element feature value is not of type Int32", element);
            }

            if (features.All(f => f != elementFeature))
            {
                element.Remove();
            }
        }
    }

    /// <summary>
    /// Remove element if it does not have required hardware option
    /// </summary>
    /// <param name="baseRoot"></param>
    /// <param name="hardwareOptions"></param>
    /// <exception cref="InvalidConfigurationException"></exception>
    public void RemoveElementsIfHardwareOptionsDoNotMatch(XElement baseRoot, ICollection<string> hardwareOptions)
    {
        foreach (XElement element in baseRoot.DescendantsAndSelf().Where(e => e.Attribute("HardwareInformation") != null).ToList())
        {
            string? hardwareAttributeValue = (string?)element.Attribute("HardwareInformation");
            // A blank HardwareInformation keeps the element regardless of the options.
            if (string.IsNullOrWhiteSpace(hardwareAttributeValue))
                continue;

            if (hardwareOptions.Count == 0)
            {
                element.Remove();
            }
            else if (hardwareOptions.All(f => !f.Equals(hardwareAttributeValue, StringComparison.InvariantCultureIgnoreCase)))
            {
                element.Remove();
            }
        }
    }

    /// <summary>
    /// Sets Geofencing DoutList count.
    /// </summary>
    /// <param name="baseRoot"></param>
    /// <param name="hwAttributes"></param>
    public void AdjustGeofencingDoutListCount(XElement baseRoot, List<string> hwAttributes)
    {
        IEnumerable<XElement> geozones = baseRoot.Descendants("Geozones"); // also scan in groups/spoilers
        // For example, ["DOUT1", "DOUT2", "AIN1"] gives 2; with zero matches every ItemsCount is
        // left unchanged.
        var doutCount = hwAttributes.Count(atr => atr.StartsWith("DOUT", StringComparison.OrdinalIgnoreCase));

        if (doutCount != 0)
        {
            foreach (XElement geozone in geozones)
            {
                XElement[] doutListItems = geozone.Descendants("DoutList").ToArray();
                if (doutListItems.Length != 0)
                {
                    foreach (XAttribute itemsCount in doutListItems.Attributes("ItemsCount"))
                    {
                        itemsCount.Value = doutCount.ToString();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Remove items from template which have been removed from base file
    /// </summary>
    /// <param name="templatesDoc">templates</param>
    /// <param name="removeItems">remove items list</param>
    public void RemoveElementsFromTemplate(XDocument templatesDoc, ICollection<XElement> removeItems)
    {
        foreach (var item in removeItems)
        {
            // Elements without a Guid are skipped; otherwise the empty key would match every
            // template element that lacks a Guid.
            var guid = item.Attribute("Guid")?.Value ?? "";
            if (!string.IsNullOrEmpty(guid))
                templatesDoc.Descendants().Where(d => (d.Attribute("Guid")?.Value ?? "") == guid).Remove();
        }
    }

    /// <summary>
    /// Removes select spec customer features from config root
    /// </summary>
    /// <param name="baseRoot"></param>
    /// <param name="specCustomer"></param>
    public void RemoveSpecCustomerFeatures(XElement baseRoot, string specCustomer)
    {
        IEnumerable<XElement> ioElementsNotShownForCustomer = baseRoot
            .DescendantsAndSelf()
            .Where(e =>
            {
                if (e.Name.LocalName.Equals("IO"))
                {
                    // ShowFor is matched by substring, not as a list, so a customer name contained
                    // inside another name also matches. Elements without ShowFor stay as they are.
                    return !e.Attribute("ShowFor")?.Value.Contains(specCustomer) ?? false;
                }

                return false;
            })
            .ToList();

        // IO elements are hidden rather than removed; other elements are removed below.
        foreach (XElement xElement in ioElementsNotShownForCustomer)
        {
            xElement.SetAttributeValue("Visible", false);
        }

        // Selects elements that have ShowFor attribute without specific spec customer and are not "IO" elements
        List<XElement> specCustomerElements = baseRoot.Descendants()
            .Where(e => (!e.Attribute("ShowFor")?.Value.Contains(specCustomer) ?? false) && !e.Name.LocalName.Equals("IO"))
            .ToList();
        // Deletes all selected elements from configuration
        specCustomerElements.ForEach(e => e.Remove());

        // Selects elements that have DisabledFor attribute with specific spec customer and sets them as Disabled
        IEnumerable<XElement> disabledElements = baseRoot.DescendantsAndSelf()
            .Where(e => e.Attribute("DisabledFor")?.Value.Contains(specCustomer) ?? false).ToList();
        foreach (XElement specCustomerFeature in disabledElements)
        {
            specCustomerFeature.SetAttributeValue("Disabled", true);
        }
    }

    /// <summary>
    /// Modifies all the target elements from modify element
    /// </summary>
    /// <param name="target">Target element.</param>
    /// <param name="modifyElement">Element with changes.</param>
    private static void ModifyTargetElements(XElement target, ICollection<XElement> modifyElement)
    {
        // The modify item is the wrapper; its children's children are the replacement elements.
        foreach (XElement modify in modifyElement.Elements())
        {
            foreach (XElement modifyElements in modify.Elements())
            {
                // Only the first same-named child is replaced, and the replacement is appended at
                // the end, so the replaced element moves to the last position among target's
                // children.
                XElement? targetElementToModify = target.Element(modifyElements.Name);
                if (targetElementToModify == null)
                {
                    target.Add(modifyElements);
                }
                else
                {
                    targetElementToModify.Remove();
                    target.Add(modifyElements);
                }
            }
        }
    }
}
