/*
 * Prunes parsed XML software and hardware models in place. It drops specs the extensions service
 * does not authorize, drops hardware entries with no FM type, and rejects duplicate software
 * versions. It can also search a software array for a hardware version from a given offset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Configuration.Generator.Exceptions;
using Configuration.Generator.Shared.XmlModels;
using Configuration.Generator.Shared.Services;
using NLog;

namespace Configuration.Generator.Shared.Filters
{
    public class ConfigurationFilter : IConfigurationFilter
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();
        private readonly IExtensionsService _extensionsService;

        public ConfigurationFilter(IExtensionsService extensionsService)
        {
            _extensionsService = extensionsService ?? throw new ArgumentNullException(nameof(extensionsService), "Extensions service must be specified.");
        }

        public void RemoveUnauthorisedSpecIds(IEnumerable<Hardware> hardwares)
        {
            // Keys are reloaded from the registry first, so CanUse sees keys added or removed
            // since the last load.
            _extensionsService.RefreshKeys();
            foreach (var hardware in hardwares.Where(h => h.Specs.Count > 0))
            {
                // A spec is removed when CanUse returns null, meaning its id is neither the
                // allowed id nor covered by a valid stored key.
                hardware.Specs.RemoveAll(spec => _extensionsService.CanUse(spec.Id) == null);
            }
        }

        public void RemoveHardwaresWithoutType(IEnumerable<Software> softwares)
        {
            foreach (var software in softwares)
            {
                software.Hardwares.RemoveAll(x => x.FmType == null);
            }
        }

        public ICollection<Software> RemoveDuplicateSoftwares(IEnumerable<Software> softwares)
        {
            var result = new List<Software>();
            var enumerable = softwares.ToList();
            foreach (var software in enumerable)
            {
                // Versions are compared with ==, which is ordinal and case-sensitive. The first
                // duplicate found throws, so a returned list holds the same items in the same
                // order as the input.
                if (enumerable.Count(sw => sw.Version == software.Version) > 1)
                {
                    Log.Error("Duplicate softwares found: software version - " + software.Version);
                    throw new InvalidConfigurationException("Duplicate softwares found: software version - " + software.Version);
                }

                result.Add(software);
            }
            return result;
        }

        /// <summary>
        /// The search starts at offset. An offset at or past the array length returns false without
        /// checking anything.
        /// </summary>
        public bool SoftwaresContainHardware(Models.ISoftware[] softwares, string hardwareVersion, int offset)
        {
            for (int i = offset; i < softwares.Length; i++)
            {
                if (softwares[i].TryGetHardware(hardwareVersion, out _))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
