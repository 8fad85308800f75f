using UnityEngine;
/// <summary>
/// Turns the game's sound off and on; every sound checks soundEnabled before it plays.
/// </summary>
[System.Serializable]
public class SoundControlButton : RollOverButton
{
    public static bool soundEnabled = true;

    public override void doAction()
    {
        soundEnabled = !soundEnabled;
    }
}
