/*
 * A software model with its own item lists, specs and hardwares. HasDiffFor is a read-only
 * companion of DiffFor. TryGetHardware looks up a hardware by version string and returns it as
 * IHardware.
 */
using System.Collections.Generic;

namespace Configuration.Generator.Models
{
    public interface ISoftware : IItemHolder
    {
        System.Version DiffFor { get; set; }
        List<Spec> Specs { get; set; }
        List<Hardware> Hardwares { get; set; }

        bool HasDiffFor { get; }

        string Title { get; set; }

        System.Version Version { get; set; }

        bool TryGetHardware(string hardwareVersion, out IHardware hardware);
    }
}
