using UnityEngine;
[System.Serializable]
public class MonsterBlock : BlockBase
{
    public bool isNavigationBlock = false;

    // FaceManager's eyes a side; the face atlas holds left eyes, then right eyes, then mouths
    public int eyeTotal = 16;
    public int leftE = 0;
    public int rightE = 16;
    public int mouthE = 32;

    protected FaceModel face;
    private bool hasScored = false;

    public override void Awake()
    {
        base.Awake();
        if( blockType == BLOCK.BLOCK ) blockType = BLOCK.MONSTER;
    }

    /// <summary>
    /// Finds the face among the children, or gives the monster one, then starts its expressions.
    /// </summary>
    public override void Start()
    {
        base.Start();
        Component[] faces = GetComponentsInChildren( typeof(FaceModel), true );
        if( faces.Length > 0 ) {
            face = faces[0] as FaceModel;
        }
        else {
            GameObject faceObject = new GameObject( "face" );
            faceObject.transform.parent = transform;
            faceObject.transform.position = transform.position;
            face = faceObject.AddComponent( typeof(FaceModel) ) as FaceModel;
        }
        face.init();
        face.sprites = new SpriteDefinition[] {
            new SpriteDefinition( leftE, new Vector3( -0.3f, 0.1f, -0.51f ), 0.003f ),
            new SpriteDefinition( rightE, new Vector3( 0.0f, 0.1f, -0.51f ), 0.003f ),
            new SpriteDefinition( mouthE, new Vector3( -0.3f, -0.35f, -0.51f ), 0.003f )
        };
        updateFace();
    }

    public virtual void setNavigationBlock( bool isNavigation )
    {
        isNavigationBlock = isNavigation;
    }

    public override void hitByBall( ContactPoint contact )
    {
        // persistent
        if( isNavigationBlock ) SendMessageUpwards( "navHitByBall" );
        base.hitByBall( contact );
    }

    public override void renderDead()
    {
        // The monster's death is reported only once, even if renderDead is called again.
        if( !hasScored ) {
            blockManager.monsterDied();
            base.renderDead();
            hasScored = true;
        }
    }

    public virtual void updateFaceSprites()
    {
        face.sprites[0].quad = leftE;
        face.sprites[1].quad = rightE;
        face.sprites[2].quad = mouthE;
    }

    /// <summary>
    /// A new left eye, right eye and mouth, then another face one to three seconds later.
    /// </summary>
    public virtual void updateFace()
    {
        FaceManager faceManager = face.quadManager as FaceManager;
        leftE = Random.Range( 0, eyeTotal );
        rightE = eyeTotal + Random.Range( 0, eyeTotal );
        mouthE = eyeTotal + eyeTotal + Random.Range( 0, faceManager.mouths );
        updateFaceSprites();
        Invoke( "updateFace", Random.Range( 1f, 3f ) );
    }
}
