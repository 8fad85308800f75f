/*
 * A level button for the level selector. When the "OnStartGameReady" notification arrives, it
 * builds a TextModel from ScoreData2 showing the level number and either a "?" lock mark or three
 * star marks. It also sets isComplete to -1 (locked), 0 or 1, and setActivationDisplay uses that
 * to pick the visible skin. A ball hit or a touch on an unlocked block stores the level id in
 * LevelManager and loads the level's scene. The shared blockManager.levelSelected flag makes later
 * ball hits ignored. setLevelDetails must run before the notification, or the level-10 defaults
 * are used.
 */
using UnityEngine;
[System.Serializable]
public class LevelSelectBlock : BlockBase
{
    public Material material;
    public Renderer onSkin;
    public Renderer offSkin;
    public Renderer lockedSkin;
    public Renderer completeSkin;

    private Renderer defaultSkin;

    private TextModel textModel;

    private bool activated = false;
    private int isComplete = 0; // 0 uncompleted, 1 completed, -1 locked
    private Level level;
    private int levelNumber = 10;
    private string levelScene = "scene002";
    private string nextLevelScene = "scene001";
    private int starTotal = 3;

    private int worldId = 1;
    private int grade = 1;
    private bool isOn;

    public override void Awake()
    {
        base.Awake();
        if( blockType == BLOCK.BLOCK ) blockType = BLOCK.LEVELSELECT;

        NotificationCenter.DefaultCenter().AddObserver(gameObject, "OnStartGameReady"); 
    }

    public virtual void setLevelDetails( int levelNumber, Level level  )
    {
        this.levelNumber = levelNumber;
        // The scene to load is the level's name.
        levelScene = level.name;
        this.level = level;

    }

    public virtual void OnStartGameReady()
    {
        textModel = gameObject.AddComponent( typeof(TextModel) ) as TextModel; 

        // get the star information for this level
        ScoreData2 sd2 = ScoreData2.GetInstance();
        LevelSet ls = LevelManager.GetInstance().GetCurrentLevelSet();
        // levelNumber is one-based while LevelManager takes a zero-based index, so level 1 reads
        // entry 0.
        Level l = LevelManager.GetInstance().GetLevel( levelNumber-1 );
        Level pl = LevelManager.GetInstance().GetPreviousLevel( levelNumber-1 );

        // With no previous level, previousLevel stays empty and the lock check below is skipped,
        // so such a level is never locked.
        string previousLevel = (pl != null) ? pl.name : string.Empty;
        rigidbody.mass = 5;
        textModel.init();
        
        textModel.setMaterial( material );

        string levelNumberString =  "" + levelNumber;	// set the level number

        bool showStarSymbols = false;
        
        if( previousLevel != string.Empty ) {
            int previousLevelStars = sd2.getStarsForLevel( previousLevel );
            // A level is locked when the previous level and this level both have no stars, this is
            // not level 1, and ScoreData2 does not list it as unlocked. For example, level 5 with
            // level 4 unplayed shows the "?".
            bool display = (previousLevelStars == 0);
            if( previousLevelStars == 0 )
                display = ( sd2.getStarsForLevel( l.name ) == 0 );
            
            if( display )		// the level was never played
                display = (levelNumber != 1 );
            
            if( display )
                display = !sd2.isLevelUnlocked( l );
            
            showStarSymbols = display;
        }

        // Unlocking every level overrides the check above.
        if( sd2.areAllLevelsUnlocked() )
            showStarSymbols = false;
        
        int c  = 0;

        string letter1  = null;
        string letter2  = null;

        float cur_pos = 1;
        float cur_scale = 0.03f;

        bool useStarIcons = false;

        if( showStarSymbols ) {
            // display the FPO Locked Icon
            isComplete  = -1;

            cur_scale = 0.02f;
            
            // create the level number
            if( levelNumberString.Length > 1 ) {
                // Two digits plus the "?" need three slots. The first digit sits at x +0.35 and
                // the second at -0.35, each nudged by its own letter shift; only the first two
                // characters are drawn.
                textModel.letters = new SpriteDefinition[3];
                letter1 = "" + levelNumberString[0];
                letter2 = "" + levelNumberString[1];

                cur_pos = textModel.getLetterShift( letter1 ) * cur_scale;
                textModel.letters[c] = textModel.createLetterSprite( letter1, new Vector3( 0.35f + cur_pos, 0.75f,1.52f ), cur_scale );
                c++;

                cur_pos = textModel.getLetterShift( letter2 ) * cur_scale;
                textModel.letters[c] = textModel.createLetterSprite( letter2, new Vector3( -0.35f + cur_pos, 0.75f,1.52f ), cur_scale );
                c++;
            }
            else {
                // One digit plus the "?" need two slots, with the digit centred at x 0.
                textModel.letters = new SpriteDefinition[2];
                cur_pos = textModel.getLetterShift( levelNumberString ) * cur_scale;
                textModel.letters[c] = textModel.createLetterSprite( levelNumberString, new Vector3( 0 + cur_pos, 0.75f,1.52f ), cur_scale );
                c++;
            }

            cur_scale = 0.02f;
            // The "?" goes on the lower row (y -0.5), beneath the number.
            cur_pos = textModel.getLetterShift( "?"	) * cur_scale;
            textModel.letters[c] = textModel.createLetterSprite( "?"	, new Vector3( 0 + cur_pos, -0.5f,1.52f ), cur_scale );
            c++;
        }
        else {
            
            int stars = sd2.getStarsForLevel( l.name );

            string letter_0 = ">";
            string letter_1 = ">";
            string letter_2 = ">";
            isComplete  = 1;

            // Fewer than three stars leaves the level open but not complete (0); three or more
            // counts as complete. Zero stars switches every mark to the "," icon.
            switch( stars ) {
                case 0:
                    letter_0 = ",";
                    letter_1 = ",";
                    letter_2 = ",";
                    useStarIcons = true;
                    isComplete  = 0;
                break;
                
                case 1:	// one gold
                    letter_1 = "<";
                    letter_2 = "<";
                    isComplete  = 0;
                break;
                
                case 2:	// one gold, one silver
                    letter_2 = "<";
                    isComplete  = 0;
                break;
                default :break;
            }
            
            // Slots needed are starTotal marks plus one per drawn digit, so 5 for a two-digit
            // level with three stars.
            int ltotal = starTotal;

            cur_scale = 0.02f;

            if( levelNumberString.Length > 1 ) {
                ltotal = ltotal +  2;
                textModel.letters = new SpriteDefinition[ltotal];
                letter1 = "" + levelNumberString[0];
                letter2 = "" + levelNumberString[1];

                cur_pos = textModel.getLetterShift( letter1 ) * cur_scale;
                textModel.letters[c] = textModel.createLetterSprite( letter1, new Vector3( 0.35f + cur_pos, 0.75f,1.52f ), cur_scale );
                c++;

                cur_pos = textModel.getLetterShift( letter2 ) * cur_scale;
                textModel.letters[c] = textModel.createLetterSprite( letter2, new Vector3( -0.35f + cur_pos, 0.75f,1.52f ), cur_scale );
                c++;
            }
            else {
                ltotal = ltotal + 1;
                textModel.letters = new SpriteDefinition[ltotal];
                cur_pos = textModel.getLetterShift( levelNumberString ) * cur_scale;
                textModel.letters[c] = textModel.createLetterSprite(	levelNumberString, new Vector3( 0 + cur_pos, 0.75f,1.52f ), cur_scale );
                c++;
            }

            // create the stars
            cur_scale = 0.02f;
        
            cur_pos = textModel.getLetterShift( letter_0 ) * cur_scale;
            // Centres the marks around x 0. With starTotal 3, middle = 0.75 and gap = -1.5/3 =
            // -0.5, so middle starts at 0.5 and the marks land at 0.5, 0 and -0.5, plus the letter
            // shift.
            float middle = starTotal * 0.25f;
            float gap = ( -middle*2 ) / ( starTotal*1.0f );
            middle = middle + gap*0.5f;

            for( int a  = 0;a<starTotal;a++ ) {
                string star = "<";
                // Mark a is ">" when more than a stars were earned, else "<"; 2 stars gives ">",
                // ">", "<".
                if( stars > a ) star = ">";
                if( useStarIcons ) star = ",";
                textModel.letters[c] = textModel.createLetterSprite( star, new Vector3( middle + cur_pos, -0.75f ,1.52f), cur_scale );
                middle = middle + gap;
                c++;
            }
        }
        
        
        // activation display
        setActivationDisplay();
        // Builds the mesh once every letter slot has been filled.
        textModel.populateMesh();	
    }


    /// <summary>
    /// Hides the locked, complete and off skins, then shows either onSkin (when activated) or the
    /// skin matching isComplete. Both the renderers and their GameObjects are toggled.
    /// </summary>
    public virtual void setActivationDisplay()
    {
        lockedSkin.enabled = false;
        completeSkin.enabled = false;
        offSkin.enabled = false;

        switch( isComplete ) {
            case -1:
                defaultSkin = lockedSkin;
                // A locked block becomes kinematic one second later, so physics stops moving it.
                Invoke( "Rigidize", 1 );
            break;
            
            case 0:
                defaultSkin = offSkin;
            break;
            
            case 1:
                defaultSkin = completeSkin;
            break;
            default:break;
        }
        
        if( activated ) {
            onSkin.enabled = true;
            onSkin.gameObject.active = true;
            defaultSkin.enabled = false;
            defaultSkin.gameObject.active = false;
        }
        else {
            onSkin.enabled = false;
            onSkin.gameObject.active = false;
            defaultSkin.gameObject.active = true;
            defaultSkin.enabled = true;
        }
    }

    public virtual void Rigidize()
    {
        rigidbody.isKinematic = true;
    }

    public override void renderDead()
    {
        Destroy(gameObject, 0.1f);
    }


    public virtual void loadMyLevel()
    {
        // Stores the zero-based id, so level 1 becomes 0, before the scene loads.
        LevelManager.GetInstance().currentLevelId = levelNumber-1;
        SceneNavigator.GetInstance().loadScene( levelScene );
    }

    public override void hitByBall( ContactPoint contact )
    {
        // Locked blocks, and hits after a level was already chosen, only play the hit sound.
        if( isComplete >= 0 && !blockManager.levelSelected ) {
            activated = true;
            setActivationDisplay();

            // Setting the shared flag here makes other level blocks ignore ball hits during the
            // one-second wait before loading.
            blockManager.levelSelected = true;
            Invoke( "loadMyLevel", 1 );
        }

        // hit sounds
        base.hitByBall( contact );
    }

    public virtual void setOn()
    {
        activated = true;
        setActivationDisplay();
    }

    public virtual void setOff()
    {
        activated = false;
        setActivationDisplay();
    }


    // these layers stimulate from Kinect hardware, or touch events in Unity
    public virtual void grabThisObject( GameObject rayCastManager )
    {
        print( "hello");
        // The caller receives this block through its performPickUp message.
        rayCastManager.SendMessage( "performPickUp", gameObject );
    }

    public virtual void onBeginTouch(InteractionObject io)
    {
        // Touching an unlocked block loads its level at once, without the delay a ball hit uses; a
        // locked one only lights up.
        if( !activated ) {
            print( "set him on");
            setOn();
            
            if( isComplete >= 0 ) {
                blockManager.levelSelected = true;
                loadMyLevel();
            }
        }			
    }


    public virtual void onMoveTouch(InteractionObject io)
    {
        Debug.Log( "moved touch");
    }

    public virtual void onLostTouch(InteractionObject io)
    {
        print( "lost touch");
        // Losing the touch turns the block off again.
        setOff();
    }

    public virtual void onStationaryTouch(InteractionObject io)
    {

    }

    public virtual void onEndTouch(InteractionObject io)
    {
        // A locked level turns off again when the touch ends; an open one loads unless a level
        // was already chosen.
        if( activated ){
            Debug.Log( "end touch here");
            if( isComplete >= 0 ) {
                if( !blockManager.levelSelected )
                    loadMyLevel();
            }
            else
                setOff();
        }
    }
    
    public virtual void onCancelTouch(InteractionObject io)
    {
        setOff();
    }
    
}
