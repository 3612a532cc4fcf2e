/*
 * On the first launch, records and saves a PlayerPrefs flag and opens Intro. Later launches go
 * straight to MainMenu, and the frame rate is capped at 60 either way.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartupLoader : MonoBehaviour {

    void Awake () {
        Application.targetFrameRate = 60;

        if (PlayerPrefs.GetInt("didShowIntro", 0) == 1) {
            SceneManager.LoadScene("MainMenu");
        } else {
            PlayerPrefs.SetInt("didShowIntro", 1);
            PlayerPrefs.Save();

            SceneManager.LoadScene("Intro");
        }
    }    
}
