/*
 * Starts the object's Animator, if it has one, at a random speed from 0.25 to 1.
 */
using UnityEngine;
 
public class CelestialBody : MonoBehaviour {

    public Animator anim {
        get { return this.gameObject.GetComponent<Animator>();  }
    }

    void Start() {
        if (anim != null) {
            anim.speed = Random.Range(0.25f, 1f);
        }
    }

    void Update() {

    }
}
