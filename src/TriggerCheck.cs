using UnityEngine;

/// <summary>
/// How often the car has passed each level's stunt triggers. GamePlayManager.Update compares these
/// counters with the level's stunt targets.
/// </summary>
public class TriggerCheck : MonoBehaviour {
    public static int level1stunt1, level1stunt6, level1stunt8;
    public static int level2stunt2, level2stunt3, level2stunt5;
    public static int level3stunt4, level3stunt7, level3stunt8;
    public static int level4stunt3, level4stunt5;
    public static int level5stunt1, level5stunt4, level5stunt6, level5stunt8;
    public static int level6stunt2, level6stunt3, level6stunt4, level6stunt5;
    public static int level7stunt7, level7stunt8, level7stunt9;
    public static int level8stunt1, level8stunt3, level8stunt4, level8stunt5;
    public static int level9stunt6, level9stunt7, level9stunt8, level9stunt9;
    public static int level10stunt1, level10stunt2, level10stunt3, level10stunt4, level10stunt5, level10stunt8, level10stunt9;
}
