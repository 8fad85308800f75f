using UnityEngine;
/// <summary>
/// Text as a mesh: each letter a sprite of the font's atlas, whose grid holds the characters in
/// code order, so a letter's quad is its character code.
/// </summary>
[System.Serializable]
public class TextModel : MeshObject
{
    public SpriteDefinition[] letters
    {
        get { return sprites; }
        set { sprites = value; }
    }

    public override void init()
    {
        base.init();

        // the font is shared by every text
        GameObject obj = GameObject.Find( "_fontManager" );
        if( obj == null ) {
            obj = new GameObject( "_fontManager" );
            obj.AddComponent( typeof(QuadManager) );
        }
        quadManager = obj.GetComponent( typeof(QuadManager) ) as QuadManager;
    }

    public virtual void setMaterial( Material material )
    {
        renderer.material = material;
    }

    /// <summary>
    /// The shift, in pixels, that centres the letter on the point it is given.
    /// </summary>
    public virtual float getLetterShift( string letter )
    {
        return -getQuad( letter[0] ).size.x * 0.5f;
    }

    public virtual SpriteDefinition createLetterSprite( string letter, Vector3 position, float scale )
    {
        return new SpriteDefinition( letter[0], position, scale );
    }
}
