using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads the level scenes of GameDataConst.PlanetData; one instance persists across scenes.
/// </summary>
public class LevelManager : MonoBehaviour
{
    public static LevelManager Instance { get; private set; }

    void Awake() {
        if(Instance != null && Instance != this) {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void LoadLevel() {
        SceneManager.LoadScene(GameDataConst.PlanetData[GameState.Instance.currentPlanet - 1][GameState.Instance.currentLevel - 1]);
    }

    /// <summary>
    /// After the planet's last level, the main menu.
    /// </summary>
    public void LoadNextLevel() {
        if(GameState.Instance.currentLevel < GameDataConst.PlanetData[GameState.Instance.currentPlanet - 1].Length) {
            GameState.Instance.currentLevel += 1;
            LoadLevel();
        } else {
            SceneManager.LoadScene("MainMenu");
        }
    }
}
