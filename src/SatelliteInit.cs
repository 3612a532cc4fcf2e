/*
 * Gives the object a random Animator speed from 0.75 to 1.25 and a random world y from -4 to 4,
 * keeping x and z.
 */
using UnityEngine;

public class SatelliteInit : MonoBehaviour {

    public Animator anim {
        get { return this.gameObject.GetComponent<Animator>();  }
    }

	void Start () {
        InitY(); 
	}

    /// <summary>
    /// Public, so other code can call it again to pick new values.
    /// </summary>
    public void InitY() {
        if (anim != null) {
            anim.speed = Random.Range(0.75f, 1.25f);
        }

        Vector3 tmpPos = this.gameObject.transform.position;
        this.gameObject.transform.position = new Vector3(tmpPos.x, Random.Range(-4f, 4f), tmpPos.z);
    }
}
