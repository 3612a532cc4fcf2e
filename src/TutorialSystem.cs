/*
 * Runs the first-level tutorial as three hints driven by LeanTween events 1 to 6, where each even
 * event hides what the preceding odd one showed. Show handlers activate a hint only while its
 * PlayerPrefs flag is still 0. Hide handlers set and save that flag, so a hint seen once is not
 * shown again on later plays. The pilot hint object is reused for the first and third hints and is
 * moved onto the pilot each time.
 */
using UnityEngine;

public class TutorialSystem : MonoBehaviour {
    public GameObject pilotHelp;
    public GameObject transportHelp;
    public GameObject waypointHelp;

    void Start () {
        // Listeners are registered only on planet 1 level 1, until the last hint is dismissed; each
        // handler checks its own flag.
        if (GameState.Instance != null && GameState.Instance.currentPlanet == 1 && GameState.Instance.currentLevel == 1 &&
            PlayerPrefs.GetInt("DidShowThirdHelp", 0) == 0) {

            // Event numbers must match the dispatchers; a click handled by HideRule sends event 1.
            LeanTween.addListener(this.gameObject, 1, this.ShowPilotFirstHelp);
            LeanTween.addListener(this.gameObject, 2, this.HidePilotFirstHelp);
            LeanTween.addListener(this.gameObject, 3, this.ShowTransportHelp);
            LeanTween.addListener(this.gameObject, 4, this.HideTransportHelp);
            LeanTween.addListener(this.gameObject, 5, this.ShowPilotSecondHelp);
            LeanTween.addListener(this.gameObject, 6, this.HidePilotSecondHelp);
        }
	}

    /// <summary>
    /// Unlike the other handlers, this one reads GameState.Instance without a null check, so it
    /// needs GameState to exist.
    /// </summary>
    public void ShowPilotFirstHelp(LTEvent e) {
        if (GameState.Instance.currentPlanet == 1 && GameState.Instance.currentLevel == 1 &&
            PlayerPrefs.GetInt("DidShowFirstHelp", 0) == 0) {

            Vector3 tmpPos = pilotHelp.transform.position;

            // Uses the last pilot found among the start location's passengers. With no pilot, the
            // hint stays where it already is.
            foreach (ATAnimal animal in ATFacade.Instance.startLocation.passengers) {
                if (animal.isPilot) {
                    tmpPos = animal.gameObject.transform.position; 
                }
            }

            pilotHelp.transform.position = tmpPos;
            pilotHelp.SetActive(true); 
        }
        
    }

    /// <summary>
    /// Marks the first hint as seen even if it was never shown.
    /// </summary>
    public void HidePilotFirstHelp(LTEvent e) {
        if (GameState.Instance != null && GameState.Instance.currentPlanet == 1 && GameState.Instance.currentLevel == 1) {
            pilotHelp.SetActive(false);
            PlayerPrefs.SetInt("DidShowFirstHelp", 1);
            PlayerPrefs.Save(); 
        }
    }

    public void ShowTransportHelp(LTEvent e) {
        if (GameState.Instance != null && GameState.Instance.currentPlanet == 1 && GameState.Instance.currentLevel == 1 &&
            PlayerPrefs.GetInt("DidShowSecondHelp", 0) == 0) {
            transportHelp.SetActive(true); 
        }
    }


    /// <summary>
    /// Marks the transport hint as seen, so ShowTransportHelp skips it on later runs.
    /// </summary>
    public void HideTransportHelp(LTEvent e) {
        if (GameState.Instance != null && GameState.Instance.currentPlanet == 1 && GameState.Instance.currentLevel == 1) {
            PlayerPrefs.SetInt("DidShowSecondHelp", 1);
            PlayerPrefs.Save();
            
            transportHelp.SetActive(false);
        }
    }

    public void ShowPilotSecondHelp(LTEvent e) {
        if (GameState.Instance != null && GameState.Instance.currentPlanet == 1 && GameState.Instance.currentLevel == 1 &&
            PlayerPrefs.GetInt("DidShowThirdHelp", 0) == 0) {
            Vector3 tmpPos = pilotHelp.transform.position;

            // Same pilot lookup as the first hint, but searching the transport's passengers
            // instead of the start location's.
            foreach (ATAnimal animal in ATFacade.Instance.transport.passengers) {
                if (animal.isPilot) {
                    tmpPos = animal.gameObject.transform.position;
                }
            }

            pilotHelp.transform.position = tmpPos;
            pilotHelp.SetActive(true);
        }
    }

    public void HidePilotSecondHelp(LTEvent e) {
        if (GameState.Instance != null && GameState.Instance.currentPlanet == 1 && GameState.Instance.currentLevel == 1) {
            // This flag also gates Start, so once it is set no tutorial listeners are registered,
            // even if earlier flags are still 0.
            PlayerPrefs.SetInt("DidShowThirdHelp", 1);
            PlayerPrefs.Save();
            pilotHelp.SetActive(false);
        }
    }
}
