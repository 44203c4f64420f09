/*
 * Adds no members; Group elements in the control lists are read into this UiControl subtype.
 */
using System.Xml.Serialization;
using Configuration.Generator.Shared.XmlModels.RangeSlider;

namespace Configuration.Generator.Shared.XmlModels.UiControls
{
  public class Group : UiControl
  {
  }
}
