using System.Collections.Generic;
using System.Xml.Linq;

namespace Configuration.Generator.Factories
{
    /// <summary>
    /// Attribute and version lookups come in pairs. The Loose form returns null and the Strict form
    /// throws, so use Strict only where the attribute is required. ParseIntStrict has no loose
    /// partner, so an optional number has to be read with ParseAttributeLoose and converted by the
    /// caller. The element lookups return an empty list when nothing matches, never null, so
    /// results can be iterated without a null check. ParseElementsElements goes two levels down:
    /// first to children named firstChildName, then to their children named secondChildName.
    /// </summary>
    public interface IXElementParser
    {
        /// <summary>
        /// Tries to parse specific attribute value from XElement, but if attribute cannot be parsed, null value will be returned.
        /// </summary>
        /// <param name="element">XML element to parse wanted attribute value.</param>
        /// <param name="attribute">XML attribute name to look value after.</param>
        /// <returns>If parsing fails, then null is returned, otherwise value is returned.</returns>
        string ParseAttributeLoose(XElement element, string attribute);

        /// <summary>
        /// Tries to parse specific attribute value from XElement, but if attribute cannot be parsed, exception is thrown. 
        /// </summary>
        /// <param name="element">XML element to parse wanted attribute value.</param>
        /// <param name="attribute">XML attribute name to look value after.</param>
        /// <returns>Returns the value from specific attribute.</returns>
        string ParseAttributeStrict(XElement element, string attribute);

        /// <summary>
        /// Tries to parse specific element from XElement, but if XML element is not found, empty list is returned.
        /// </summary>
        /// <param name="element">XML element to look after other XML element, first parameter of this method.</param>
        /// <param name="elementName">XML element name to look after.</param>
        /// <returns>Returns founded elements with specific tag name.</returns>
        List<XElement> ParseElements(XElement element, string elementName);

        /// <summary>
        /// Tries to parse specific element from XElement, but if XML element is not found, empty list is returned.
        /// </summary>
        /// <param name="element">XML element to look after other XML element, first parameter of this method.</param>
        /// <param name="firstChildName">XML element's child name to look.</param>
        /// <param name="secondChildName">Second XML element's child name to look.</param>
        /// <returns>Returns founded elements with specific tag name.</returns>
        List<XElement> ParseElementsElements(XElement element, string firstChildName, string secondChildName);

        /// <summary>
        /// Tries to parse specific number value from the attribute, but if it is not a number, exception is thrown. 
        /// </summary>
        /// <param name="element">XML element to parse wanted int value.</param>
        /// <param name="attributeName">XML attribute name to look after.</param>
        /// <returns>Returns the int value from specific attribute.</returns>
        int ParseIntStrict(XElement element, string attributeName);

        /// <summary>
        /// Tries to parse specific version value from XElement, but if attribute cannot be parsed, exception is thrown. 
        /// </summary>
        /// <param name="element">XML element to parse wanted attribute value.</param>
        /// <param name="versionAttribute">XML attribute name to look version after.</param>
        /// <exception cref="exception">If value is null or not a version</exception>
        /// <returns>Returns the version from specific attribute.</returns>
        System.Version ParseVersionStrict(XElement element, string versionAttribute);

        /// <summary>
        /// Tries to parse specific version value from XElement, but if attribute cannot be parsed, null value will be returned.
        /// </summary>
        /// <param name="element">XML element to parse wanted attribute value.</param>
        /// <param name="versionAttribute">XML attribute name to look version after.</param>
        /// <returns>If parsing fails, then null is returned, otherwise version is returned.</returns>
        System.Version ParseVersionLoose(XElement element, string versionAttribute);
    }
}
