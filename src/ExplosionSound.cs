/*
 * Plays the object's AudioSource on wake when sound is enabled. It then destroys the object t
 * seconds plus one more later, four seconds by default.
 */
using UnityEngine;
[System.Serializable]
public class ExplosionSound : MonoBehaviour
{
    public float t = 3;

    public virtual void Awake()
    {
    
        AudioSource a = gameObject.GetComponent( typeof(AudioSource) ) as AudioSource;

        if (a != null && SoundControlButton.soundEnabled ) a.Play();

        Invoke( "RemoveMe", t );
    }

    public virtual void RemoveMe()
    {
        Destroy( gameObject, 1);
    }
}
