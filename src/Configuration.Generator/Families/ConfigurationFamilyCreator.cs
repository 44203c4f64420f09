/*
 * Creates firmware families from their settings and loads each family's documents along with its
 * spec and exp files. After SetFamilyHardwareTypes has deserialized a family's hardware document
 * into HardwareTypes, the family can be queried. It can then be filtered to the configurations its
 * hardware types support, and its hardware types can be collected across families. The helpers
 * GetFamiliesConfigurations and GetFamiliesHardwareTypes read HardwareTypes, so
 * SetFamilyHardwareTypes must run for each family first. The duplicate check then rejects any
 * hardware version that appears more than once across all families.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Configuration.Generator.Exceptions;

namespace Configuration.Generator.Families;

public class ConfigurationFamilyCreator : IConfigurationFamilyCreator
{
    /// <summary>
    ///     Creates <see cref="FirmwareFamily" /> instances from the specified <see cref="FamilySettings" />.
    /// </summary>
    public ICollection<FirmwareFamily> CreateFamilies(IEnumerable<FamilySettings> familiesSettings)
    {
        List<FirmwareFamily> firmwareFamilies = familiesSettings.Select(familySetting => new FirmwareFamily(familySetting))
            .ToList();

        foreach (FirmwareFamily firmwareFamily in firmwareFamilies)
        {
            FamilyDocuments familyDocuments = new FamilyDocuments(firmwareFamily.Settings);

            // Documents are loaded first, then the spec and exp files are loaded through the
            // chained result, and the final result is assigned.
            firmwareFamily.Documents = familyDocuments
                .LoadDocuments()
                .LoadSpecAndExpFiles();
        }


        return firmwareFamilies;
    }

    public void SetFamilyHardwareTypes(FirmwareFamily firmwareFamily)
    {
        XmlSerializer xmlSerializer = new XmlSerializer(typeof(HardwareVersionTypes));
        // The family's HardwareDoc is read through an XmlReader and deserialized as a
        // HardwareVersionTypes root; the resulting Types list replaces any earlier value.
        HardwareVersionTypes hardwareVersionTypes =
            (HardwareVersionTypes) xmlSerializer.Deserialize(firmwareFamily.Documents.HardwareDoc.CreateReader());
        firmwareFamily.HardwareTypes = hardwareVersionTypes.Types;
    }

    public ICollection<ExistingConfigurationVersion> GetFamiliesConfigurations(IEnumerable<FirmwareFamily> firmwareFamilies)
    {
        List<ExistingConfigurationVersion> configurations = new List<ExistingConfigurationVersion>();

        foreach (FirmwareFamily family in firmwareFamilies)
        {
            // A configuration is kept if any hardware type has the same FmType, or lists that
            // FmType as BaseOf, ignoring case; a null BaseOf never matches.
            List<ExistingConfigurationVersion> familyConfigurations = family.Configurations
                .Where(configuration =>
                    family.HardwareTypes.Any(x =>
                        x.FmType.Equals(configuration.FmType, StringComparison.InvariantCultureIgnoreCase) ||
                        (x.BaseOf?.Equals(configuration.FmType, StringComparison.InvariantCultureIgnoreCase) ?? false))
                )
                .ToList();

            configurations.AddRange(familyConfigurations);
        }

        return configurations;
    }

    public ICollection<HardwareVersionType> GetFamiliesHardwareTypes(IEnumerable<FirmwareFamily> firmwareFamilies)
    {
        List<HardwareVersionType> allFamiliesHardwareTypes = new List<HardwareVersionType>();

        foreach (FirmwareFamily family in firmwareFamilies)
        {
            allFamiliesHardwareTypes.AddRange(family.HardwareTypes);
        }

        return allFamiliesHardwareTypes;
    }

    public void ValidateFamiliesDuplicateHardwareVersions(
        ICollection<HardwareVersionType> allFamiliesHardwareVersions)
    {
        foreach (HardwareVersionType hardwareType in allFamiliesHardwareVersions)
        {
            // Each type is counted against the whole collection, so checking n types costs n
            // squared comparisons. The first version found twice throws, even when both entries
            // come from the same family.
            if (allFamiliesHardwareVersions.Count(hw => hw.Version == hardwareType.Version) > 1)
            {
                throw new InvalidConfigurationException($"Duplicate FM versions {hardwareType.Version} found in families.");
            }
        }
    }
}
