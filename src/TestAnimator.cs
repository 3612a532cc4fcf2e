/*
 * Caches the Animator on the same object at start. A mouse click logs the current layer-0 state's
 * name hash and plays the Jump state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TestAnimator : MonoBehaviour
{
    public Animator animator;
    // Use this for initialization
    void Start() {
        animator = gameObject.GetComponent<Animator>();
        Debug.Log("animator:" + animator);
    }

    // Update is called once per frame
    void Update() {

    }

    void OnMouseDown() {
        // OnMouseDown fires only when the object has a Collider.
        Debug.Log(animator.GetCurrentAnimatorStateInfo(0).nameHash);
        animator.Play("Jump");
    }

    private IEnumerator SequenceWalk() {
        while(true) {
            animator.SetTrigger("Jump");
            yield return new WaitForSeconds(2f);
            animator.SetTrigger("Walk_End");
            yield return new WaitForSeconds(2f);
        }
    }
}
