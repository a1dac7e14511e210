using UnityEngine;

/// <summary>
/// One entry a level, read at index LevelID - 1. GamePlayManager turns on its children 1 to 6 as
/// the level's stunts are done.
/// </summary>
public class LevelNoManager : MonoBehaviour {
    public GameObject[] levelNo;
}
