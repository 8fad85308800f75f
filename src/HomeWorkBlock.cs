/*
 * A heavier block that reports its own death to the BlockManager once, and can judge rest by a
 * speed under 0.05 instead of the physics sleep state.
 */
using UnityEngine;
[System.Serializable]
public class HomeWorkBlock : BlockBase
{

    private bool hasScored = false;

    public override void Awake()
    {
        // Set before base.Awake; overrideMass keeps the mass from the scene.
        if( !overrideMass ) 
            rigidbody.mass = 2.6f;

        base.Awake();
    
        if( blockType == BLOCK.BLOCK ) blockType = BLOCK.HOMEWORK;
    }


    public override bool isSleeping()
    {
        if( rigidbody == null ) return false;

        bool mag = false;

        if( !blockManager.forceCheckSleepMovement  ){
            mag = base.isSleeping();
        }

        if( !mag && blockManager.forceCheckSleepMovement) {
            float magnitude = rigidbody.velocity.magnitude;
            if (magnitude < 0.05f) 
                mag = true;

        }
        
        return mag;
    }

    public override void renderDead()
    {
        // The flag stops homeWorkDied from firing again if renderDead is called more than once.
        if( !hasScored ) {
            blockManager.homeWorkDied( transform.position );
            base.renderDead();
            hasScored = true;
        }
    }
}
