using System;
using System.Collections.Generic;
using System.IO;
using Configuration.Generator.Shared.XmlModels;

namespace Configuration.Generator.Shared;

/// <summary>
/// Builds configuration versions for one family from a base extension stream and a hardware stream.
/// With both flags left false, hardware ranges are kept whole and unauthorized spec ids are
/// removed.
/// </summary>
public interface IConfigurationVariationGenerator
{
    /// <summary>
    /// Generates variations of configurations based on the inputs.
    /// </summary>
    /// <param name="baseExtension">The base extension document stream.</param>
    /// <param name="hardwareDoc">The hardware document stream.</param>
    /// <param name="configuratorVersion">The configurator version.</param>
    /// <param name="familyName">The family name.</param>
    /// <param name="denormalizeHardwares">Specifies whether to denormalize hardware versions.</param>
    /// <param name="allowUnauthorizedSpecs">Specifies whether to allow unauthorized spec ids.</param>
    /// <returns>The generated configurations.</returns>
    IEnumerable<ExistingConfigurationVersion> GenerateConfigurationVariations(Stream baseExtension, Stream hardwareDoc, Version configuratorVersion, string familyName, bool denormalizeHardwares = false, bool allowUnauthorizedSpecs = false);
}
