/*
 * Adds no members; a BitMask element in a control list becomes this UiControl subtype.
 */
namespace Configuration.Generator.Shared.XmlModels.UiControls
{
  public class BitMask : UiControl
  {
  }
}
