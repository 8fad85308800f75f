using UnityEngine;
/// <summary>
/// Keeps the meshes of the scene's MeshObjects built: once at start, then after each frame's
/// changes, so a changed sprite shows in the next frame's mesh.
/// </summary>
[System.Serializable]
public class MeshGenerator : MonoBehaviour
{
    public virtual void start()
    {
        buildMeshes();
    }

    // Nothing moves a mesh's sprites during the frame itself; the rebuild waits for lateUpdate.
    public virtual void update()
    {
    }

    public virtual void fixedUpdate()
    {
    }

    public virtual void lateUpdate()
    {
        buildMeshes();
    }

    public virtual void buildMeshes()
    {
        foreach( MeshObject meshObject in FindObjectsOfType( typeof(MeshObject) ) ) {
            if( meshObject.quadManager != null ) meshObject.populateMesh();
        }
    }
}
