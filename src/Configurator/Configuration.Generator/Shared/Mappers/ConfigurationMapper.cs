/*
 * Turns parsed software entries into ExistingConfigurationVersion records. Without specs, it
 * produces one record per software version and FM type. With specs, it produces one record per
 * spec, hardware and software. MapTypeToVersion fills the FmType, Alias and Attributes that both
 * mappers copy, so it has to run on the hardware first. Each spec record gets a key: a SimpleKey
 * when authorization is ignored, otherwise the key from the extensions service, and combinations
 * without a key are skipped.
 */
using Configuration.Generator.Shared.XmlModels;
using System;
using System.Collections.Generic;
using NLog;
using Configuration.Generator.Shared.Services;
using System.Linq;
using Configuration.Generator.Spec;

namespace Configuration.Generator.Shared.Mappers
{
    public class ConfigurationMapper : IConfigurationMapper
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        private readonly IExtensionsService _extensionsService;

        public ConfigurationMapper(IExtensionsService extensionsService)
        {
            _extensionsService = extensionsService ?? throw new ArgumentNullException(nameof(extensionsService), "extensionsService must be specified");
        }

        /// <summary>
        /// Records are deduplicated by software version and FM type, ignoring case, and the first
        /// hardware wins. For example, two hardware entries of the same FM type under version 1.0
        /// give a single record carrying the first entry's hardware version.
        /// </summary>
        public ICollection<ExistingConfigurationVersion> MapHardwaresWithoutSpecIdToConfigurationVersions(IEnumerable<Software> softwares, string familyName)
        {
            var result = new List<ExistingConfigurationVersion>();

            foreach (var software in softwares)
            {
                foreach (var hardware in software.Hardwares)
                {
                    if (!result.Exists(c => c.SoftwareVersion.Equals(software.Version, StringComparison.InvariantCultureIgnoreCase) && c.FmType.Equals(hardware.FmType, StringComparison.InvariantCultureIgnoreCase)))
                    {
                        var config = new ExistingConfigurationVersion
                        {
                            SoftwareVersion = software.Version,
                            Title = software.Title,
                            HardwareVersion = new HardwareVersion(hardware.Version, hardware.Alias, hardware.Attributes),
                            FmType = hardware.FmType,
                            FamilyName = familyName
                        };

                        result.Add(config);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// For each software, software-level specs are crossed with every known hardware type
        /// first. Specs on the software's own hardware are added afterwards, only when not already
        /// covered.
        /// </summary>
        public ICollection<ExistingConfigurationVersion> MapHardwaresWithSpecIdToConfigurationVersions(IEnumerable<Software> softwares, string familyName, HardwareVersionTypes allHardwares, bool ignoreAuthorization = false)
        {
            var result = new List<ExistingConfigurationVersion>();
            foreach (var software in softwares)
            {
                AddSpecElements(familyName, allHardwares, ignoreAuthorization, result, software);
                AddSoftwaresHardwareElements(familyName, ignoreAuthorization, result, software);
            }

            return result;
        }

        public void MapTypeToVersion(ICollection<HardwareVersionType> hardwareVersionTypes, ICollection<Hardware> hardwares)
        {
            foreach (var hardware in hardwares)
            {
                var version = hardware.Version;
                // Matching is by exact version. With no match, FmType becomes Placeholder and
                // Attributes becomes null, while the existing Alias is kept.
                var hardwareData = hardwareVersionTypes.FirstOrDefault(hwt => hwt.Version == version);
                
                if (hardwareData?.Alias != null)
                {
                    hardware.Alias = hardwareData.Alias;
                }

                hardware.FmType = hardwareData?.FmType ?? "Placeholder";
                // Attributes is always overwritten, even with null, unlike Alias.
                hardware.Attributes = hardwareData?.Attributes;
            }
        }

        private void AddSpecElements(string familyName, HardwareVersionTypes allHardwares, bool ignoreAuthorization, List<ExistingConfigurationVersion> configurations, Software software)
        {
            // A null or empty spec list adds nothing.
            if (software.Specs?.Count is null or 0)
            {
                return;
            }

            foreach (var spec in software.Specs)
            {
                // This is a full cross product with no deduplication. For example, 2 specs and 3
                // hardware types give up to 6 records before unauthorized ones are dropped.
                foreach (var hardwareVersion in allHardwares.Types)
                {
                    var config = PrepareConfigObject(software, hardwareVersion, spec, familyName, ignoreAuthorization);
                    if (config != null)
                    {
                        configurations.Add(config);
                    }
                }
            }
        }

        private void AddSoftwaresHardwareElements(string familyName, bool ignoreAuthorization, List<ExistingConfigurationVersion> configurations, Software software)
        {
            foreach (var hardware in software.Hardwares)
            {
                foreach (var spec in hardware.Specs)
                {
                    // The check on version, FM type and spec id stops a hardware spec already
                    // produced by AddSpecElements from being added a second time.
                    if (!configurations.Exists(c => c.SoftwareVersion.Equals(software.Version, StringComparison.InvariantCultureIgnoreCase) && c.FmType.Equals(hardware.FmType, StringComparison.InvariantCultureIgnoreCase) && c.Key.SpecId == spec.Id))
                    {
                        var config = PrepareConfigObject(software, hardware, spec, familyName, ignoreAuthorization);
                        if (config != null)
                        {
                            configurations.Add(config);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a record from a software's own hardware entry. It returns null when authorization
        /// is required and no key allows the spec.
        /// </summary>
        private ExistingConfigurationVersion PrepareConfigObject(Software software, Hardware hardware, XmlModels.Spec spec, string familyName, bool ignoreAuthorization)
        {
            var result = new ExistingConfigurationVersion()
            {
                SoftwareVersion = software.Version,
                Title = software.Title,
                HardwareVersion = new HardwareVersion(hardware.Version, hardware.Alias, hardware.Attributes),
                FmType = hardware.FmType,
                FamilyName = familyName
            };
            // When authorization is ignored, the key is created directly from the spec id without
            // asking the extensions service.
            if (ignoreAuthorization)
            {
                result.Key = new SimpleKey(spec.Id);
            }
            else
            {
                var key = _extensionsService.CanUse(spec.Id);
                if (key == null)
                {
                    return null;
                }

                result.Key = key;
            }

            return result;
        }

        /// <summary>
        /// Same rules as the Hardware overload, but the hardware data comes from the shared list of
        /// hardware version types.
        /// </summary>
        private ExistingConfigurationVersion PrepareConfigObject(Software software, HardwareVersionType hardware, XmlModels.Spec spec, string familyName, bool ignoreAuthorization)
        {
            var result = new ExistingConfigurationVersion()
            {
                SoftwareVersion = software.Version,
                Title = software.Title,
                HardwareVersion = new HardwareVersion(hardware.Version, hardware.Alias, hardware.Attributes),
                FmType = hardware.FmType,
                FamilyName = familyName
            };
            if (ignoreAuthorization)
            {
                result.Key = new SimpleKey(spec.Id);
            }
            else
            {
                var key = _extensionsService.CanUse(spec.Id);
                if (key == null)
                {
                    return null;
                }

                result.Key = key;
            }

            return result;
        }
    }
}
