/*
 * Declares how item changes are gathered from one software model for a given hardware version and
 * spec id, with separate add, remove and modify queries.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Configuration.Generator.Models;

namespace Configuration.Generator
{
    public interface IConfigurationParser
    {
        /// <summary>
        /// Returns the HardwareSoftwarePair values that belong to the subject hardware version,
        /// taken from the given softwares.
        /// </summary>
        IEnumerable<HardwareSoftwarePair> ParseHardwareInheritanceHierarchy(IEnumerable<ISoftware> softwares,
            string subjectHardwareVersion);

        /// <summary>
        /// Gives both collections from one call as a Tuple, instead of two separate calls.
        /// </summary>
        Tuple<ICollection<XElement>, ICollection<XElement>> CollectAddRemoveItems(ISoftware software,
            string hardwareVersion, int specId);

        ICollection<XElement> CollectAddItems(ISoftware software, string hardwareVersion, int specId);

        ICollection<XElement> CollectRemoveItems(ISoftware software, string hardwareVersion, int specId);

        ICollection<XElement> CollectModifyItems(ISoftware software, string hardwareVersion, int specId);
    }
}
