/*
 * Text wrapping modes; NotSet is value 0, so unassigned fields hold it.
 */
namespace Configuration.Generator.Enums
{
    public enum TextWrapping
    {
        NotSet,
        WrapWithOverflow,
        NoWrap,
        Wrap
    }
}
