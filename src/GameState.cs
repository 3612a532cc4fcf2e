using UnityEngine;

/// <summary>
/// The planet and level in play, and the saved progress; one instance persists across scenes.
/// </summary>
public class GameState : MonoBehaviour
{
    public static GameState Instance { get; private set; }
    public int currentPlanet = 1;
    public int currentLevel = 1;

    void Awake() {
        if(Instance != null && Instance != this) {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public bool IsLevelComplete(int world, int level) {
        return PlayerPrefs.GetInt("LevelComplete:" + world + ":" + level, 0) == 1;
    }

    public void SetLevelComplete(int world, int level) {
        PlayerPrefs.SetInt("LevelComplete:" + world + ":" + level, 1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Level 1 of each world is always open; any other opens once the level before it is complete.
    /// </summary>
    public bool IsPrevLevelComplete(int world, int level) {
        return level == 1 || IsLevelComplete(world, level - 1);
    }
}
