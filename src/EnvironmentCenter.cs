/// <summary>
/// The menu scenery's state: whether it may turn.
/// </summary>
[System.Serializable]
public class EnvironmentCenter
{
    private static EnvironmentCenter defaultCenter = new EnvironmentCenter();
    public bool menuRotateAllowed = true;

    public static EnvironmentCenter DefaultCenter()
    {
        return defaultCenter;
    }

    public virtual void allowMenuRotate()
    {
        menuRotateAllowed = true;
    }
}
