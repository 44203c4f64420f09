using System.Collections.Generic;
using System.Xml.Linq;

namespace Configuration.Generator
{
    public interface IConfigurationFormatter
    {
        /// <summary>
        /// hwAttributes is optional and defaults to null. The merge variant takes no hardware
        /// attributes.
        /// </summary>
        void MatchAndAddElements(ICollection<XElement> subjectCollection, Dictionary<string, XElement> searchDictionary,
            string attributeName, List<string> hwAttributes = null);

        void MatchAndMergeElements(ICollection<XElement> subjectCollection, Dictionary<string, XElement> searchDictionary,
            string attributeName);

        /// <summary>
        /// A dictionary holds one element per key, so repeated keyAttribute values cannot all be
        /// kept.
        /// </summary>
        Dictionary<string, XElement> ParseChildrenToDictionary(XElement rootElement, string arrayElementName,
            string keyAttribute);

        /// <summary>
        /// Returns dictionary of all descendants with specified required attributes separated by comma
        /// </summary>
        /// <param name="rootElement"> Element with descendant nodes </param>
        /// <param name="requiredAttributes"> Attributes which shouldn't contain empty values </param>
        /// <returns> Descendants separate by first required attribute value </returns>
        Dictionary<string, List<XElement>> ParseDescendantNodes(XElement rootElement,
            params string[] requiredAttributes);
    }
}
