/*
 * Creates the selected player prefab on Awake and moves it to the spawn point for the current
 * level.
 */
using UnityEngine;

public class PlayerSpawnManager : MonoBehaviour {

    public GameObject[] players;

    private Transform spawnPositions;

    void Awake() {
        spawnPositions = GameObject.FindWithTag(Tags.spawnPositions).transform;

        // UserPrefs.playerID indexes the players array directly.
        GameObject player = Instantiate(players[UserPrefs.playerID]);

        SetPlayerPosition(player);

    }

    void SetPlayerPosition(GameObject player) {

        // Children of the spawn positions object must be ordered by level; level 2 uses the third
        // child.
        player.transform.position        = spawnPositions.GetChild(UserPrefs.currentLevel).position;
        player.transform.rotation        = spawnPositions.GetChild(UserPrefs.currentLevel).rotation;

    }

}
