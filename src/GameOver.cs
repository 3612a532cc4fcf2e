/*
 * Clicking the object hides it and, when a LevelManager instance exists, loads the next level.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {

    void OnMouseDown() {
        this.gameObject.SetActive(false);
        
        if (LevelManager.Instance == null) {
            return; 
        }

        LevelManager.Instance.LoadNextLevel(); 
    }

}
