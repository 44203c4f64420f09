/*
 * Keeps the id passed to its constructor in a private property; the type has no parameterless
 * constructor.
 */
namespace Configuration.Generator.Shared.XmlModels
{
  public sealed class SmsEvent
  {
    public SmsEvent(int smsEventId)
    {
      SmsEventId = smsEventId;
    }

    private int SmsEventId { get; set; }
  }
}
