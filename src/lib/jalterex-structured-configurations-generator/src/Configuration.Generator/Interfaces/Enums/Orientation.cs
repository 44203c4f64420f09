/*
 * Two layout directions; Horizontal is value 0, so it is the default.
 */
namespace Configuration.Generator.Enums
{
    public enum Orientation
    {
        Horizontal,
        Vertical
    }
}
