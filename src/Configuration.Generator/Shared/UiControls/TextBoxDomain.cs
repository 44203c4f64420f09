/*
 * Adds no members; of the control lists here, only UiControl.NestedControls maps the TextBoxDomain
 * element to it.
 */
namespace Configuration.Generator.Shared.XmlModels.UiControls
{
  public class TextBoxDomain : UiControl
  {
  }
}
