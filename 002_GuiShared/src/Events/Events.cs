using Common.EventAggregator.Events;
using ToolControlSystem.Wcf;

namespace GuiShared.Events
{
    /// <summary>
    /// The service parameters changed; the payload holds them.
    /// </summary>
    public class ServiceParametersUpdateEvent : PubSubEvent<WcfServiceParameters> { }

    /// <summary>
    /// A notification was stored or deleted; the payload is the update sent.
    /// </summary>
    public class NotificationUpdateEvent : PubSubEvent<WcfNotificationUpdate> { }
}
