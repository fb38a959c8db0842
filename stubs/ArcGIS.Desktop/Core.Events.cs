// Stand-in for the ArcGIS Pro host's SDK (ArcGIS.Core.Events): the event channel every Pro event class uses.
using System;
using System.Collections.Generic;

namespace ArcGIS.Core.Events
{
    /// <summary>Returned by Subscribe.</summary>
    public class SubscriptionToken
    {
    }

    /// <summary>
    /// Static subscribe/unsubscribe of one Pro event; Publish is what the host calls when the event happens.
    /// Subscribers run on the publishing thread.
    /// </summary>
    public abstract class PresentationEvent<TEvent, TArgs>
    {
        private static readonly List<Action<TArgs>> Subscribers = new List<Action<TArgs>>();

        public static SubscriptionToken Subscribe(Action<TArgs> action, bool keepSubscriberAlive = false)
        {
            lock (Subscribers) Subscribers.Add(action);
            return new SubscriptionToken();
        }

        public static void Unsubscribe(Action<TArgs> action)
        {
            lock (Subscribers) Subscribers.Remove(action);
        }

        public static void Publish(TArgs args)
        {
            Action<TArgs>[] subscribers;
            lock (Subscribers) subscribers = Subscribers.ToArray();
            foreach (var subscriber in subscribers) subscriber(args);
        }
    }
}
