using UnityEngine;
/// <summary>
/// Opens the game's windows from their Resources prefabs and knows which one is open.
/// </summary>
[System.Serializable]
public class WindowSystem : MonoBehaviour
{
    private static WindowSystem Instance;
    public GameObject openWindow;

    public static WindowSystem GetInstance() {
        if ( Instance == null ) {
            GameObject windowObj = new GameObject("Window System");
            Instance = windowObj.AddComponent( typeof(WindowSystem) ) as WindowSystem;
            DontDestroyOnLoad( windowObj );
        }
        return Instance;
    }

    public virtual void launchWindow( string windowName )
    {
        openWindow = Instantiate( Resources.Load( windowName ) ) as GameObject;
        openWindow.name = windowName;
    }

    /// <summary>
    /// The window's first TextDisplay shows the text, its second the button's label.
    /// </summary>
    public virtual void launchWindow( string windowName, string text, string buttonText )
    {
        launchWindow( windowName );
        Component[] displays = openWindow.GetComponentsInChildren( typeof(TextDisplay), true );
        if( displays.Length > 0 ) (displays[0] as TextDisplay).DrawText( text );
        if( displays.Length > 1 ) (displays[1] as TextDisplay).DrawText( buttonText );
    }
}
