/*
 * Shows a level-select button as unlocked or locked, once at Start, using GameState progress for
 * its world and level fields.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class LevelLock : MonoBehaviour {
    public GameObject text;
    public GameObject padlock;
    public int world = 1;
    public int level = 1;

    public Button button {
        get { return this.gameObject.GetComponent<Button>();  }
    }

    public Image rock {
        get { return this.gameObject.GetComponent<Image>(); }
    }

    void Start() {
        // A missing GameState counts as locked. Unlocking depends on the previous level being
        // complete, not this one.
        if (GameState.Instance != null && GameState.Instance.IsPrevLevelComplete(world, level)) {
            text.SetActive(true);
            padlock.SetActive(false);
            rock.color = new Color(1, 1, 1, 1);
            button.interactable = true;

            if (GameState.Instance.IsLevelComplete(world, level)) {
                TextMeshProUGUI btnText = text.GetComponent<TextMeshProUGUI>();
                // Completed levels get dark label text, and unlocked but unfinished ones get
                // white.
                btnText.color = (Color32)new Color32(25, 15, 13, 255);
            } else {
                TextMeshProUGUI btnText = text.GetComponent<TextMeshProUGUI>();
                btnText.color = (Color32)new Color32(255, 255, 255, 255);
            }
        } else {
            // Locked buttons hide the label, show a padlock, fade the image to 40% opacity and
            // ignore clicks.
            text.SetActive(false);
            padlock.SetActive(true);
            rock.color = new Color(1, 1, 1, 0.4f);
            button.interactable = false;
        }
    }
}
