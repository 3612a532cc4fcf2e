/*
 * Loads sceneName through Application.LoadLevel when Escape is released; a null or empty name does
 * nothing.
 */
using UnityEngine;

public class BackButtonController : MonoBehaviour
{
    public string sceneName;

    private void Update() {
        if(Input.GetKeyUp(KeyCode.Escape)) {
            if(sceneName != null && sceneName != string.Empty) {
                Application.LoadLevel(sceneName);
            }
        }
    }
}
