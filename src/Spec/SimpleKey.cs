/*
 * Key holding only a spec id. Its other members keep their defaults, so IsValid is false and the
 * strings are null.
 */
namespace Configuration.Generator.Spec;

public class SimpleKey : IKey
{
    public SimpleKey(int specId)
    {
        SpecId = specId;
    }

    public string Description { get; }
    public bool IsValid { get; }
    public string KeyString { get; }
    public string Name { get; }
    public int SpecId { get; }
}
