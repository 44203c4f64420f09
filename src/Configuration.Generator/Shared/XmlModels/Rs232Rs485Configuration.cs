/*
 * Root element named Rs232Rs485Configuration. It reuses every ViewConfigurationBase member,
 * including the Id counter it shares with ViewConfiguration.
 */
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels
{
  [XmlRoot]
  public class Rs232Rs485Configuration : ViewConfigurationBase
  {
  }
}
