/// <summary>
/// Which table world 4's levels come from: APP reads "MAC", others "IOS".
/// </summary>
public enum GamePlayType
{
    IOS,
    IOS_LITE,
    APP
}
