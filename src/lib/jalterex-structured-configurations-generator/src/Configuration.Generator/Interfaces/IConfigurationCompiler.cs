using Configuration.Generator.Conventions;
using Configuration.Generator.Models;
using Configuration.Generator.Shared.XmlModels.Enums;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Configuration.Generator
{
    /// <summary>
    /// The add, remove and modify steps all work on the same guid element collection, so the order
    /// of calls decides the final document.
    /// </summary>
    public interface IConfigurationCompiler
    {
        /// <summary>
        /// WARNING! This method only works if software list is root element
        /// Adds elements from collections and lists if they are used
        /// </summary>
        /// <param name="baseRoot"> Root of base extensions </param>
        /// <param name="collectionsRoot"> Collections </param>
        /// <param name="listsRoot"> Lists (includes list description) </param>
        /// <param name="hwAttributes"> List of hardware version attributes </param>
        void AddCollectionsAndLists(XElement baseRoot, XElement collectionsRoot, XElement listsRoot, List<string> hwAttributes);

        /// <summary>
        /// Converts templates usage into Collections usage
        /// </summary>
        /// <param name="baseRoot">Base root</param>
        /// <param name="templatesRoot">Templates root</param>
        void AddTemplates(XElement baseRoot, XElement templatesRoot);

        /// <summary>
        /// Unlike RemoveElements and ModifyElements, this returns a collection, so callers should
        /// keep the result.
        /// </summary>
        ICollection<XElement> AddElements(ICollection<XElement> guidElements, ICollection<XElement> addElements);

        (ICollection<XElement> addItems, ICollection<XElement> removeItems)
            CollectAddRemoveItems(IEnumerable<Software> softwares, string hardwareVersion, int specId);

        (ICollection<XElement> addItems, ICollection<XElement> removeItems)
            CollectAddRemoveItems(ICollection<HardwareSoftwarePair> hardwareSoftwarePairs, int specId);

        /// <summary>
        /// Filters softwares by both the software version and the configurator version.
        /// </summary>
        ICollection<Software> FilterValidSoftwares(ICollection<Software> softwares, System.Version softwareVersion, System.Version configuratorVersion);

        /// <summary>
        /// Versions here are plain strings, not System.Version, so callers must format them before
        /// passing them in.
        /// </summary>
        void AddHeaderElements(XElement baseRoot, string softwareVersion, string title, string hardwareVersion, string fmType, int specId);

        void RemoveElements(ICollection<XElement> guidElements, ICollection<XElement> removeElements);

        void ModifyElements(ICollection<XElement> guidElements, ICollection<XElement> modifyElements);

        void RemoveElementsIfFeaturesDoNotMatch(XElement baseRoot, ICollection<int> features);

        void RemoveElementsIfHardwareOptionsDoNotMatch(XElement baseRoot, ICollection<string> hardwareOptions);

        /// <summary>
        /// Remove specId and item placeholders from final configuration
        /// </summary>
        /// <param name="baseRoot"></param>
        void RemovePlaceholdersAndComments(XElement baseRoot);

        /// <summary>
        /// Set reverseAddOrder when later add items must be applied before earlier ones.
        /// </summary>
        ICollection<XElement> SimplifyAddItems(ICollection<XElement> addItems, bool reverseAddOrder);

        /// <summary>
        /// Works per specId, so run it once for each spec being compiled.
        /// </summary>
        void RemoveBaseDuplicates(XElement baseRoot, int specId);

        void RemoveCollectionItemsByAttributes(XElement baseRoot, List<string> hwAttributes);

        void HideCollectionItemsBySpecIdAttributes(XElement baseRoot, int specId);

        ICollection<XElement> CollectModifyItems(IEnumerable<Software> softwares, string hardwareVersion,
            int specId);

        /// <summary>
        /// Uses the same hardware attribute list as AddCollectionsAndLists and
        /// RemoveCollectionItemsByAttributes.
        /// </summary>
        void AdjustGeofencingDoutListCount(XElement baseRoot, List<string> hwAttributes);

        void RemoveElementsFromTemplate(XDocument templatesDoc, ICollection<XElement> removeItems);

        /// <summary>
        /// Filters by a customer name string, separately from the feature and hardware option
        /// filters.
        /// </summary>
        void RemoveSpecCustomerFeatures(XElement baseRoot, string specCustomer);
    }
}
