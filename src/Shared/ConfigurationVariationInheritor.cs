/*
 * Carries hardware entries and their spec lists forward through a list of softwares, changing each
 * Software's Hardwares list in place. It can also first split hardware version ranges into
 * separate entries. GenerateConfiguration keeps one running set of hardwares across every software
 * in list order. GenerateConfigurationWithInheritance instead restarts each software from the
 * stored snapshot of the software named by DiffFor, or from nothing, and also merges specs from
 * the hardware named by Extends. Both depend on the caller's list order, because a software can
 * only inherit from softwares processed before it. DenormalizeHardwares hands range parsing to the
 * injected interpreter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Configuration.Generator.Exceptions;
using Configuration.Generator.Extensions;
using Configuration.Generator.Interpreters;
using Configuration.Generator.Shared.XmlModels;

namespace Configuration.Generator.Shared;

public class ConfigurationVariationInheritor : IConfigurationVariationInheritor
{
    private readonly IHardwareVersionInterpreter _hardwareVersionInterpreter;

    public ConfigurationVariationInheritor(IHardwareVersionInterpreter hardwareVersionInterpreter)
    {
        _hardwareVersionInterpreter = hardwareVersionInterpreter;
    }

    /// <summary>
    /// Generates configuration for each softwares.
    /// </summary>
    /// <param name="softwares">The list of softwares.</param>
    public void GenerateConfiguration(List<Software> softwares)
    {
        // Running set holding the latest hardware per version. It lives across the whole loop, so
        // each software inherits every hardware version that any earlier software declared.
        var currentSoftwareHardwares = new List<Hardware>();

        foreach (var software in softwares)
        {
            // Earlier hardwares whose version this software lacks get appended to it. For example,
            // a running set {1.0, 2.0} and a software with {2.0} appends 1.0.
            var currentSoftwareHwsWithoutCurrentHws = currentSoftwareHardwares.Where(hw => software.Hardwares.All(h => h.Version != hw.Version));
            software.Hardwares.AddRange(currentSoftwareHwsWithoutCurrentHws);

            // Hardwares appended just above are visited here too, but they are the same objects as
            // the running-set entries, so the equal-specs check skips them.
            foreach (var hardware in software.Hardwares)
            {
                if (currentSoftwareHardwares.Any(hw => hw.Version == hardware.Version))
                {
                    var hardwareForSpecAddition = currentSoftwareHardwares.FirstOrDefault(hw => hw.Version == hardware.Version);
                    // SequenceEqual depends on order, so the same specs in a different order still
                    // count as a change.
                    if (hardwareForSpecAddition.Specs.SequenceEqual(hardware.Specs))
                    {
                        continue;
                    }
                    // This software's hardware is swapped in for the earlier entry and then gains
                    // any earlier specs it lacks, so specs pile up from one software to the next.
                    currentSoftwareHardwares.Replace(hardwareForSpecAddition, hardware);
                    hardware.Specs.AddIfNew(hardwareForSpecAddition.Specs);
                }
                else
                {
                    currentSoftwareHardwares.Add(hardware);
                }
            }
        }
    }

    /// <summary>
    /// Generates configurations with inheritance based on the provided list of softwares.
    /// </summary>
    /// <param name="softwares">The list of softwares.</param>
    public void GenerateConfigurationWithInheritance(List<Software> softwares)
    {
        // Running set for the current software. diffInformation maps each processed software's
        // Version to a copy of its final running set.
        var currentSoftwareHardwares = new List<Hardware>();
        var diffInformation = new Dictionary<string, List<Hardware>>();

        foreach (var software in softwares)
        {
            // Inheritance happens only when DiffFor names a software already processed earlier in
            // the list. Otherwise the software starts from an empty set. Example: software 2.0
            // with DiffFor "1.0" starts from 1.0's snapshot.
            if (!string.IsNullOrEmpty(software.DiffFor) && diffInformation.ContainsKey(software.DiffFor))
            {
                // Copied, so changes made while processing this software do not alter the stored
                // snapshot.
                currentSoftwareHardwares = diffInformation[software.DiffFor].ToList();
                var addingHardwares = diffInformation[software.DiffFor].Where(hw => software.Hardwares.All(h => h.Version != hw.Version));
                software.Hardwares.AddRange(addingHardwares);
            } 
            else 
            {
                currentSoftwareHardwares.Clear();
            }

            foreach (var hardware in software.Hardwares)
            {
                if (currentSoftwareHardwares.Any(hw => hw.Version == hardware.Version))
                {
                    var hardwareForSpecAddition = currentSoftwareHardwares.FirstOrDefault(hw => hw.Version == hardware.Version);
                    if (hardwareForSpecAddition.Specs.SequenceEqual(hardware.Specs))
                    {
                        continue;
                    }
                    currentSoftwareHardwares.Replace(hardwareForSpecAddition, hardware);
                    hardware.Specs.AddIfNew(hardwareForSpecAddition.Specs);
                }
                else
                {
                    currentSoftwareHardwares.Add(hardware);
                }

                // The parent is looked up only among inherited hardwares and those already
                // processed in this software. A parent listed later in the same software, and not
                // inherited, is not found.
                if (!string.IsNullOrEmpty(hardware.Extends))
                {
                    var parentHardware = currentSoftwareHardwares.FirstOrDefault(hw => hw.Version == hardware.Extends);
                    if (parentHardware != null)
                    {
                        // Specs are merged only when the parent has at least one spec the child
                        // lacks.
                        if (parentHardware.Specs.Except(hardware.Specs).Any())
                        {
                            hardware.Specs.AddIfNew(parentHardware.Specs);
                        }
                    }
                }
            }
            // Dictionary.Add throws if two softwares share a Version, so versions must be unique
            // by this point.
            diffInformation.Add(software.Version, currentSoftwareHardwares.ToList());
        }
    }

    /// <summary>
    /// Denormalizes hardware by splitting up hardwares with range like '1.0-1.1'
    /// to two separate hardwares '1.0' and '1.1'.
    /// </summary>
    /// <param name="softwares">The list of software instances.</param>
    public void DenormalizeHardwares(IEnumerable<Software> softwares)
    {
        foreach (var software in softwares)
        {
            // Iterates over a copy, because matching entries are removed from and added to
            // Hardwares inside the loop.
            foreach (var hardware in software.Hardwares.ToList())
            {
                // A single hardware without a version aborts the whole run.
                if (hardware.Version == null)
                {
                    throw new InvalidConfigurationException("Hardware 'Version' attribute not specified.");
                }

                var versions = _hardwareVersionInterpreter.ParseHardwareVersions(hardware.Version).ToList();
                // Single-version entries stay as they are. A range such as "1.0-1.1" becomes one
                // entry per parsed version.
                if (versions.Count>1)
                {
                    var denormalized = new List<Hardware>(versions.Count);

                    foreach (var newVersion in versions)
                    {
                        // Each copy gets its own spec list, so later spec merges do not leak
                        // between siblings. FmType and Extends carry over.
                        var newHardware = new Hardware(
                            newVersion,
                            hardware.FmType,
                            hardware.Specs.ToList())
                        {
                            Extends = hardware.Extends
                        };

                        denormalized.Add(newHardware);
                    }

                    // The split entries go to the end of the list, so the original position is not
                    // kept.
                    software.Hardwares.Remove(hardware);
                    software.Hardwares.AddRange(denormalized);
                }
            }
        }
    }
}
