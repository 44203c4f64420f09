/*
 * Maps a family's XML-model softwares to ExistingConfigurationVersion entries, with one variant
 * for hardwares with a spec id and one for hardwares without. The spec-id variant also takes every
 * hardware type and an optional flag to skip authorization. MapTypeToVersion returns nothing.
 */
using System.Collections.Generic;
using Configuration.Generator.Shared.XmlModels;

namespace Configuration.Generator.Shared.Mappers
{
    public interface IConfigurationMapper
    {
        ICollection<ExistingConfigurationVersion> MapHardwaresWithoutSpecIdToConfigurationVersions(IEnumerable<XmlModels.Software> softwares, string familyName);

        ICollection<ExistingConfigurationVersion> MapHardwaresWithSpecIdToConfigurationVersions(IEnumerable<XmlModels.Software> softwares, string familyName,
            HardwareVersionTypes allHardwares, bool ignoreAuthorization = false);

        void MapTypeToVersion(ICollection<HardwareVersionType> hardwareVersionTypes, ICollection<Hardware> hardwares);
    }
}
