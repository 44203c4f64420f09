using System.Collections.Generic;
using System.IO;

namespace Configuration.Generator.Shared
{
    /// <summary>
    /// Both optional flags default to false. They have the same names and defaults as in
    /// IConfigurationProvider.InitializeExistingConfigurations. The summary documents familyName
    /// but not denormalizeHardwares. The streams are supplied by the caller.
    /// </summary>
    public interface IConfigurationVariationGenerator
    {
        /// <summary>
        /// Generates all configuration variations available based on base extensions and hardware document
        /// </summary>
        /// <param name="baseExtension"> Base extensions document file stream </param>
        /// <param name="hardwareDoc"> Hardware access XML document file stream </param>
        /// <param name="configuratorVersion"> Version of configurator software </param>
        /// <param name="familyName"> Hardware family name </param>
        /// <param name="allowUnauthorizedSpecs"> Signs if unauthorised specid's should be returned </param>
        IEnumerable<ExistingConfigurationVersion> GenerateConfigurationVariations(Stream baseExtension,
            Stream hardwareDoc,
            System.Version configuratorVersion, string familyName, bool denormalizeHardwares = false, bool allowUnauthorizedSpecs = false);
    }
}
