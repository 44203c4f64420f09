/*
 * Read-only view of a key: its spec id, key text, name, description and validity.
 */
using System.Xml.Serialization;

namespace Configuration.Generator.Spec
{
    public interface IKey
    {
        string Description { get; }
        bool IsValid { get; }
        string KeyString { get; }
        string Name { get; }
        int SpecId { get; }
    }
}
