/*
 * Clicking hides the object and, on planet 1 level 1, dispatches LeanTween event 1, which
 * TutorialSystem uses to show the first pilot hint.
 */
using UnityEngine;

public class HideRule : MonoBehaviour {

	void OnMouseDown () {
        this.gameObject.SetActive(false);

        if (GameState.Instance.currentPlanet == 1 && GameState.Instance.currentLevel == 1) {
            LeanTween.dispatchEvent(1);
        }
    }
}
