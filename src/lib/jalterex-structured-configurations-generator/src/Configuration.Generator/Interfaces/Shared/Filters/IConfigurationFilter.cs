using System.Collections.Generic;
using Configuration.Generator.Models;
using Configuration.Generator.Shared.XmlModels;

namespace Configuration.Generator.Shared.Filters
{
    /// <summary>
    /// Hardware and Software are qualified with XmlModels because Configuration.Generator.Models,
    /// imported above, defines types of the same names.
    /// </summary>
    public interface IConfigurationFilter
    {
        /// <summary>
        /// Removes hardwares with spec id that the user is not authorised to use.
        /// </summary>
        /// <param name="hardwares">Hardware enumerable to remove unauthorised spec id's</param>
        void RemoveUnauthorisedSpecIds(IEnumerable<XmlModels.Hardware> hardwares);

        /// <summary>
        /// Removes hardwares with empty hardware type. Unknown software firmwares should be blocked from use.
        /// If all hardwares are removed, software is removed as well.
        /// </summary>
        /// <param name="softwares">Software enumerable to remove invalid hardwares</param>
        void RemoveHardwaresWithoutType(IEnumerable<XmlModels.Software> softwares);

        /// <summary>
        /// The void removers act on the items passed in. This one instead returns the resulting
        /// softwares as a new collection.
        /// </summary>
        ICollection<XmlModels.Software> RemoveDuplicateSoftwares(IEnumerable<XmlModels.Software> softwares);

        /// <summary>
        /// Checks if any software hardware types contains device hardware type
        /// </summary>
        /// <param name="softwares"> Array of softwares to search hardwares from </param>
        /// <param name="hardwareVersion"> Hardware version that should be contained </param>
        /// <returns> Signs if software array contains hardware </returns>
        bool SoftwaresContainHardware(ISoftware[] softwares, string hardwareVersion, int offset);
    }
}
