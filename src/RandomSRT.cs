/*
 * Randomly varies an object once at start: a uniform scale factor of 0.85 to 1.25, a small
 * position shift and a z rotation.
 */
using UnityEngine;

public class RandomSRT : MonoBehaviour {

    void Start() {
        float randomScale = Random.Range(0.85f, 1.25f); 
        Vector3 tmpScale = this.gameObject.transform.localScale;
        Vector3 tmpPos = this.gameObject.transform.position;


        this.gameObject.transform.localScale = new Vector3(tmpScale.x * randomScale, tmpScale.y * randomScale, tmpScale.z * randomScale);
        // Offsets are centred on zero: x moves by -0.175 to +0.175, y by -0.125 to +0.125, and z
        // is kept.
        this.gameObject.transform.position = new Vector3(tmpPos.x + Random.Range(0f, 0.35f) - 0.175f,
                                                tmpPos.y + Random.Range(0f, 0.25f) - 0.125f, 
                                                tmpPos.z);
        // Replaces any existing local rotation with a z tilt of -25 to +25 degrees.
        this.gameObject.transform.localEulerAngles = new Vector3(0, 0, Random.Range(0f, 50f) - 25f);
    }

    void Update() {
    }
}
