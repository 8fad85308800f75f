using UnityEngine;
using Xunit;

// The tests share the engine's static state (the scene, PlayerPrefs, singletons): one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on an empty engine, with nothing saved and the example's scenes registered.
public abstract class GameTest
{
    protected GameTest()
    {
        Host.Reset();
        PlayerPrefs.DeleteAll();
        SoundControlButton.soundEnabled = true;
        AchievementHandler.gamePlayType = GamePlayType.IOS;
        Scenes.Register();
    }

    protected static GameObject Go(string name) { return GameObject.Find(name); }

    protected static T Find<T>(string name) where T : Component
    {
        return (T)GameObject.Find(name).GetComponent(typeof(T));
    }

    // Loads the level at that index of the grade and runs its first frame.
    protected static void PlayLevel(int set, int level)
    {
        LevelManager.GetInstance().currentSetId = set;
        LevelManager.GetInstance().currentLevelId = level;
        Application.LoadLevel(LevelManager.GetInstance().GetCurrentLevel().name);
        Host.RunFrame();
    }
}
