/*
 * Shared shape for models that carry three XElement lists: items to add, remove and modify.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Configuration.Generator.Models
{
    public interface IItemHolder
    {
        List<XElement> AddItems { get; }
        List<XElement> RemoveItems { get; }
        List<XElement> ModifyItems { get; }
    }
}
