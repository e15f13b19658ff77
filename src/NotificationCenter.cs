/*
 * Routes messages from a sender to observers by name. AddObserver files each component under a
 * message name. PostNotification wraps the sender, the name and optional data in a Notification.
 * It then calls the method of that name on each registered observer through SendMessage, and an
 * observer without such a method is passed over silently. One shared instance is made lazily by
 * DefaultCenter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Named messages between objects: PostNotification calls the method of that name on each live observer.
/// </summary>
public class NotificationCenter
{
    static NotificationCenter defaultCenter;
    /// <summary>
    /// Made on first read and then shared by every caller. Nothing in this class ever replaces it.
    /// </summary>
    public static NotificationCenter DefaultCenter
    {
        get
        {
            if (defaultCenter == null)
            {
                defaultCenter = new NotificationCenter();
            }
            return defaultCenter;
        }
    }

    Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

    public void AddObserver(Component observer, string name)
    {
        // A name gets its list on its first registration. Registering the same observer again
        // under the same name keeps just one entry.
        if (!observers.ContainsKey(name))
        {
            observers[name] = new List<Component>();
        }
        if (!observers[name].Contains(observer))
        {
            observers[name].Add(observer);
        }
    }

    public void PostNotification(Component sender, string name)
    {
        PostNotification(sender, name, null);
    }

    public void PostNotification(Component sender, string name, Hashtable data)
    {
        List<Component> list;
        // A name nobody registered for is ignored, with no error.
        if (!observers.TryGetValue(name, out list))
        {
            return;
        }
        // Destroyed observers compare equal to null and are dropped.
        list.RemoveAll(o => o == null);
        Notification note = new Notification(sender, name, data);
        // The loop walks a copy of the list. An observer that calls AddObserver while handling the
        // message therefore does not change the list during the loop.
        foreach (Component observer in list.ToArray())
        {
            if (observer != null)
            {
                observer.SendMessage(name, note, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// Each receiver gets this as its single argument. data is null when the notification was
    /// posted without any.
    /// </summary>
    public class Notification
    {
        public Component sender;
        public string name;
        public Hashtable data;

        public Notification(Component sender, string name, Hashtable data)
        {
            this.sender = sender;
            this.name = name;
            this.data = data;
        }
    }
}
