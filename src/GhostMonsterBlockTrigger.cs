/*
 * Relays a ball entering or leaving this trigger collider to OnTriggerBallEnter or
 * OnTriggerBallExit on this object and its parents, such as GhostMonsterBlock.
 */
using UnityEngine;
[System.Serializable]
public class GhostMonsterBlockTrigger : MonoBehaviour
{

    public virtual void OnTriggerEnter( Collider other )
    {
        if( other.gameObject.CompareTag( "Ball" ) )
            gameObject.SendMessageUpwards( "OnTriggerBallEnter" );
    }

    public virtual void OnTriggerExit( Collider other )
    {
        if( other.gameObject.CompareTag( "Ball" ) )
            gameObject.SendMessageUpwards( "OnTriggerBallExit" );
    }
}
