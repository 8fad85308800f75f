using UnityEngine;
/// <summary>
/// The isolation camera shows only its layer. IsolateGroup puts a group on that layer, and puts the
/// group it isolated before back on the layers they had.
/// </summary>
[System.Serializable]
public class IsolationCamera : MonoBehaviour
{
    public static int isolationLayer = 9;
    private static GameObject[] isolated = new GameObject[0];
    private static int[] previousLayers = new int[0];

    public static void IsolateGroup( GameObject[] group )
    {
        for( int i = 0 ; i < isolated.Length ; i++ ) {
            if( isolated[i] != null ) isolated[i].layer = previousLayers[i];
        }
        isolated = group;
        previousLayers = new int[group.Length];
        for( int i = 0 ; i < group.Length ; i++ ) {
            if( group[i] == null ) continue;
            previousLayers[i] = group[i].layer;
            group[i].layer = isolationLayer;
        }
    }
}
