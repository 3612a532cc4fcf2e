/*
 * Labels this object's text with the current planet and level when GameState exists, for example
 * "2 -3" for planet 2 level 3.
 */
using UnityEngine;
using TMPro;

public class LevelNumber : MonoBehaviour {

    void Start () {
        if (GameState.Instance != null) {
            TextMeshProUGUI s = this.gameObject.GetComponent<TextMeshProUGUI>();
            s.SetText("{0} -{1}", GameState.Instance.currentPlanet, GameState.Instance.currentLevel);
        }
    }
}
