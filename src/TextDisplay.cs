using UnityEngine;
/// <summary>
/// Draws a string as a row of letters of a TextModel on its object, and keeps the text it drew.
/// </summary>
[System.Serializable]
public class TextDisplay : MonoBehaviour
{
    public float letterScale = 0.02f;
    public string text = string.Empty;
    private TextModel textModel;

    public virtual void DrawText( string str )
    {
        text = str;
        if( textModel == null ) {
            textModel = gameObject.AddComponent( typeof(TextModel) ) as TextModel;
            textModel.init();
        }
        textModel.letters = new SpriteDefinition[str.Length];
        float x = 0;
        for( int i = 0 ; i < str.Length ; i++ ) {
            // each letter starts where the last one ends
            textModel.letters[i] = textModel.createLetterSprite( "" + str[i], new Vector3( x, 0, 0 ), letterScale );
            x += textModel.getQuad( str[i] ).size.x * letterScale;
        }
        textModel.populateMesh();
    }
}
