using System.Collections.Generic;
using Configuration.Generator.Shared.XmlModels;

namespace Configuration.Generator.Shared;

/// <summary>
/// All members change the given softwares in place. List order matters, because later softwares
/// take hardwares and specs from earlier ones.
/// </summary>
public interface IConfigurationVariationInheritor
{
    /// <summary>
    /// Generates configuration for each softwares.
    /// </summary>
    /// <param name="softwares">The list of softwares.</param>
    void GenerateConfiguration(List<Software> softwares);

    /// <summary>
    /// Generates configurations with inheritance based on the provided list of softwares.
    /// </summary>
    /// <param name="softwares">The list of softwares.</param>
    void GenerateConfigurationWithInheritance(List<Software> softwares);

    /// <summary>
    /// Denormalizes hardware by splitting up hardwares with range like '1.0-1.1'
    /// to two separate hardwares '1.0' and '1.1'.
    /// </summary>
    /// <param name="softwares">The list of software instances.</param>
    void DenormalizeHardwares(IEnumerable<Software> softwares);
}
