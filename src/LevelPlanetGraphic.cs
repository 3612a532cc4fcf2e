/*
 * At scene start, shows the blue graphic for planet 1 and the green one for any other planet, then
 * writes the current level number into all four text objects.
 */
using UnityEngine;
using TMPro;

public class LevelPlanetGraphic : MonoBehaviour {
    public GameObject blue;
    public GameObject blueText;
    public GameObject blueTextBG;
    public GameObject green;
    public GameObject greenText;
    public GameObject greenTextBG;

    void Start () {
        if (GameState.Instance != null) {
            // Any planet value other than 1, including 0 or 3, falls to the green branch.
            if (GameState.Instance.currentPlanet == 1) {
                blue.SetActive(true);
                green.SetActive(false);
            } else {
                blue.SetActive(false);
                green.SetActive(true);
            }

            // All four labels are filled whichever graphic is active, so the hidden set already
            // shows the right number.
            TextMeshProUGUI blueS = blueText.GetComponent<TextMeshProUGUI>();
            TextMeshProUGUI blueBgS = blueTextBG.GetComponent<TextMeshProUGUI>();
            TextMeshProUGUI greenS = greenText.GetComponent<TextMeshProUGUI>();
            TextMeshProUGUI greenBgS = greenTextBG.GetComponent<TextMeshProUGUI>();

            // Each label is skipped only when its object has no TextMeshProUGUI component.
            if (blueS != null) {
                blueS.SetText("{0}", GameState.Instance.currentLevel);
            }
            if (blueBgS != null) {
                blueBgS.SetText("{0}", GameState.Instance.currentLevel);
            }
            if (greenS != null) {
                greenS.SetText("{0}", GameState.Instance.currentLevel);
            }
            if (greenBgS != null) {
                greenBgS.SetText("{0}", GameState.Instance.currentLevel);
            }
        }
    }
}
