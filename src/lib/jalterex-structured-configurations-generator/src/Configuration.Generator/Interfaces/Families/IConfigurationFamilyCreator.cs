/*
 * Declares the steps for working with firmware families: creating them from FamilySettings,
 * filling in a family's hardware types, and gathering configurations and hardware types across
 * families. GetFamiliesHardwareTypes returns the same collection type that
 * ValidateFamiliesDuplicateHardwareVersions checks for repeated versions.
 */
using System.Collections.Generic;

namespace Configuration.Generator.Families
{
    public interface IConfigurationFamilyCreator
    {
        ICollection<FirmwareFamily> CreateFamilies(IEnumerable<FamilySettings> familiesSettings);

        void SetFamilyHardwareTypes(FirmwareFamily firmwareFamily);

        ICollection<ExistingConfigurationVersion> GetFamiliesConfigurations(
            IEnumerable<FirmwareFamily> firmwareFamilies);

        ICollection<HardwareVersionType> GetFamiliesHardwareTypes(IEnumerable<FirmwareFamily> firmwareFamilies);

        void ValidateFamiliesDuplicateHardwareVersions(ICollection<HardwareVersionType> allFamiliesHardwareVersions);
    }
}
