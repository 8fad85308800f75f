/*
 * A mesh object that uses a FaceManager as its quad manager. It finds the manager on the
 * "_faceManager" object or creates that object, so every FaceModel shares the same layout.
 */
using UnityEngine;
[System.Serializable]
public class FaceModel : MeshObject
{

    public override void init()
    {
        base.init();

        // SETUP THE CHARACTER
        GameObject obj = GameObject.Find( "_faceManager" );
        if( obj == null ) {
            obj = new GameObject( "_faceManager" );
            obj.AddComponent( typeof(FaceManager)  );
        }
        // assign the quad manager
        quadManager = obj.GetComponent( typeof(FaceManager) ) as FaceManager;
    }

    public override void populateMesh()
    {
        base.populateMesh();
    }

}
