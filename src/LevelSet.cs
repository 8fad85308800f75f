/// <summary>
/// One grade: its levels in order and the stars needed to open it.
/// </summary>
[System.Serializable]
public class LevelSet
{
    public HashArray levels = new HashArray();
    public int starsToUnlock = 0;
    public bool isPlayable = true;
}
