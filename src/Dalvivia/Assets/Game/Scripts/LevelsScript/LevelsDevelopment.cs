/*
 * Spawns the level content at the world origin when the scene wakes: the free-mode prefab in free
 * mode, otherwise the prefab indexed by the saved current level.
 */
using UnityEngine;

public class LevelsDevelopment : MonoBehaviour
{
    public GameObject[] AllLevelsData;

    [HideInInspector]
    public GameObject CurrentLevelData;

    public GameObject FreeModeData;

    private void Awake()
    {
        GetData();
    }

    private void Update()
    {
    }

    private void GetData()
    {
        // If the level is for Free Mode then
        if (Variables.currentModeType == Variables.ModeType.FREEMODE)
        {
            CurrentLevelData = Instantiate(FreeModeData, Vector3.zero, Quaternion.identity);
        }
        else
        {
            // UserPrefs.currentLevel must be a valid zero-based index into AllLevelsData.
            CurrentLevelData = Instantiate(AllLevelsData[UserPrefs.currentLevel], Vector3.zero, Quaternion.identity);
        }
    }
}
