using UnityEngine;
/// <summary>
/// The scene names of one grade's levels, on a child of "_LevelNames" named after the grade.
/// </summary>
[System.Serializable]
public class LevelNames : MonoBehaviour
{
    public string[] levelNames = new string[0];
}
