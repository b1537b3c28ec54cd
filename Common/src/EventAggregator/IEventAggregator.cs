using System;
using System.Collections.Generic;
using System.Threading;
using Common.EventAggregator.Events;

namespace Common.EventAggregator
{
    /// <summary>
    /// Hands out one event object per event type.
    /// </summary>
    public interface IEventAggregator
    {
        TEvent GetEvent<TEvent>() where TEvent : EventBase, new();
    }

    /// <summary>
    /// Delivers UIThread subscriptions through the SynchronizationContext it was created on.
    /// </summary>
    public class DefaultEventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> mEvents = new Dictionary<Type, EventBase>();
        private readonly SynchronizationContext mUiContext = SynchronizationContext.Current;

        public TEvent GetEvent<TEvent>() where TEvent : EventBase, new()
        {
            lock (mEvents)
            {
                if (!mEvents.TryGetValue(typeof(TEvent), out EventBase found))
                {
                    found = new TEvent { UiContext = mUiContext };
                    mEvents.Add(typeof(TEvent), found);
                }
                return (TEvent)found;
            }
        }
    }
}
