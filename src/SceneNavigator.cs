using UnityEngine;
/// <summary>
/// Loads scenes, at once or after a delay. It survives scene loads, so a delayed load happens.
/// </summary>
[System.Serializable]
public class SceneNavigator : MonoBehaviour
{
    private static SceneNavigator Instance;
    private string pendingScene;

    public static SceneNavigator GetInstance() {
        if ( Instance == null ) {
            GameObject navigatorObj = new GameObject("Scene Navigator");
            Instance = navigatorObj.AddComponent( typeof(SceneNavigator) ) as SceneNavigator;
            DontDestroyOnLoad( navigatorObj );
        }
        return Instance;
    }

    public virtual void loadScene( string sceneName )
    {
        Application.LoadLevel( sceneName );
    }

    public virtual void loadScene( string sceneName, float delay )
    {
        pendingScene = sceneName;
        Invoke( "loadPendingScene", delay );
    }

    public virtual void loadPendingScene()
    {
        loadScene( pendingScene );
    }
}
