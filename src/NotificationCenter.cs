using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Sends a named message to every object that asked for it.
/// </summary>
[System.Serializable]
public class NotificationCenter
{
    private static NotificationCenter defaultCenter = new NotificationCenter();
    private List<KeyValuePair<GameObject, string>> observers = new List<KeyValuePair<GameObject, string>>();

    public static NotificationCenter DefaultCenter()
    {
        return defaultCenter;
    }

    public virtual void AddObserver( GameObject observer, string notificationName )
    {
        observers.Add( new KeyValuePair<GameObject, string>( observer, notificationName ) );
    }

    /// <summary>
    /// Observers that have been destroyed are dropped instead of sent the message.
    /// </summary>
    public virtual void PostNotification( string notificationName )
    {
        observers.RemoveAll( o => o.Key == null );
        foreach( KeyValuePair<GameObject, string> o in observers.ToArray() ) {
            if( o.Value == notificationName && o.Key != null ) o.Key.SendMessage( notificationName );
        }
    }
}
