/*
 * Button handlers for scene and level navigation, each of which first plays the click sound
 * through ATsSoundManager. Handlers that pick a level write the chosen planet and level into
 * GameState and then ask LevelManager to load. The rest load fixed scenes by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelLoader : MonoBehaviour {

    public void LoadBlueLevel(int level) {
        ATsSoundManager.Instance.Click();

        GameState.Instance.currentPlanet = 1;
        GameState.Instance.currentLevel = level;

        // Planet 1 level 1 goes through the Intro scene instead of loading the level directly,
        // with GameState already set beforehand.
        if (GameState.Instance.currentPlanet == 1 && GameState.Instance.currentLevel == 1) {
            SceneManager.LoadScene("Intro");
        } else {
            LevelManager.Instance.LoadLevel();
        }
    }

    public void LoadGreenLevel(int level) {
        ATsSoundManager.Instance.Click();

        GameState.Instance.currentPlanet = 2;
        GameState.Instance.currentLevel = level;

        LevelManager.Instance.LoadLevel();
    }
    /// <summary>
    /// Loads whatever planet and level GameState currently holds, without changing either.
    /// </summary>
    public void ReloadLevel() {
        ATsSoundManager.Instance.Click(); 

        LevelManager.Instance.LoadLevel();
    }

    public void LoadFirst() {
        ATsSoundManager.Instance.Click();

        GameState.Instance.currentPlanet = 1;
        GameState.Instance.currentLevel = 1;
        LevelManager.Instance.LoadLevel();
    }

    /// <summary>
    /// Leaves the choice of the next level to LevelManager.
    /// </summary>
    public void LoadNext() {
        ATsSoundManager.Instance.Click();

        LevelManager.Instance.LoadNextLevel(); 
    }

    public void GotoMainMenu() {
        ATsSoundManager.Instance.Click();

        SceneManager.LoadScene("MainMenu");
    }

    public void GotoCredits() {
        ATsSoundManager.Instance.Click();

        SceneManager.LoadScene("Credits");
    }

    public void GotoBlueLevels() {
        ATsSoundManager.Instance.Click();

        SceneManager.LoadScene("Levels");
    }

    public void ReturnToLevels() {
        ATsSoundManager.Instance.Click();

        SceneManager.LoadScene("Levels"); 
    }
}
