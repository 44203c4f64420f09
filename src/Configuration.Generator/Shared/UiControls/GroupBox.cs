/*
 * Adds no members; the debugger shows the inherited GroupName, so group boxes can be told apart
 * while debugging.
 */
using System.Diagnostics;
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels.UiControls
{
  [DebuggerDisplay("GroupBox GroupName={GroupName}")]
  public class GroupBox : UiControl
  {
  }
}
