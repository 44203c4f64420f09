/*
 * Holds one scenario of a CustomIoScenarioCollection: an integer Divider attribute and six
 * UiControl child elements, each named after its property.
 */
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels.UiControls;

public class CustomIoScenario : UiControl
{
  [XmlAttribute]
  public int Divider { get; set; }

  /// <summary>
  /// These six carry no XmlElement type list, so each child element is read into the declared
  /// UiControl type.
  /// </summary>
  public UiControl Operand { get; set; }

  public UiControl LowLevel { get; set; }

  public UiControl HighLevel { get; set; }

  public UiControl ActivationDelay { get; set; }

  public UiControl Ignore { get; set; }

  public UiControl Logic { get; set; }
}
