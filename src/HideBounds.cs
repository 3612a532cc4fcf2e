/*
 * Deactivates its own object as soon as the scene starts.
 */
using UnityEngine;

public class HideBounds : MonoBehaviour {

	void Start () {
        this.gameObject.SetActive(false); 
    }
}
