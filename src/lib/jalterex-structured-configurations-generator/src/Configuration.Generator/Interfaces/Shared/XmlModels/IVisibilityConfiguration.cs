/*
 * Properties for conditional display: a dependency id or name, plus value strings that show, hide,
 * enable or disable an element, and its value while disabled.
 */
namespace Configuration.Generator.Shared.XmlModels
{
    public interface IVisibilityConfiguration
    {
        int VisibilityDependOnId { get; set; }
        string VisibilityDependOnValues { get; set; }
        string InvisibilityDependOnValues { get; set; }

        string EnableOnValues { get; set; }

        string DisableOnValues { get; set; }

        string VisibilityDependOn { get; set; }

        string EnableDependOn { get; set; }
        string ValueOnDisabled { get; set; }
    }
}
