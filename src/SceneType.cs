/// <summary>
/// Kind of scene on LevelSettings: grade screen, level selector, or level.
/// </summary>
public enum SceneType
{
    NAVIGATION,
    SELECT,
    LEVEL
}
