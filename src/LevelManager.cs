using UnityEngine;
using System.Collections;
/// <summary>
/// The grades and their levels, and which one is being played. It survives scene loads.
/// </summary>
[System.Serializable]
public class LevelManager : MonoBehaviour
{
    private static LevelManager Instance;
    public HashArray sets = new HashArray();
    public int currentSetId = 0;
    public int currentLevelId = 0;

    public static LevelManager GetInstance() {
        if ( Instance == null ) {
            GameObject lManagerObj = new GameObject("Level Manager");
            Instance = lManagerObj.AddComponent( typeof(LevelManager) ) as LevelManager;
            DontDestroyOnLoad( lManagerObj );
        }
        return Instance;
    }

    /// <summary>
    /// The four grades are the ones the score data's table of old level names lists: worlds 1 to
    /// 3 from its flat entries, world 4 from the current platform's table.
    /// </summary>
    public virtual void Awake()
    {
        Hashtable links = ScoreData2.GetInstance().oldLevelLinks;
        int[] starsToUnlock = { 0, 50, 105, 160 };
        for( int world = 1 ; world <= 4 ; world++ ) {
            Hashtable table = links;
            if( world == 4 )
                table = (Hashtable)links[ ( AchievementHandler.gamePlayType == GamePlayType.APP ) ? "MAC" : "IOS" ];
            LevelSet set = new LevelSet();
            set.starsToUnlock = starsToUnlock[world-1];
            for( int n = 1 ; table.ContainsKey( "World" + world + "_level" + n ) ; n++ )
                set.levels.Add( new Level( (string)table["World" + world + "_level" + n] ) );
            sets.Add( set );
        }
    }

    public virtual LevelSet GetCurrentLevelSet()
    {
        return (LevelSet)sets[currentSetId];
    }

    /// <summary>
    /// The level at that index of the current set, or null outside it.
    /// </summary>
    public virtual Level GetLevel( int index )
    {
        LevelSet set = GetCurrentLevelSet();
        return ( index >= 0 && index < set.levels.length ) ? (Level)set.levels[index] : null;
    }

    public virtual Level GetPreviousLevel( int index )
    {
        return GetLevel( index-1 );
    }

    public virtual Level GetCurrentLevel()
    {
        return GetLevel( currentLevelId );
    }

    public virtual Level GetNextLevel()
    {
        return GetLevel( currentLevelId+1 );
    }

    public virtual bool IsEndOfSet()
    {
        return currentLevelId >= GetCurrentLevelSet().levels.length-1;
    }
}
