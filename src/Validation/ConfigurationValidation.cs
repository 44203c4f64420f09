/*
 * Rejects a specification document in which any element has a ParameterType other than String
 * together with a Validate attribute that mentions regex.
 */
using System.Linq;
using System.Xml.Linq;
using Configuration.Generator.Exceptions;

namespace Configuration.Generator.Validation;

public class ConfigurationValidation : IConfigurationValidation
{
    public void ValidateRegexByParameterType(XDocument baseDocCopy)
    {
        // Descendants covers every element at any depth, so the check applies wherever these
        // attributes appear.
        var parameterElements = baseDocCopy.Descendants();

        foreach (var parameterElement in parameterElements)
        {
            var parameterType = (string) parameterElement.Attribute("ParameterType");
            var validateAttribute = (string) parameterElement.Attribute("Validate");

            // Both checks ignore case. Elements without ParameterType are skipped, and the first
            // offending element is attached to the exception.
            if (parameterType != null && !parameterType.ToLowerInvariant().Equals("string"))
            {
                if (validateAttribute != null && validateAttribute.ToLowerInvariant().Contains("regex"))
                {
                    throw new InvalidConfigurationException("Regex validation can be used only on parameters of String type.",
                        parameterElement);
                }
            }
        }
    }
}
