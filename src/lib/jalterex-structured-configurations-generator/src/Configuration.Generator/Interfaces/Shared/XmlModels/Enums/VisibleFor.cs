/*
 * Visibility scopes; All is first, so it is the default value.
 */
namespace Configuration.Generator.Shared.XmlModels.Enums
{
    public enum VisibleFor
    {
        All,
        IoItem,
        CustomScenario
    }
}
