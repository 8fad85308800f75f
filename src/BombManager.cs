/*
 * Lazily creates a single BombManager on its own GameObject the first time GetInstance is called,
 * and keeps that object alive across scene loads.
 */
using UnityEngine;
[System.Serializable]
public class BombManager : MonoBehaviour
{
    private static BombManager Instance;
    public static BombManager GetInstance() {
        if ( Instance == null ) {
            // create the BombManager
            GameObject bombManagerObject = new GameObject("Bomb Manager");
            Instance = bombManagerObject.AddComponent( typeof(BombManager) ) as BombManager;
            DontDestroyOnLoad( bombManagerObject );
        }
        return Instance;
    }
}
