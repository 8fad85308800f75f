/*
 * A monster block that acts only when a ball hits it while armed. It marks itself dead, shows the
 * bomb and explosion effects, and removes its own body. It then asks the BlockManager for an
 * explosion of explosionRadius at its position.
 */
using UnityEngine;
[System.Serializable]
public class BombBlock : MonsterBlock
{

    public float explosionRadius = 6.0f;

    public GameObject bomb;		// the bomb object to display
    public GameObject explosion;	// the explosion object to display

    private bool bombEnabled = true;

    public virtual void disableBomb()
    {
        bombEnabled = false;
    }

    public virtual void allowBomb()
    {
        bombEnabled = true;
    }

    public override void hitByBall(ContactPoint contact)
    {
        // While disarmed, a ball hit does nothing, not even the hit sound.
        if( bombEnabled ) {
            dead = true;
            // display a fake bomb
            if( bomb != null ) {
                Instantiate( bomb, transform.position, transform.rotation );
                GameObject e = Instantiate( explosion, transform.position, transform.rotation ) as GameObject;
                // The effect is scaled from the radius: the default 6 gives (1.5, 0.15, 1.5).
                e.transform.localScale = new Vector3(explosionRadius/4f, explosionRadius/40, explosionRadius/4f);
            }
            
            deactivateBody();
            blockManager.createExplosion(explosionRadius,transform.position );
            base.hitByBall( contact );
        } 
    }
}
