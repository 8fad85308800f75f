using UnityEngine;
/// <summary>
/// Sits on each scene's "_Settings" object and tells the scripts what the scene is.
/// </summary>
[System.Serializable]
public class LevelSettings : MonoBehaviour
{
    public int levelWorld = 1;
    public SceneType sceneType = SceneType.LEVEL;
    public bool forceCheckMovementForComplete = false;
}
