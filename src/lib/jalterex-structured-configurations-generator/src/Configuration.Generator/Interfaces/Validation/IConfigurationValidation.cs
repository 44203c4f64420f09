/*
 * Declares regex checks on a document copy, chosen by parameter type.
 */
using System.Xml.Linq;

namespace Configuration.Generator.Validation
{
    public interface IConfigurationValidation
    {
        void ValidateRegexByParameterType(XDocument baseDocCopy);
    }
}
