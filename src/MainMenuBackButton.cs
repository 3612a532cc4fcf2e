/*
 * On Escape, shows a PaperPlaneTools alert: Quit calls Application.Quit, and Keep Playing has an
 * empty handler.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class MainMenuBackButton : MonoBehaviour {

	private void Update() {
        if (Input.GetKeyUp(KeyCode.Escape)) {
			new PaperPlaneTools.Alert("Quit AstroTails?",
									   "Do you want to quit and exit the game?")
				.SetPositiveButton("Quit", delegate()
				{
					Application.Quit();
				}).
					SetNegativeButton("Keep Playing", delegate()
					{
					
					}).Show();
			
        }
    }
}
