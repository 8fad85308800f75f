using UnityEngine;
/// <summary>
/// One rectangle of a texture atlas: its UV corners and its size in pixels.
/// </summary>
[System.Serializable]
public class UVQuad
{
    // lower left, lower right, upper right, upper left
    public Vector2[] uvs = new Vector2[4];
    public Vector2 size;

    public virtual void updateQuadFromRect( Rect rect, int textureSize )
    {
        float s = textureSize;
        uvs[0] = new Vector2( rect.x / s, rect.y / s );
        uvs[1] = new Vector2( ( rect.x + rect.width ) / s, rect.y / s );
        uvs[2] = new Vector2( ( rect.x + rect.width ) / s, ( rect.y + rect.height ) / s );
        uvs[3] = new Vector2( rect.x / s, ( rect.y + rect.height ) / s );
        size = new Vector2( rect.width, rect.height );
    }
}
