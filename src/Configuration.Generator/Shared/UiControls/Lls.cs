/*
 * Adds no members; Lls elements in the control lists are read into this UiControl subtype.
 */
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels.UiControls
{
  public class Lls : UiControl
  {
  }
}
