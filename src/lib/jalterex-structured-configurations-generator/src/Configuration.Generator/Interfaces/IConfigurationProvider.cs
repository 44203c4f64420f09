/*
 * Declares access to the known configuration versions and hardware types, choosing a current
 * configuration, and producing a configuration. Provide, selection by identity and version lookup
 * return Result values, so failures come back to the caller as values and not as bare nulls.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Configurator.Shared.Functional;
using Configuration.Generator.Shared.XmlModels;

namespace Configuration.Generator
{
    public interface IConfigurationProvider
    {
        ICollection<ExistingConfigurationVersion> ExistingConfigurationVersions { get; }

        /// <summary>
        /// The only settable member, so callers can change the configurator version on the
        /// provider.
        /// </summary>
        Version ConfiguratorVersion { get; set; }

        ICollection<HardwareVersionType> AvailableHardwareTypes { get; }

        Result<Shared.XmlModels.Configuration> Provide();

        void UnSelectAllConfigurations();

        Result<ExistingConfigurationVersion> SetCurrentConfigurationByIdentity(Guid deviceConfigurationIdentity,
            FwHwFeatures deviceAvailableFeatures, HardwareInformation hardwareInfo, string specCustomerName = "");

        /// <summary>
        /// Finds a version from three device values: configuration version, hardware version and
        /// spec id.
        /// </summary>
        Result<ExistingConfigurationVersion> GetSupportedConfigurationVersion(Version infoConfigurationVersion,
            string infoHwVersion, int infoSpecId);

        /// <summary>
        /// Both flags default to false when omitted.
        /// </summary>
        void
            InitializeExistingConfigurations(bool denormalizeHardwares = false, bool allowUnauthorizedSpecs = false);

        XDocument GetUpdateConfigurationXDocument();
    }
}
