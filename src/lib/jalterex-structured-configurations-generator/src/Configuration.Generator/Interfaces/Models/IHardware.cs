/*
 * A hardware entry that carries the add, remove and modify lists from IItemHolder, plus its parent
 * software, specs, versions and the hardware it extends. TryGetSpec looks up a spec by id.
 */
using System.Collections.Generic;

namespace Configuration.Generator.Models
{
    public interface IHardware : IItemHolder
    {
        string Extends { get; set; }
        string FullVersion { get; set; }
        bool HasExtends { get; }
        Software ParentSoftware { get; set; }
        List<Spec> Specs { get; set; }
        IEnumerable<string> Versions { get; set; }
        bool TryGetSpec(int id, out Spec spec);
    }
}
