[System.Serializable]
public class Level
{
    // the scene name of the level, and the stem of its saved keys
    public string name;

    public Level( string name )
    {
        this.name = name;
    }
}
