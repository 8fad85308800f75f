/*
 * Holds a set of audio clips and keeps its object alive across scene loads.
 */
using UnityEngine;
[System.Serializable]
public class SoundImports : MonoBehaviour
{
    public AudioClip[]  sounds;

    public virtual void Start () 
    {
        DontDestroyOnLoad( this );
    }
}
