namespace Configuration.Generator.Enums
{
    public enum TextWrapping
    {
        WrapWithOverflow,
        NoWrap,
        Wrap
    }
}
