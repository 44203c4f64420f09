/*
 * Two kinds of add-on a family can carry, spec and exp.
 */
namespace Configuration.Generator;

public enum FamilyAddOnType
{
    Spec,
    Exp,
}
