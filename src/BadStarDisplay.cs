/*
 * Moves a star from a start point to targetLoc over two seconds while growing it to 1.23 scale,
 * then destroys it once the move completes.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class BadStarDisplay : MonoBehaviour
{
    public Vector3 targetLoc;
    public Vector3 startLoc;

    public virtual void initialize(Vector3 start)
    {
        startLoc = start;
        transform.position = start;
        // targetLoc is read here, so it must be set before initialize runs.
        iTween.MoveTo( gameObject, new Hashtable { { "time", 2.0f }, { "position", targetLoc }, { "onComplete", "finishme" }, { "easeType", "easeInExpo" } } );
        iTween.ScaleTo( gameObject, new Hashtable { { "time", 2.0f }, { "x", 1.23f }, { "y", 1.23f }, { "z", 1.23f }, { "easeType", "easeOutExpo" } } );

    }

    public virtual void finishme()
    {
        Destroy( gameObject, 0.1f );
    }

}
