using UnityEngine;

public class ButtonHandler:MonoBehaviour
{
    public void MainMenu()
    {
        #if UNITY_5_3_OR_NEWER
        UnityEngine.SceneManagement.SceneManager.LoadScene("GDCMenu");
        #else
        Application.LoadLevel("GDCMenu");
        #endif
    }
}
