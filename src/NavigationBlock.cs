/*
 * A group block that links to a level set. On Start it marks its child monster blocks as
 * navigation blocks, then locks or unlocks itself from ScoreData2, showing or hiding padlocks.
 * Children report ball hits through navHitByBall, and an unlocked, enabled block then loads the
 * "LevelSelector" scene for targetDestination. Locking freezes the rigidbodies and disarms a bomb
 * on the same object. enable and disable change physics and the bomb only while unlocked.
 */
using UnityEngine;
[System.Serializable]
public class NavigationBlock : MonoBehaviour
{
    public int targetDestination   = -1;       // the target level set number
    public bool activated = false;

    private bool isUnlocked = false;
    /// <summary>
    /// isEnabled changes only through enable and disable, so an unlocked block still ignores ball
    /// hits until enable runs.
    /// </summary>
    private bool isEnabled = false;

    public virtual void Start() {
        Component[] mBlocks =  GetComponentsInChildren( typeof(MonsterBlock) );
        for( int b = 0 ; b < mBlocks.Length ; ++b ) {
            (mBlocks[b] as MonsterBlock).setNavigationBlock( true );
        }

        // A grade opens once it is recorded as unlocked or the player has its stars.
        ScoreData2 sd2 = ScoreData2.GetInstance();
        // Zones are zero-based, so targetDestination 1 checks zone 0.
        int zone = targetDestination-1;
        // Passing true includes padlocks on inactive children, so hidden ones can be shown.
        Component[] padLocks = GetComponentsInChildren( typeof(PadLockController), true );
        if( sd2.isZoneUnlocked( zone ) || sd2.getAllStarsAchieved() >= sd2.getLockLimit( zone ) ) {
            // Records the unlock in ScoreData2, so later checks pass through isZoneUnlocked.
            sd2.unlockZone( zone );
            unLockNav( true );
            foreach( Component p in padLocks ) (p as PadLockController).hideMe();
        }
        else {
            lockNav();
            foreach( Component p in padLocks ) (p as PadLockController).showMe();
        }
    }

    // fired from a child
    public virtual void navHitByBall() {
        // activated latches after the first valid hit, so repeated hits during the 0.3 second
        // delay load the scene only once.
        if( isUnlocked && isEnabled && !activated ){
            activated = true;
            Invoke( "hitObject", 0.3f );
        }
    }

    public virtual void hitObject() {
        // Stores the zero-based set index, so 1 becomes 0, before loading LevelSelector.
        LevelManager.GetInstance().currentSetId = targetDestination-1;
        string levelScene = "LevelSelector";
        SceneNavigator.GetInstance().loadScene( levelScene , 0.3f );
    }

    public virtual void enable() {

        if( isUnlocked ) {
            isEnabled = true;
            if( gameObject.GetComponent( typeof(BombBlock) ) != null ){
                var bBlock  = gameObject.GetComponent( typeof(BombBlock) ) as BombBlock;
                bBlock.allowBomb();
            }
            // With its own rigidbody, only that one changes; otherwise every Rigidbody on active
            // children is switched.
            if( rigidbody != null ) 
                rigidbody.isKinematic = false;
            else {
                Component[] mr =  GetComponentsInChildren( typeof(Rigidbody) );
                for( int b = 0 ; b < mr.Length ; ++b ) {
                    var rBody = mr[b] as Rigidbody;
                    rBody.isKinematic = false;
                }
            }
        }
    }

    public virtual void disable() {
        if( isUnlocked ) {
            isEnabled = false;
            if( gameObject.GetComponent( typeof(BombBlock) ) != null ){
                var bBlock  = gameObject.GetComponent( typeof(BombBlock) ) as BombBlock;
                bBlock.disableBomb();
            }
            if( rigidbody != null ) 
                rigidbody.isKinematic = true;
            else {
                Component[] mr =  GetComponentsInChildren( typeof(Rigidbody) );
                for( int b = 0 ; b < mr.Length ; ++b ) {
                    var rBody = mr[b] as Rigidbody;
                    rBody.isKinematic = true;
                }
            }
        }
    }

    
    /// <summary>
    /// Unlocking alone releases the physics but leaves the block disabled unless forceEnable is
    /// true.
    /// </summary>
    public virtual void unLockNav (bool forceEnable) {
        unLockNav();
        if( forceEnable ) enable();
    }

    public virtual void unLockNav () {
        isUnlocked = true;
        if( rigidbody != null ) 
            rigidbody.isKinematic = false;
        else {
            Component[] mr =  GetComponentsInChildren( typeof(Rigidbody) );
            for( int b = 0 ; b < mr.Length ; ++b ) {
                var rBody = mr[b] as Rigidbody;
                rBody.isKinematic = false;
            }
        }
        
    }

    
    public virtual void lockNav () {
        // Locking always disarms the bomb, unlike disable, which does so only on an unlocked
        // block.
        if( gameObject.GetComponent( typeof(BombBlock) ) != null ){
                var bBlock  = gameObject.GetComponent( typeof(BombBlock) ) as BombBlock;
                bBlock.disableBomb();
        }
        isUnlocked = false;
        if( rigidbody != null ) 
            rigidbody.isKinematic = true;
        else {
            Component[] mr =  GetComponentsInChildren( typeof(Rigidbody) );
            for( int b = 0 ; b < mr.Length ; ++b ) {
                var rBody = mr[b] as Rigidbody;
                rBody.isKinematic = true;
            }
        }
    }


}
