using UnityEngine;

public class BackButtonController : MonoBehaviour
{
    public string sceneName;

    private void Update() {
        // GetKey is true on every frame the key is held, so the load can be asked for on several
        // frames.
        if(Input.GetKey(KeyCode.Escape)) {
            if(sceneName != null && sceneName != string.Empty) {
                Application.LoadLevel(sceneName);
            }
        }
    }
}
