/*
 * Menu button handlers that set GameState's current planet and then load a scene by name.
 * Greenicus sets planet 2, and every other handler resets it to 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuLoader : MonoBehaviour {


    public void LoadMainMenu() {
        GameState.Instance.currentPlanet = 1; 
        SceneManager.LoadScene("MainMenu");
    }

    public void LoadAstroEarth() {
        GameState.Instance.currentPlanet = 1; 
        SceneManager.LoadScene("AstroEarth");
    }

    public void LoadGreenicus() {
        GameState.Instance.currentPlanet = 2; 
        SceneManager.LoadScene("Greenicus");
    }

    public void LoadOptions() {
        GameState.Instance.currentPlanet = 1;
        SceneManager.LoadScene("Options");
    }
}
