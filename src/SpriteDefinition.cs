using UnityEngine;
/// <summary>
/// One quad of a mesh: which atlas quad it shows, where, and at what scale of its pixel size.
/// </summary>
[System.Serializable]
public class SpriteDefinition
{
    public int quad;
    public Vector3 position;
    public float scale;

    public SpriteDefinition( int quad, Vector3 position, float scale )
    {
        this.quad = quad;
        this.position = position;
        this.scale = scale;
    }
}
