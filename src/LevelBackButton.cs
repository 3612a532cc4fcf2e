/*
 * Escape toggles pause on the facade's GameMenuController: a hidden pause button is taken as
 * paused, so Escape resumes; otherwise it pauses.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class LevelBackButton : MonoBehaviour {
    public GameObject facade;

    private void Update() {
        if (Input.GetKeyUp(KeyCode.Escape)) {
            GameMenuController facadeController = facade.GetComponent<GameMenuController>();
            if(!facadeController.pauseButton.activeSelf) {
                facadeController.SetPause(false);
            } else {
                facadeController.SetPause(true);
            }
        }
    }
}
