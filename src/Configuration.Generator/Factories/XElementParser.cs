using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Configuration.Generator.Exceptions;

namespace Configuration.Generator.Factories;

public class XElementParser : IXElementParser
{
    public List<XElement> ParseElements(XElement element, string elementName)
    {
        // Only direct children are returned, in document order; none gives an empty list.
        return element.Elements(elementName).ToList();
    }

    public List<XElement> ParseElementsElements(XElement element, string firstChildName, string secondChildName)
    {
        // E.g. every Item under every Add child. Deeper descendants are not included.
        return element.Elements(firstChildName).Elements(secondChildName).ToList();
    }

    /// <summary>
    /// Throws if no attribute or unable to parse
    /// </summary>
    /// <exception cref="InvalidConfigurationException"></exception>
    public System.Version ParseVersionStrict(XElement element, string versionAttribute)
    {
        // Casting a missing attribute to string gives null, which triggers the throw. An empty
        // value passes this check but fails the parse below.
        string? versionString = (string)element.Attribute(versionAttribute) ?? throw new InvalidConfigurationException($"Attribute '{versionAttribute}' is not specified for the element.", element);

        //try parse version
        if (!System.Version.TryParse(versionString, out System.Version version))
            throw new InvalidConfigurationException($"Failed to parse '{versionAttribute}' attribute. Value '{versionString}' is not of type Version.", element);

        return version;
    }

    /// <summary>
    /// Doesn't throw if no attribute. Throws if can't parse
    /// </summary>
    /// <exception cref="InvalidConfigurationException"></exception>
    public System.Version ParseVersionLoose(XElement element, string versionAttribute)
    {
        string? versionString = (string)element.Attribute(versionAttribute);
        // A missing attribute gives null, but a present empty value still fails the parse and
        // throws.
        if(versionString == null)
            return null;
        //try parse version
        if (!System.Version.TryParse(versionString, out System.Version version))
            throw new InvalidConfigurationException($"Failed to parse '{versionAttribute}' attribute. Value '{versionString}' is not of type Version.", element);

        return version;
    }

    /// <summary>
    /// Throws if no attribute or unable to parse
    /// </summary>
    /// <exception cref="InvalidConfigurationException"></exception>
    public int ParseIntStrict(XElement element, string attributeName)
    {
        // A missing attribute throws "not specified" before any parse is tried; values outside the
        // int range fail the parse.
        if (!int.TryParse((string)element.Attribute(attributeName) ?? throw new InvalidConfigurationException($"Attribute '{attributeName}' is not specified for the element.", element), out int numberAsInt))
            throw new InvalidConfigurationException($"Failed to parse '{attributeName}' int attribute.", element);
        return numberAsInt;
    }

    /// <summary>
    /// Doesn't throw if no value is specified
    /// </summary>
    public string ParseAttributeLoose(XElement element, string attribute)
    {
        return (string)element.Attribute(attribute);
    }

    /// <summary>
    /// Throws if no value is specified
    /// </summary>
    /// <exception cref="InvalidConfigurationException"></exception>
    public string ParseAttributeStrict(XElement element, string attribute)
    {
        // Only a missing attribute throws; an empty value is returned as an empty string.
        return (string)element.Attribute(attribute) ?? throw new InvalidConfigurationException($"Attribute '{attribute}' not specified for the element.", element);
    }
}
