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

    /// <summary>
    /// A location changed; the payload is its id.
    /// </summary>
    public class LocationUpdateEvent : PubSubEvent<int> { }

    /// <summary>
    /// A profile changed; the payload is its id.
    /// </summary>
    public class ProfileUpdateEvent : PubSubEvent<int> { }

    /// <summary>
    /// Which profiles a profile may give changed; the payload is its id.
    /// </summary>
    public class ProfilesGrantingUpdateEvent : PubSubEvent<int> { }

    /// <summary>
    /// An employee changed; the payload is the id.
    /// </summary>
    public class EmployeeUpdateEvent : PubSubEvent<int> { }

    /// <summary>
    /// A group was stored; the payload is its id.
    /// </summary>
    public class GroupUpdateEvent : PubSubEvent<int> { }
}
