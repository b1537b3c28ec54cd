/*
 * Keeps a lock-guarded list of handlers per event and calls them all on Publish with one payload.
 * A handler is held either as a strong delegate or, when the subscriber need not be kept alive, as
 * a weak reference to its target plus its method. On each publish a weak entry is rebuilt into a
 * delegate if its target still lives, or removed if it is gone. Handlers run directly when
 * UiContext is null or current, and are posted to UiContext otherwise.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace Common.EventAggregator.Events
{
    public enum ThreadOption
    {
        UIThread
    }

    public abstract class EventBase
    {
        /// <summary>
        /// The context UIThread handlers run on; null runs them on the publishing thread.
        /// </summary>
        public SynchronizationContext UiContext { get; set; }
    }

    /// <summary>
    /// An event with a payload. A handler held without keepSubscriberReferenceAlive does not keep its
    /// subscriber alive and is dropped once the subscriber is collected.
    /// </summary>
    public class PubSubEvent<TPayload> : EventBase
    {
        private class Subscription
        {
            public Action<TPayload> Strong;
            public WeakReference Target;
            public MethodInfo Method;
        }

        private readonly List<Subscription> mSubscriptions = new List<Subscription>();

        public void Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive)
        {
            // A static method has no target to reference weakly, so it is held strongly even when
            // keepSubscriberReferenceAlive is false.
            var subscription = keepSubscriberReferenceAlive || action.Target == null
                ? new Subscription { Strong = action }
                : new Subscription { Target = new WeakReference(action.Target), Method = action.Method };
            lock (mSubscriptions)
            {
                mSubscriptions.Add(subscription);
            }
        }

        public void Unsubscribe(Action<TPayload> action)
        {
            lock (mSubscriptions)
            {
                // Matches strong entries by delegate equality and weak entries by the same method
                // on the same live target; a weak entry whose target was collected is left for
                // Publish to drop.
                mSubscriptions.RemoveAll(s => Equals(s.Strong, action) || (s.Method == action.Method && s.Target?.Target == action.Target));
            }
        }

        public void Publish(TPayload payload)
        {
            List<Action<TPayload>> handlers = new List<Action<TPayload>>();
            lock (mSubscriptions)
            {
                // Looping over a copy lets dead weak entries be removed from the list during the
                // loop.
                foreach (Subscription s in mSubscriptions.ToArray())
                {
                    object target = s.Target?.Target;
                    if (s.Strong != null)
                        handlers.Add(s.Strong);
                    else if (target != null)
                        handlers.Add((Action<TPayload>)s.Method.CreateDelegate(typeof(Action<TPayload>), target));
                    else
                        mSubscriptions.Remove(s);
                }
            }

            // Handlers run after the lock is released, so a slow handler does not hold up
            // Subscribe or Unsubscribe on other threads.
            foreach (Action<TPayload> handler in handlers)
            {
                if (UiContext == null || UiContext == SynchronizationContext.Current)
                {
                    handler(payload);
                }
                else
                {
                    // Post is asynchronous, so Publish can return before this handler has run.
                    UiContext.Post(_ => handler(payload), null);
                }
            }
        }
    }
}
