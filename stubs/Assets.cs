// Stand-ins for three engine assets: Thinksquirrel's CameraShake, PaperPlaneTools' Alert dialog
// and the SoundManager sound engine. They print what a player would see or hear.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Thinksquirrel.Utilities
{
    public class CameraShake : MonoBehaviour
    {
        public void Shake() {
            Debug.Log("Camera shakes");
        }
    }
}

namespace PaperPlaneTools
{
    public class Alert
    {
        /// <summary>
        /// The dialog on screen, until one of its buttons is pressed.
        /// </summary>
        public static Alert shown;
        private readonly string title;
        private readonly string message;
        private readonly List<(string label, Action action)> buttons = new List<(string, Action)>();

        public Alert(string title, string message) {
            this.title = title;
            this.message = message;
        }

        public Alert SetPositiveButton(string label, Action action) {
            buttons.Add((label, action));
            return this;
        }

        public Alert SetNegativeButton(string label, Action action) {
            buttons.Add((label, action));
            return this;
        }

        public void Show() {
            shown = this;
            Debug.Log("Alert: " + title + " " + message + " [" + string.Join("] [", buttons.Select(b => b.label)) + "]");
        }

        /// <summary>
        /// Presses a button of the dialog on screen, which closes it; false when there is none.
        /// </summary>
        public static bool Press(string label) {
            var button = shown == null ? default : shown.buttons.FirstOrDefault(b => b.label == label);
            if(button.label == null) {
                return false;
            }
            shown = null;
            button.action?.Invoke();
            return true;
        }
    }
}

/// <summary>
/// Each mute is kept with the PlayerPrefs, so it lasts as long as the game's own sound settings.
/// </summary>
public static class SoundManager
{
    private const string sfxMutedKey = "SoundManager.SFXMuted";
    private const string musicMutedKey = "SoundManager.MusicMuted";

    private static bool sfxMuted {
        get { return PlayerPrefs.GetInt(sfxMutedKey, 0) == 1; }
    }

    private static bool musicMuted {
        get { return PlayerPrefs.GetInt(musicMutedKey, 0) == 1; }
    }

    public static void PlaySFX(string name) {
        if(!sfxMuted) {
            Debug.Log("Sound: " + name);
        }
    }

    public static void MuteSFX() {
        PlayerPrefs.SetInt(sfxMutedKey, sfxMuted ? 0 : 1);
        Debug.Log("Sound effects " + (sfxMuted ? "muted" : "on"));
    }

    public static void MuteMusic() {
        PlayerPrefs.SetInt(musicMutedKey, musicMuted ? 0 : 1);
        Debug.Log("Music " + (musicMuted ? "muted" : "on"));
    }
}
