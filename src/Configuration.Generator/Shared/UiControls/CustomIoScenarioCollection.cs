/*
 * Holds a set of scenarios: each CustomIoScenario child element, with no wrapping element, becomes
 * one list item.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels.UiControls;

public class CustomIoScenarioCollection : UiControl
{
  [XmlElement(ElementName = "CustomIoScenario")]
  public List<CustomIoScenario> CustomIoScenarios { get; set; }
}
