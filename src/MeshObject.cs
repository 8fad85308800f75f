using UnityEngine;
/// <summary>
/// A mesh made of sprites, each a quad of the quad manager's atlas.
/// </summary>
[System.Serializable]
public class MeshObject : MonoBehaviour
{
    public QuadManager quadManager;
    public SpriteDefinition[] sprites = new SpriteDefinition[0];

    // the mesh lives on this object
    public virtual void init()
    {
        if( GetComponent( typeof(MeshFilter) ) == null ) gameObject.AddComponent( typeof(MeshFilter) );
        if( GetComponent( typeof(Renderer) ) == null ) gameObject.AddComponent( typeof(Renderer) );
    }

    public virtual UVQuad getQuad( int index )
    {
        if( !quadManager.madeRects ) quadManager.MakeUVRects();
        return quadManager.uvQuads[index];
    }

    /// <summary>
    /// Four vertices and two triangles a sprite, the sprite's quad laid from its lower left corner
    /// at the sprite's position, with that quad's UVs.
    /// </summary>
    public virtual void populateMesh()
    {
        Vector3[] vertices = new Vector3[sprites.Length * 4];
        Vector2[] uv = new Vector2[sprites.Length * 4];
        int[] triangles = new int[sprites.Length * 6];
        for( int i = 0 ; i < sprites.Length ; i++ ) {
            SpriteDefinition sprite = sprites[i];
            UVQuad quad = getQuad( sprite.quad );
            Vector3 width = new Vector3( quad.size.x * sprite.scale, 0, 0 );
            Vector3 height = new Vector3( 0, quad.size.y * sprite.scale, 0 );
            vertices[i*4] = sprite.position;
            vertices[i*4+1] = sprite.position + width;
            vertices[i*4+2] = sprite.position + width + height;
            vertices[i*4+3] = sprite.position + height;
            for( int c = 0 ; c < 4 ; c++ ) uv[i*4+c] = quad.uvs[c];
            int[] corners = { 0, 2, 1, 0, 3, 2 };
            for( int t = 0 ; t < 6 ; t++ ) triangles[i*6+t] = i*4 + corners[t];
        }
        Mesh mesh = ( GetComponent( typeof(MeshFilter) ) as MeshFilter ).mesh;
        mesh.vertices = vertices;
        mesh.uv = uv;
        mesh.triangles = triangles;
    }
}
