/*
 * Adds no members, so every attribute of a FileTransfer element lands on inherited UiControl
 * properties.
 */
namespace Configuration.Generator.Shared.XmlModels.UiControls
{
  public class FileTransfer : UiControl
  {
  }
}
