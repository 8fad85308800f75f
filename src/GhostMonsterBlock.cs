/*
 * A monster block that turns into a ghost while a ball is inside its trigger. It swaps to
 * ghostMaterial and a fixed ghost face. One second after the ball leaves, it goes back to its
 * saved material and its normal face updates.
 */
using UnityEngine;
[System.Serializable]
public class GhostMonsterBlock : MonsterBlock
{

    public bool isGhostEnabled = true;

    public Material ghostMaterial;
    private Material prevMaterial;   // normal face


    private bool isNormal = true;

    public override void Start()
    {
        // Turns off physics contacts between layers 13 and 14 globally, not only for this block.
        Physics.IgnoreLayerCollision( 14, 13, true );
        prevMaterial = renderer.material;
        
        base.Start();
    }

    public virtual void OnTriggerBallEnter()
    {
        if( isGhostEnabled )
        {
            // persistent
            if( isNavigationBlock ){
                SendMessageUpwards( "navHitByBall" );
            }

            if( isNormal )		PullGhostFace();
            isNormal = false;
            renderer.material = ghostMaterial;
            // Cancelling the pending return keeps the ghost look when the ball comes back within a
            // second.
            CancelInvoke("ReturnToNormal");
        }
    }

    public virtual void OnTriggerBallExit()
    {
        Invoke("ReturnToNormal",1);
    }

    public virtual void PullGhostFace()
    {
        CancelInvoke("updateFace");
        leftE = 10;		// set these on the transistion models
        rightE = 10+eyeTotal;
        mouthE = eyeTotal+eyeTotal+2;
        updateFaceSprites();
    }

    public virtual void ReturnToNormal()
    {
        isNormal = true;
        renderer.material = prevMaterial;
        Invoke("updateFace", Random.Range( 1f, 3f ));
    }

    public virtual void EnableGhost()
    {
        isGhostEnabled = true;
    }

    public virtual void DisableGhost()
    {
        isGhostEnabled = false;
    }

    public virtual void ToggleGhost()
    {
    }
}
