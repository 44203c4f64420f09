/*
 * Works out which hardware entry each software layer contributes for one requested hardware
 * version, then gathers the XML elements those layers add, modify or remove.
 * ParseHardwareInheritanceHierarchy walks the softwares from newest to oldest. It follows each
 * hardware's Extends link into older layers, validates the link through the injected filter, and
 * returns (hardware version, software) pairs with the oldest software first. The Collect methods
 * take one such pair and a spec id. They join the software-level elements with those of every
 * hardware that lists that version, and with the hardware's matching spec.
 */
using Configuration.Generator.Exceptions;
using Configuration.Generator.Models;
using Configuration.Generator.Shared.Filters;

using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Configuration.Generator
{
    public class ConfigurationParser : IConfigurationParser
    {
        /// <summary>
        /// Used only by ParseHardwareInheritanceHierarchy to look hardware versions up among the
        /// sorted softwares, given a start index.
        /// </summary>
        private readonly IConfigurationFilter _configurationFilter;

        public ConfigurationParser(IConfigurationFilter configurationFilter)
        {
            _configurationFilter = configurationFilter;
        }

        /// <summary>
        /// Parses the inheritance tree for the subject hardware <br/>
        /// Example 1: (Sample configurations)
        /// <list type="number">
        /// <item>
        /// BaseConfiguration::0.1 <br/>
        /// FmBaseBleConfiguration::0.1 <br/>
        /// FmBaseBt265Configuration::0.1 <br/>
        /// FmBaseConfiguration::0.1 <br/>
        /// FmUltraConfiguration::0.3 <br/>
        /// </item>
        /// <item>
        /// Subject Hardware ::0.1 <br/>
        /// ParserOutput -> [("Subject Hardware ::0.1",0.1),("FmBaseConfiguration::0.1",0.1),("BaseConfiguration::0.1",0.1)]
        /// </item>
        /// <item>
        /// Subject Hardware ::0.3 <br/>
        /// ParserOutput -> [("Subject Hardware ::0.3",0.3),("FmUltraConfiguration::0.3",0.1),("FmBaseConfiguration::0.1",0.1),("BaseConfiguration::0.1",0.1)]
        /// </item>
        /// <item>
        /// Subject Hardware ::0.2 <br/>
        /// ParserOutput -> [("Subject Hardware ::0.2",0.2),("FmUltraConfiguration::0.3",0.1),("FmBaseConfiguration::0.1",0.1),("BaseConfiguration::0.1",0.1)]
        /// </item>
        /// </list>
        /// </summary>
        /// <param name="softwares">Software - Hardware hierarchy</param>
        /// <param name="subjectHardwareVersion">Subject Hardware version</param>
        /// <returns>(Output Hardware version, Config) collection</returns>
        public IEnumerable<HardwareSoftwarePair> ParseHardwareInheritanceHierarchy(IEnumerable<ISoftware> softwares, string subjectHardwareVersion)
        {
            List<HardwareSoftwarePair> parsedSoftwares = [];

            // The softwares are sorted newest first into an array, so index softwareIterator + 1,
            // passed to the filter below, is the next older software.
            var fixedSoftwares = softwares.OrderByDescending(sw => sw.Version).ToArray();
            // Starts as the requested version and changes only when a layer defines the hardware
            // named by the pending Extends target; a layer that does not define it keeps the
            // previous resolved version.
            var resolvedHardwareVersion = subjectHardwareVersion;
            // Holds the Extends target of the last hardware that inherited, to be matched against
            // each following, older layer.
            var versionIterator = "";
            for (var softwareIterator = 0; softwareIterator < fixedSoftwares.Length; softwareIterator++)
            {
                // Example: layers 3, 2, 1 with subject X, where layer 3's X extends Y. Layer 3 is
                // paired with X and versionIterator becomes Y. Layer 2 defines Y, so it is paired
                // with Y. If that Y extends nothing, layer 1 is also paired with Y.
                if (fixedSoftwares[softwareIterator].TryGetHardware(versionIterator, out _))
                {
                    resolvedHardwareVersion = versionIterator;
                }

                // Cache the resolved version for this software
                parsedSoftwares.Add(new HardwareSoftwarePair(resolvedHardwareVersion, fixedSoftwares[softwareIterator]));

                // Only a hardware with an Extends link runs these checks and moves versionIterator
                // on. None of its versions may exist in an older layer, and its parent must exist
                // there; otherwise InvalidConfigurationException is thrown.
                if (fixedSoftwares[softwareIterator].TryGetHardware(resolvedHardwareVersion, out var currentHardware) && currentHardware.HasExtends)
                {
                    foreach (var version in currentHardware.Versions)
                    {
                        // FmUltra :: 0.3, currently resolved FmUltra:05
                        // 0.3 defined, nothing to do
                        // v38 2000, resolved FmUltra:05, 0.2, inherit max possible FmUltra:05
                        if (_configurationFilter.SoftwaresContainHardware(fixedSoftwares, version, softwareIterator + 1))
                        {
                            throw new InvalidConfigurationException($"Hardware '{version}' has already been defined, it cannot inherit {currentHardware.Extends}.");
                        }
                    }

                    if (!_configurationFilter.SoftwaresContainHardware(fixedSoftwares, currentHardware.Extends, softwareIterator + 1))
                    {
                        throw new InvalidConfigurationException("Cannot extend hardware '" + currentHardware.Extends +
                                          "' since it has not been defined.");
                    }
                    versionIterator = currentHardware.Extends;
                }
            }

            // Pairs were added newest first, so reversing returns them oldest software first.
            parsedSoftwares.Reverse();

            return parsedSoftwares;
        }

        /// <inheritdoc/>
        public System.Tuple<ICollection<XElement>, ICollection<XElement>> CollectAddRemoveItems(ISoftware software,
            string hardwareVersion, int specId)
        {
            // New lists are built, so appending hardware and spec items leaves the software's own
            // collections unchanged.
            var addItems = software.AddItems.ToList();
            var removeItems = software.RemoveItems.ToList();
            // Unlike CollectAddItems and CollectRemoveItems, this path also includes every
            // software-level spec, whatever the specId, and the first Exp entry of each matching
            // hardware.
            CollectSpecs(software, addItems, removeItems);
            CollectHardwares(software, hardwareVersion, specId, addItems, removeItems);

            return new System.Tuple<ICollection<XElement>, ICollection<XElement>>(addItems, removeItems);
        }

        /// <inheritdoc/>
        public ICollection<XElement> CollectAddItems(ISoftware software, string hardwareVersion, int specId)
        {
            // Result order: software items first. Then, for each hardware whose Versions contain
            // hardwareVersion, its items and then those of its spec with specId; several matching
            // hardwares each contribute. With Hardwares null, only the software items are
            // returned.
            var addElements = software.AddItems.ToList();

            if (software.Hardwares != null)
            {
                foreach (var hardware in software.Hardwares)
                {
                    if (hardware.Versions.Contains(hardwareVersion))
                    {
                        addElements.AddRange(hardware.AddItems);

                        if (hardware.TryGetSpec(specId, out var spec))
                        {
                            addElements.AddRange(spec.AddItems);
                        }
                    }
                }
            }

            return addElements;
        }

        /// <inheritdoc/>
        public ICollection<XElement> CollectModifyItems(ISoftware software, string hardwareVersion, int specId)
        {
            // Same gathering as CollectAddItems, over ModifyItems.
            var modifyElements = software.ModifyItems.ToList();

            if (software.Hardwares != null)
            {
                foreach (var hardware in software.Hardwares)
                {
                    if (hardware.Versions.Contains(hardwareVersion))
                    {
                        modifyElements.AddRange(hardware.ModifyItems);

                        if (hardware.TryGetSpec(specId, out var spec))
                        {
                            modifyElements.AddRange(spec.ModifyItems);
                        }
                    }
                }
            }

            return modifyElements;
        }

        /// <inheritdoc/>
        public ICollection<XElement> CollectRemoveItems(ISoftware software, string hardwareVersion, int specId)
        {
            // Same gathering as CollectAddItems, over RemoveItems; software-level Specs and Exp
            // entries are not included here.
            var removeElements = software.RemoveItems.ToList();

            if (software.Hardwares != null)
            {
                foreach (var hardware in software.Hardwares)
                {
                    if (hardware.Versions.Contains(hardwareVersion))
                    {
                        removeElements.AddRange(hardware.RemoveItems);

                        if (hardware.TryGetSpec(specId, out var spec))
                        {
                            removeElements.AddRange(spec.RemoveItems);
                        }
                    }
                }
            }

            return removeElements;
        }

        /// <summary>
        /// Appends in place to the caller's lists. For each matching hardware the order is:
        /// hardware items, then its spec for specId, then its first Exp entry.
        /// </summary>
        private void CollectHardwares(ISoftware software, string hardwareVersion, int specId, List<XElement> addElements, List<XElement> removeElements)
        {
            if (software.Hardwares != null)
            {
                foreach (var hardware in software.Hardwares)
                {
                    if (hardware.Versions.Contains(hardwareVersion))
                    {
                        // hardware
                        addElements.AddRange(hardware.AddItems);
                        removeElements.AddRange(hardware.RemoveItems);

                        // hardware spec
                        if (hardware.TryGetSpec(specId, out var spec))
                        {
                            addElements.AddRange(spec.AddItems);
                            removeElements.AddRange(spec.RemoveItems);
                        }
                        // Only the first Exp entry is used; when there is none, nothing more is
                        // added.
                        var exp = hardware.Exp.FirstOrDefault();
                        if (exp != null)
                        {
                            addElements.AddRange(exp.AddItems);
                            removeElements.AddRange(exp.RemoveItems);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends the add and remove items of every software-level spec; no spec id is matched
        /// here.
        /// </summary>
        private void CollectSpecs(ISoftware software, List<XElement> addElements, List<XElement> removeElements)
        {
            if (software.Specs != null)
            {
                // software default
                foreach (var spec in software.Specs)
                {
                    addElements.AddRange(spec.AddItems);
                    removeElements.AddRange(spec.RemoveItems);
                }
            }
        }
    }
}
