/*
 * Turns configuration XML into lookup tables, then attaches the looked-up collection definitions
 * to the controls that reference them. ParseChildrenToDictionary indexes elements by a key
 * attribute, and ParseDescendantNodes by which attributes they carry. MatchAndAddElements and
 * MatchAndMergeElements resolve each control's reference attribute in such a dictionary and throw
 * InvalidConfigurationException on unknown names. When hardware attributes are supplied, a
 * control's bitmask Default is narrowed to the bits its collection's Mask allows for that
 * hardware.
 */
using Configuration.Generator.Exceptions;
using Configuration.Generator.Extensions;
using Configuration.Generator.Shared;

using NLog;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Configuration.Generator
{
    public class ConfigurationFormatter : IConfigurationFormatter
    {
        /// <summary>
        /// NLog logger shared by all instances; default corrections are reported at Warn, Debug and
        /// Trace level.
        /// </summary>
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        public Dictionary<string, XElement> ParseChildrenToDictionary(XElement rootElement,
            string arrayElementName, string keyAttribute)
        {
            var elements = rootElement.Elements(arrayElementName);
            var idElementDictionary = new Dictionary<string, XElement>();
            foreach (var element in elements)
            {
                // A missing key attribute maps to an empty key, so two elements both lacking it
                // count as duplicates.
                var key = element.Attribute(keyAttribute)?.Value ?? "";
                try
                {
                    // Dictionary.Add throws ArgumentException on a repeated key; it is rethrown as
                    // InvalidConfigurationException carrying the offending element.
                    idElementDictionary.Add(key, element);
                }
                catch (ArgumentException)
                {
                    throw new InvalidConfigurationException($"Element '{arrayElementName}' with attribute '{keyAttribute}=\"{key}\"' is a duplicate.", element);
                }
            }

            return idElementDictionary;
        }

        public Dictionary<string, List<XElement>> ParseDescendantNodes(XElement rootElement, params string[] requiredAttributes)
        {
            var collections = new Dictionary<string, List<XElement>>();

            // Descendants covers every depth below rootElement but not rootElement itself. An
            // element carrying several requested attributes goes into each of their lists, and
            // attribute names never found get no entry rather than an empty list.
            foreach (var element in rootElement.Descendants())
            {
                foreach (var attributeName in requiredAttributes)
                {
                    if (element.Attribute(attributeName) != null)
                    {
                        if (collections.TryGetValue(attributeName, out var collection))
                        {
                            collection.Add(element);
                        }
                        else
                        {
                            collections.Add(attributeName, new List<XElement> { element });
                        }
                    }
                }
            }

            return collections;
        }

        public void MatchAndAddElements(ICollection<XElement> subjectCollection,
            Dictionary<string, XElement> searchDictionary,
            string attributeName, List<string> hwAttributes = null)
        {
            foreach (var collectionControl in subjectCollection.ToList())
            {
                var collectionName = collectionControl.Attribute(attributeName)?.Value ?? "";
                if (!searchDictionary.TryGetValue(collectionName, out var searchElement))
                {
                    throw new InvalidConfigurationException($"Control specifies a non existent collection/list. {attributeName}=\"{collectionName}\".",
                        collectionControl);
                }

                // Default correction runs only when hwAttributes is given, the collection has a
                // non-empty Mask attribute, and the control's Default parses to a non-zero
                // integer.
                if (hwAttributes != null)
                {
                    if (!string.IsNullOrEmpty(searchElement.Attribute("Mask")?.Value))
                    {
                        if (int.TryParse(collectionControl.Attribute("Default")?.Value ?? "", out var defaultValue) && defaultValue != 0
                            && TryCorrectDefaultToMatchSupportedHw(searchElement, hwAttributes, defaultValue, out var correctedDefaultValue))
                        {
                            Log.Warn($"MatchAndAddElements(collection:{collectionName}, mask:{searchElement.Attribute("Mask")?.Value}) -> Default value changed from {defaultValue} to {correctedDefaultValue}");
                            collectionControl.SetAttributeValue("Default", correctedDefaultValue);
                        }
                    }
                }

                // searchElement still belongs to the document it was indexed from, so LINQ to XML
                // adds a copy; the same collection can therefore be attached to many controls.
                collectionControl.Add(searchElement);
            }
        }

        public void MatchAndMergeElements(ICollection<XElement> subjectCollection,
            Dictionary<string, XElement> searchDictionary, string attributeName)
        {
            foreach (var collectionControl in subjectCollection.ToList())
            {
                var collectionName = collectionControl.Attribute(attributeName)?.Value ?? "";
                if (!searchDictionary.TryGetValue(collectionName, out var searchElement))
                {
                    throw new InvalidConfigurationException($"Control specifies a non existent collection/list. {attributeName}=\"{collectionName}\".",
                        collectionControl);
                }
                // Only the first child node is used, re-parsed from its markup into a detached
                // copy, so the edits below never reach the shared dictionary entry.
                var child = XElement.Parse($"{searchElement.FirstNode}");

                // Attributes are merged before children; where both define an attribute, the
                // control's own value is kept.
                AddAttributes(collectionControl, child);
                AddChildren(collectionControl, child);
            }
        }

        private static void AddChildren(XElement collectionControl, XElement child)
        {
            foreach (var element in child.Elements())
            {
                ArgumentNullException.ThrowIfNull(element, nameof(element));
                var defaultText = collectionControl.Attribute("DefaultText");
                // For Text children, the control's DefaultText supplies or overrides the Default
                // attribute; for example, DefaultText="On" turns Default="Off" into Default="On".
                if (defaultText != null && element.Name == "Text")
                {
                    var text = element.Attribute("Default");
                    if (text == null)
                    {
                        element.Add(defaultText);
                    }
                    else
                    {
                        text.Value = defaultText.Value;
                    }
                }
                // The element is still parented in child, so LINQ to XML appends a copy to the
                // control.
                collectionControl.Add(element);
            }
        }

        private static void AddAttributes(XElement collectionControl, XElement child)
        {
            foreach (var attribute in child.Attributes())
            {
                if (collectionControl.Attribute(attribute.Name) == null)
                {
                    collectionControl.Add(attribute);
                }
            }
        }

        private static bool TryCorrectDefaultToMatchSupportedHw(XElement maskElement, List<string> hwAttributes,
            int defaultValue, out string correctedDefaultValue)
        {
            correctedDefaultValue = "";
            // A descendant is valid when its Value parses as an integer and it has either no
            // HWAttribute or one listed in hwAttributes; each valid Value is a bit position.
            var validDescendants = maskElement.Descendants()
                .Select(descendant =>
                {
                    var hwAttribute = descendant.Attribute("HWAttribute")?.Value;
                    if (!int.TryParse(descendant.Attribute("Value")?.Value, out var descendantValue)
                        || (!string.IsNullOrEmpty(hwAttribute) && !hwAttributes.Contains(hwAttribute)))
                    {
                        return null;
                    }
                    return new DescendantEntry(descendantValue, hwAttribute);
                })
                .Where(entry => entry != null)
                .ToArray();

            // With no valid positions, the default is left unchanged.
            if (validDescendants.Length == 0)
            {
                return false;
            }

            // Keeps only the default's bits at valid positions; shift binds tighter than &, so
            // each term is defaultValue & (1 << value). Example: default 6 with valid positions 0
            // and 1 gives 0 | 2 = 2.
            var maxDefaultValue = validDescendants
                .Select(entry => entry.DescendantValue)
                .Select(value => defaultValue & 1 << value)
                .Aggregate((left, right) => left | right);

            // If every bit of the default is supported, nothing changes. In the example, 2 & 6 =
            // 2, which differs from 6, so the default is corrected.
            if ((maxDefaultValue & defaultValue) == defaultValue)
            {
                Log.Trace($"TryCorrectDefaultToMatchSupportedHw({maskElement.Attribute("Name")}, defaultValue:{defaultValue}) -> default should not change," +
                          $" valid descendants: [{string.Join(",", validDescendants.Select(x => $"{x.DescendantValue} - {x.RequiredHwSupport}"))}], maxDefaultValue: {maxDefaultValue}");
                return false;
            }

            var minDescendantValue = validDescendants.Min(entry => entry.DescendantValue);
            // If none of the default's bits survive, the lowest valid position is used: default 4
            // with positions 0 and 1 yields 1 << 0 = 1. Otherwise the surviving bits are used,
            // which is 2 in the earlier example.
            var correctedValue = maxDefaultValue != 0 ? maxDefaultValue : 1 << minDescendantValue;
            correctedDefaultValue = $"{correctedValue}";
            var shouldChange = correctedValue != defaultValue;
            Log.Debug($"TryCorrectDefaultToMatchSupportedHw({maskElement.Attribute("Name")}, defaultValue:{defaultValue}) -> default should change: {shouldChange}," +
                      $" valid descendants: [{string.Join(",", validDescendants.Select(x => $"{x.DescendantValue} - {x.RequiredHwSupport}"))}], maxDefaultValue: {maxDefaultValue}, correctedValue: {correctedValue}");
            return shouldChange;
        }

        /// <summary>
        /// A valid mask entry: its bit position and its HWAttribute, which is null or empty when
        /// the entry has no hardware requirement and is used only in log text.
        /// </summary>
        private sealed record DescendantEntry(int DescendantValue, string RequiredHwSupport);
    }
}
