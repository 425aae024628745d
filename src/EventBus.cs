/*
 * Static publish-subscribe registry keyed by event type. Subscribe adds a Subscription to the
 * type's list and returns it as the handle for Unsubscribe. Publish runs the callbacks of a
 * snapshot of that list in subscription order, then drops subscriptions whose target is gone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class EventBus
{
    public const bool DEBUG_MODE = false;

    /// <summary>
    /// Each value is a List&lt;Subscription&lt;T&gt;&gt; for the key T, which the Cast in Publish
    /// relies on.
    /// </summary>
    static Dictionary<Type, IList> _topics = new Dictionary<Type, IList>();

    public static void Publish<T>(T published_event)
    {
        Type messageType = typeof(T);
        if (_topics.ContainsKey(messageType))
        {
            // The copy lets callbacks subscribe or unsubscribe during publishing without changing
            // the list being iterated.
            IList publishAddresses = new List<Subscription<T>>(_topics[messageType].Cast<Subscription<T>>());
            List<Subscription<T>> deadSubscriptions = new List<Subscription<T>>();

            foreach (Subscription<T> sub in publishAddresses)
            {
                // A destroyed Unity object compares equal to null, so this also catches targets
                // that are destroyed but not yet collected.
                if (sub.callback.Target == null || sub.callback.Target.Equals(null))
                {
                    deadSubscriptions.Add(sub);
                    continue;
                }
                sub.callback(published_event);
            }

            foreach (Subscription<T> sub in deadSubscriptions)
            {
                Unsubscribe(sub);
            }
        }
    }

    public static Subscription<T> Subscribe<T>(Action<T> callback)
    {
        Type eventType = typeof(T);
        Subscription<T> sub = new Subscription<T>(callback);
        if (!_topics.ContainsKey(eventType))
        {
            _topics[eventType] = new List<Subscription<T>>();
        }
        _topics[eventType].Add(sub);
        return (sub);
    }

    public static void Unsubscribe<T>(Subscription<T> subscription)
    {
        Type messageType = typeof(T);
        if (_topics.ContainsKey(messageType) && _topics[messageType].Count > 0)
        {
            // Removal is by reference; a handle not in the list leaves it unchanged.
            _topics[messageType].Remove(subscription);
        }
    }
}

public class Subscription<T>
{
    public Action<T> callback { get; private set; }

    public Subscription(Action<T> _callback)
    {
        callback = _callback;
    }

    ~Subscription()
    {
        EventBus.Unsubscribe(this);
    }
}
