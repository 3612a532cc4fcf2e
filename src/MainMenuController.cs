/*
 * Handles the main menu's options and help panels, shown by Animator bools together with an
 * overlay. It loads the stored sound-effects and music settings in Awake, and each toggle flips
 * them. Each setting keeps three things in step: a bool field, a PlayerPrefs key (1 is on, 0 is
 * off, and a missing key counts as on) and a pair of on/off buttons, only one of them active. The
 * stored settings can also be wiped.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuController : MonoBehaviour {
    public GameObject optionsPanel;
    public GameObject effectsOnButton;
    public GameObject effectsOffButton;
    public GameObject musicOnButton;
    public GameObject musicOffButton;

    public  GameObject helpPanel;   
    public GameObject overlayPanel; 
    
    /// <summary>
    /// Mirrors the PlayEffects preference; Awake sets it before any toggle can run.
    /// </summary>
    private bool playEffects = true;
    private bool playMusic = true;

    public Animator optionsAnim {
        get { return optionsPanel.GetComponent<Animator>(); }
    }

    public Animator helpAnim {
        get { return helpPanel.GetComponent<Animator>(); }
    }

    public Animator overlayAnim {
        get { return overlayPanel.GetComponent<Animator>(); }
    }

    public void ShowOptions() {
        ATsSoundManager.Instance.Click();

        if(optionsAnim != null) {
            optionsAnim.SetBool("isVisible", true);
        }

        if(overlayAnim != null) {
            overlayAnim.SetBool("isVisible", true);
        }
    }

    public void HideOptions() {
        ATsSoundManager.Instance.Beep();

        if(optionsAnim != null) {
            optionsAnim.SetBool("isVisible", false);
        }

        if(overlayAnim != null) {
            overlayAnim.SetBool("isVisible", false);
        }
    }

    public void ShowHelp() {
        ATsSoundManager.Instance.Click();

        if(helpAnim != null) {
            helpAnim.SetBool("isVisible", true);
        }

        if(overlayAnim != null) {
            overlayAnim.SetBool("isVisible", true);
        }
    }

    public void HideHelp() {
        ATsSoundManager.Instance.Click();

        if(helpAnim != null) {
            helpAnim.SetBool("isVisible", false);
        }

        if(overlayAnim != null) {
            overlayAnim.SetBool("isVisible", false);
        }
    }

    private void Awake() {
        // A missing key defaults to 1, so a first run starts with effects and music on.
        if(PlayerPrefs.GetInt("PlayEffects", 1) == 1) {
            playEffects = true;
            if(effectsOnButton != null) {
                effectsOnButton.SetActive(true);
            }
            if(effectsOffButton != null) {
                effectsOffButton.SetActive(false);
            }
        } else {
            playEffects = false;
            if(effectsOnButton != null) {
                effectsOnButton.SetActive(false);
            }
            if(effectsOffButton != null) {
                effectsOffButton.SetActive(true);
            }
        }

        if(PlayerPrefs.GetInt("PlayMusic", 1) == 1) {
            playMusic = true;
            if(musicOnButton != null) {
                musicOnButton.SetActive(true);
            }
            if(musicOffButton != null) {
                musicOffButton.SetActive(false);
            }
        } else {
            playMusic = false;
            if(musicOnButton != null) {
                musicOnButton.SetActive(false);
            }
            if(musicOffButton != null) {
                musicOffButton.SetActive(true);
            }
        }

    }

    public void ToggleEffects() {
        ATsSoundManager.Instance.Beep();

        // MuteSFX is called in both directions; the flag, the stored value and the buttons are
        // then flipped together.
        SoundManager.MuteSFX();
        if(playEffects) {
            playEffects = false;
            PlayerPrefs.SetInt("PlayEffects", 0);
            if(effectsOnButton != null) {
                effectsOnButton.SetActive(false);
            }
            if(effectsOffButton != null) {
                effectsOffButton.SetActive(true);
            }
        } else {
            playEffects = true;
            PlayerPrefs.SetInt("PlayEffects", 1);
            if(effectsOnButton != null) {
                effectsOnButton.SetActive(true);
            }
            if(effectsOffButton != null) {
                effectsOffButton.SetActive(false);
            }
        }
        PlayerPrefs.Save();
    }

    public void ToggleMusic() {
        ATsSoundManager.Instance.Beep();

        // As with effects, MuteMusic is called on every toggle, and the flag, the preference and
        // the button pair flip together.
        SoundManager.MuteMusic();
        if(playMusic) {
            playMusic = false;
            PlayerPrefs.SetInt("PlayMusic", 0);
            if(musicOnButton != null) {
                musicOnButton.SetActive(false);
            }
            if(musicOffButton != null) {
                musicOffButton.SetActive(true);
            }
        } else {
            playMusic = true;
            PlayerPrefs.SetInt("PlayMusic", 1);
            if(musicOnButton != null) {
                musicOnButton.SetActive(true);
            }
            if(musicOffButton != null) {
                musicOffButton.SetActive(false);
            }
        }
        PlayerPrefs.Save();
    }

	//Reset All Data Button
    public void ResetPlayerPrefs() {
        // Deletes every stored key, including tutorial flags, counters and sound settings, so the
        // next Awake falls back to the defaults.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
	}

    /// <summary>
    /// Marks levels 1–30 on planets 1 and 2 as complete under keys such as "LevelComplete:2:7". It
    /// does not call Save.
    /// </summary>
    private void UnlockAllLevels() {
        for(int planetLoop=1; planetLoop<=2; planetLoop++) {
            for(int levelLoop=1; levelLoop<=30; levelLoop++) {
                PlayerPrefs.SetInt("LevelComplete:" + planetLoop + ":" + levelLoop, 1);
            }
        }
    }
}
