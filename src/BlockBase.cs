/*
 * Base behaviour for physics blocks. Start registers the block with the BlockManager on the
 * "_GameEngine" object and gives the block its own child copy of the shared hit-sound prefab.
 * Impacts play a sound whose volume grows with speed, and ball contacts go to hitByBall for
 * subclasses to extend. Collisions index hitSoundGroup, so Start must have run before the first
 * impact. isDead combines the dead flag with having fallen below y -10.
 */
using UnityEngine;
[System.Serializable]
public class BlockBase : MonoBehaviour
{

    public bool useUpdateRoutine = false;

    // protected
    protected BlockManager blockManager;
    public BLOCK blockType = BLOCK.BLOCK;
    protected bool dead = false;
    protected Transform blockTransform;
    public bool overrideMass = false;
    public bool isFloating = false;
    protected AudioSource[] hitSoundGroup;		// an array of sounds for variety

    public virtual void Awake()
    {
        blockTransform = gameObject.transform;
        // Floating blocks hang still until their first collision makes them dynamic again.
        if( isFloating ) rigidbody.isKinematic = true;
    }


    public virtual bool isSleeping()
    {
        return ( rigidbody == null ) ? false : rigidbody.IsSleeping();
    }

    public virtual void wakeUp()
    {
        if( rigidbody != null && rigidbody.IsSleeping() ) rigidbody.WakeUp();
    }

    public virtual void Start(){

        // collect objects
        GameObject go = GameObject.Find( "_GameEngine" );
        blockManager = go.GetComponent( typeof(BlockManager) ) as BlockManager;
        blockManager.collectBlock( this );

        // sounds
        GameObject soundGroup = Instantiate( blockManager.hitSounds, gameObject.transform.position, gameObject.transform.rotation ) as GameObject;
        soundGroup.transform.parent = gameObject.transform;

        // add sounds
        Component[] hitSounds = soundGroup.GetComponentsInChildren( typeof(AudioSource), true );
        hitSoundGroup = new AudioSource[hitSounds.Length];
        int index = 0;
        foreach( Component a in hitSounds ) {
            hitSoundGroup[index] = a as AudioSource;
            index++;
        }
    }

    public virtual void deactivateBody() {
        if( rigidbody != null ) {
            // Renderers are hidden and colliders removed so the block leaves view and stops
            // touching things at once, while Destroy itself takes effect later in the frame.
            rigidbody.detectCollisions = false;
            Destroy( rigidbody );
            Component[] renderedObjects = gameObject.GetComponentsInChildren( typeof(Renderer), true );
            foreach( Component comp in renderedObjects ) {
                Renderer rend = comp as Renderer;
                rend.enabled = false;
                
            }
            // remove colliders
            Component[] colliders = gameObject.GetComponentsInChildren( typeof(Collider), true );
            foreach( Component comp in colliders ) {
                Collider col = comp as Collider;
                Destroy( col );
            }	
        }
    }

    // apply an explosive force to local rigidbodys
    public virtual void newExplosion(float rad, Vector3 pos) {
        if( rigidbody != null ) rigidbody.AddExplosionForce( 5000, pos, rad );
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        if( isFloating ) rigidbody.isKinematic = false;
        // play a sound when two objects collide, the harder the bigger the volume of the sound
        if( collision.relativeVelocity.magnitude > 2 ) {
            // Impacts at a relative speed of 2 or less stay silent. The integer Random.Range
            // excludes its upper bound, so the index always falls inside the group.
            int ri = Random.Range( 0, hitSoundGroup.Length );
            AudioSource audioSource = hitSoundGroup[ri];

            // Volume works out to speed/16, capped at 1. A speed of 8 gives 1-(8/16) = 0.5, and
            // anything above 16 plays at full volume.
            float val = 1-((16-collision.relativeVelocity.magnitude)/16f);
            if( val > 1 )
                val = 1;
            if (SoundControlButton.soundEnabled) {
                audioSource.volume = val;
                audioSource.pitch = Random.Range(0.8f, 1.2f);
                audioSource.Play();
            }
        }
        // Ball hits also go to hitByBall with the first contact point.
        if( collision.collider.gameObject.CompareTag( "Ball" ) ) hitByBall( collision.contacts[0] );
    }

    public virtual bool isDead()
    {
        // A block counts as dead once it falls below y -10, whether or not the dead flag was set.
        bool death = blockTransform.position.y < -10;
        if( !death ){
            death = dead;
        }

        return death;
    }

    public virtual void updateBlock()
    {

    }

    public virtual void renderDead()
    {
        Destroy( gameObject, 1 );
    }

    public virtual void hitByBall( ContactPoint contact )
    {
        // hit sounds
        int ri = Random.Range( 0, hitSoundGroup.Length );
        if (SoundControlButton.soundEnabled) hitSoundGroup[ri].Play();
    }

    public virtual void fallToDoom()
    {
        
    }
}
