using UnityEngine;

/// <summary>
/// An animal at a station or in the craft. A tap makes it jump and hands it to the craft's state
/// machine, which moves it between the craft and the station the craft is docked at.
/// </summary>
public class ATAnimal : MonoBehaviour
{
    public ATAnimalType animalType;
    public ATAnimalData animalData;
    public bool isPilot;
    public float walkSpeed = 2f;
    /// <summary>
    /// Of several conflicts, the one whose subject has the lowest priority is animated.
    /// </summary>
    public int threatPriority;
    public bool moving;

    public Animator anim {
        get { return gameObject.GetComponent<Animator>(); }
    }

    public Vector3 Position {
        get { return gameObject.transform.position; }
    }

    /// <summary>
    /// Boards the station it is placed in, without walking there.
    /// </summary>
    void Start() {
        GetComponentInParent<ATStation>().AddPassenger(this, false, false);
    }

    public void AnimalArrived(object obj) {
        moving = false;
        anim.SetTrigger("Walk_End");
    }

    private void OnEnable() {
        EasyTouch.On_TouchUp += On_TouchUp;
    }

    private void OnDisable() {
        EasyTouch.On_TouchUp -= On_TouchUp;
    }

    /// <summary>
    /// A tap is a touch on this animal that moved less than 30 pixels, as for stations.
    /// </summary>
    private void On_TouchUp(Gesture gesture) {
        if(gesture.pickedObject != gameObject || (gesture.position - gesture.startPosition).magnitude >= 30f) {
            return;
        }
        anim.Play(ATAnimalAnimations.Jump.ToString());
        ATsSoundManager.Instance.Animal(animalType, ATAnimalAnimations.Jump.ToString());
        var transport = ATFacade.Instance.transport;
        // On planet 1 level 1 the pilot's moves drive the hints: boarding hides the first pilot
        // hint and shows the transport hint, leaving the craft hides the second pilot hint.
        if(transport.FSM.AnimalMouseDown(this) && isPilot && GameState.Instance != null && GameState.Instance.currentPlanet == 1 && GameState.Instance.currentLevel == 1) {
            if(transport.passengers.Contains(this)) {
                LeanTween.dispatchEvent(2);
                LeanTween.dispatchEvent(3);
            } else {
                LeanTween.dispatchEvent(6);
            }
        }
    }
}
