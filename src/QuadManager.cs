using UnityEngine;
/// <summary>
/// The quads of a texture atlas. The base lays a uniform grid over the atlas, as the font's is:
/// gridSize by gridSize cells, quad i in column i % gridSize and row i / gridSize.
/// </summary>
[System.Serializable]
public class QuadManager : MonoBehaviour
{
    public int textureSize = 1024;
    public int gridSize = 16;
    public UVQuad[] uvQuads = new UVQuad[0];
    public bool madeRects = false;

    public virtual void Awake()
    {
        textureSize = 512;
    }

    public virtual void Start()
    {
        if( !madeRects ) MakeUVRects();
    }

    public virtual void MakeUVRects()
    {
        float cell = textureSize / (float)gridSize;
        uvQuads = new UVQuad[gridSize * gridSize];
        for( int i = 0 ; i < uvQuads.Length ; i++ ) {
            uvQuads[i] = new UVQuad();
            uvQuads[i].updateQuadFromRect( new Rect( ( i % gridSize ) * cell, ( i / gridSize ) * cell, cell, cell ), textureSize );
        }
        madeRects = true;
    }
}
