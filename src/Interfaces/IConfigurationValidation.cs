using System.Xml.Linq;

namespace Configuration.Generator.Validation;

/// <summary>
/// Implementations report a violation by throwing rather than by returning a result.
/// </summary>
public interface IConfigurationValidation
{
    /// <summary>
    /// Checks if regex validation is used to validate parameter which is not <c>String</c> type.
    /// </summary>
    /// <param name="baseDocCopy">Base specification xml document.</param>
    void ValidateRegexByParameterType(XDocument baseDocCopy);
}
