/*
 * Seats animals (passengers) on a station, either walking them over with a tween or placing them
 * at once, and judges whether a group is peaceful by checking each animal's threat and neutralize
 * type lists. ATTransport reuses the same seat and peace logic, and isPeaceful(bool) can judge the
 * station's passengers together with those of the transport docked at it. A short touch-up on the
 * station is passed to the transport FSM as a station tap. A listener for LeanTween event 0 turns
 * child colliders tagged STATION on or off from the transport's pilot and docking state.
 * InitPlaceholder must run at least once before maxPassengers, AvailablePlaceholder, AddPassenger
 * or RemovePassenger read AvailableSeats.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public abstract class ATStation : MonoBehaviour
{
    public GameObject standingObject;
    public GameObject dockObject;
    /// <summary>
    /// Seats kept in ascending order of their order value; it stays null until the first
    /// InitPlaceholder call.
    /// </summary>
    protected List<ATPlaceholder> AvailableSeats;
    /// <summary>
    /// Created on first read through the passengers getter, so callers of that getter always get a
    /// list.
    /// </summary>
    private List<ATAnimal> _passengers;

    public abstract ATStationType stationType { get; }

    /// <summary>
    /// Passed by ref to GameSwipeController.HandleSwipeGesture while dragging; On_TouchUp treats a
    /// touch as a tap only while it is true, and sets it back to true after every touch-up.
    /// </summary>
    private bool catchSwipe = true;

    /// <summary>
    /// Used only by the wolf rule in isPeaceful: the count of wolves is compared with the combined
    /// count of dogs, cats and mice.
    /// </summary>
    public static ATAnimalType[] WolfTypeArray = {ATAnimalType.Wolf};
    public static ATAnimalType[] CanineTypeArray = {ATAnimalType.Dog, ATAnimalType.Cat, ATAnimalType.Mouse};

    public Vector3 dockPosition {
        get { return dockObject.transform.position; }
    }

    public Vector3 Position {
        get { return gameObject.transform.position; }
    }

    /// <summary>
    /// Capacity equals the number of registered seats.
    /// </summary>
    public virtual int maxPassengers {
        get { return AvailableSeats.Count; }
    }

    /// <summary>
    /// ATTransport docks by switching its FSM to the destination's transportState, so each station
    /// type picks the state entered on arrival; this base returns Transporting.
    /// </summary>
    public virtual ATTransportFSM.State transportState {
        get { return ATTransportFSM.State.Transporting; }
    }

    public List<ATAnimal> passengers {
        get {
            if(_passengers == null) {
                _passengers = new List<ATAnimal>();
            }
            return _passengers;
        }
    }

    private void Start() {
        // ATTransport dispatches event 0 after docking and after passenger changes, so the station
        // colliders are refreshed at those moments.
        LeanTween.addListener(gameObject, 0, CheckPilotOnTransport);
    }

    public void InitPlaceholder(ATPlaceholder placeholder) {
        if(AvailableSeats == null) {
            AvailableSeats = new List<ATPlaceholder>();
        }
        AvailableSeats.Add(placeholder);
        // Re-sorted after every add, so index 0 is always the lowest order. Example: orders added
        // as 3, 1, 2 end up as 1, 2, 3. OrderBy is stable, so equal orders keep their insertion
        // order.
        AvailableSeats = AvailableSeats.OrderBy(seat => seat.order).ToList();
    }

    public void Animate(ATAnimalAnimations animation) {
        foreach(var passenger in passengers) {
            // The Animator state name is the enum member's name.
            passenger.anim.Play(animation.ToString());
        }
    }

    /// <summary>
    /// Returns the first animal of the type in list order. On false, containsAnimal keeps whatever
    /// it held before.
    /// </summary>
    public bool ContainsAnimalType(List<ATAnimal> animals, ATAnimalType animalType, ref ATAnimal containsAnimal) {
        foreach(var animal in animals) {
            if(animal.animalType == animalType) {
                containsAnimal = animal;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Tries the types in array order, so the animal reported is of the earliest listed type
    /// present, not the earliest animal in the list. Example: types {Dog, Cat} with animals [Cat,
    /// Dog] reports the Dog.
    /// </summary>
    public bool ContainsAnimalTypes(List<ATAnimal> animals, ATAnimalType[] animalTypes, ref ATAnimal containsAnimal) {
        foreach(var animalType in animalTypes) {
            if(ContainsAnimalType(animals, animalType, ref containsAnimal)) {
                return true;
            }
        }
        return false;
    }

    public int CountAnimalTypes(List<ATAnimal> animals, ATAnimalType[] animalTypes) {
        var count = 0;
        foreach(var animalType in animalTypes) {
            // Adds one count per listed type; a type listed twice is counted twice. Example:
            // [Wolf, Wolf, Dog] with CanineTypeArray gives 1.
            count += animals.Select(p => p.animalType).Where(p => p == animalType).Count();
        }
        return count;
    }

    /// <summary>
    /// True as soon as any passenger has isPilot set; an empty list gives false.
    /// </summary>
    public bool hasPilot() {
        if(passengers == null) {
            return false;
        }
        foreach(var animal in passengers) {
            if(animal.isPilot) {
                return true;
            }
        }
        Debug.Log("No Pilot");
        return false;
    }

    public void printAnimal(string prefix, List<ATAnimal> animalGroup) {
        // Builds one line with a trailing comma after each entry and logs it.
        var s = prefix + ": ";
        foreach(var animal in animalGroup) {
            s += animal + ",";
        }
        Debug.Log(s);
    }

    public void printAnimalType(string prefix, ATAnimalType[] animalTypes) {
        var s = prefix + ": ";
        foreach(var animalType in animalTypes) {
            s += animalType + ",";
        }
        Debug.Log(s);
    }

    /// <summary>
    ///Check if there are threats in the passengers
    /// </summary>
    /// <param name="animalGroup">passengers</param>
    /// <param name="threats">threats</param>
    /// <returns>peaceful</returns>
    public bool isPeaceful(List<ATAnimal> animalGroup, out List<ATThreat> threats) {
        printAnimal("PASSENGERS", animalGroup);

        threats = new List<ATThreat>();

        // With fewer than two animals nothing can conflict, so the method returns peaceful with an
        // empty threats list.
        if(animalGroup == null || animalGroup.Count < 2) {
            return true;
        }

        // An animal is threatened when any type on its ThreatList is present in the group and no
        // type on its NeutralizeList is.
        foreach(var animal in animalGroup) {
            ATAnimal threatAnimal = null;
            if(ContainsAnimalTypes(animalGroup, animal.animalData.ThreatList, ref threatAnimal)) {
                Debug.Log("Passenger:" + animal + " vs " + threatAnimal);
                ATAnimal neutralizeAnimal = null;
                if(!ContainsAnimalTypes(animalGroup, animal.animalData.NeutralizeList, ref neutralizeAnimal)) {
                    Debug.Log("Conflict Discovered:" + animal + " vs " + threatAnimal);
                    // The wolf rule records a threat only when wolves outnumber dogs, cats and
                    // mice together, and then lists every wolf. Example: 2 wolves, 1 dog and 1
                    // sheep gives 2 > 1, so a threat is recorded. 1 wolf and 1 dog gives 1 > 1,
                    // which is false, so nothing is recorded.
                    if(threatAnimal.animalType == ATAnimalType.Wolf) {
                        if(CountAnimalTypes(animalGroup, WolfTypeArray) > CountAnimalTypes(animalGroup, CanineTypeArray)) {
                            var allWolf = animalGroup.Select(p => p).Where(p => p.animalType == ATAnimalType.Wolf).ToList();
                            threats.Add(new ATThreat(allWolf, animal));
                        }
                    } else {
                        threats.Add(new ATThreat(threatAnimal, animal));
                    }
                }
            }
        }

        if(threats != null && threats.Count > 0) {
            // Only the threat whose subject has the lowest threatPriority is animated; ties go to
            // the subject that comes first in the group. Any recorded threat makes the result
            // false.
            var threat = threats.OrderBy(t => t.subject.threatPriority).First();
            threat.animate();
            return false;
        }

        return true;
    }

    public bool isPeaceful(out List<ATThreat> threats, bool combin = true) {
        // When the transport is docked here and carries animals, both groups are judged together.
        // The copy leaves both passenger lists unchanged.
        if(combin && ATFacade.Instance.transport.attachedStation == this && ATFacade.Instance.transport.passengers.Count > 0) {
            var combinedPassengers = new List<ATAnimal>(passengers);
            combinedPassengers.AddRange(ATFacade.Instance.transport.passengers);
            return isPeaceful(combinedPassengers, out threats);
        }
        return isPeaceful(passengers, out threats);
    }

    public bool isPeaceful(bool combin = true) {
        // Same check, with the threat list discarded.
        List<ATThreat> threats = null;
        return isPeaceful(out threats, combin);
    }

    public bool isAllAboard() {
        // False while any passenger is still walking to its seat; true for an empty station.
        foreach(var passenger in passengers) {
            if (passenger.moving)
            {
                return false;
            }
        }
        return true;
    }

    public bool AvailablePlaceholder(out ATPlaceholder placeholder) {
        if(passengers == null) {
            _passengers = new List<ATAnimal>();
        }
        // On an empty station the first seat is returned without checking its animal field.
        // Otherwise the first seat in order with no animal is returned.
        if(passengers.Count == 0 && AvailableSeats.Count > 0) {
            placeholder = AvailableSeats[0];
            return true;
        }
        foreach(var seat in AvailableSeats) {
            if (seat.animal == null)
            {
                placeholder = seat;
                return true;
            }
        }
        placeholder = null;
        return false;
    }

    /// <summary>
    /// Checks run in order: full, duplicate, then free seat. With CheckingOnly the method only
    /// reports whether the add would succeed and changes nothing. On success the animal is
    /// reparented under standingObject.
    /// </summary>
    public virtual bool AddPassenger(ATAnimal animal, bool CheckingOnly = false, bool animated = true) {
        if(passengers == null) {
            _passengers = new List<ATAnimal>();
        }
        if(passengers.Count == maxPassengers) {
            Debug.Log("Transport is full");
            return false;
        }
        if(passengers.Contains(animal)) {
            Debug.Log("Passenger already on transport");
            return false;
        }
        ATPlaceholder placeholder = null;
        if(AvailablePlaceholder(out placeholder)) {
            if(!CheckingOnly) {
                placeholder.animal = animal;
                animal.gameObject.transform.parent = standingObject.transform;
                passengers.Add(animal);
                if(animated) {
                    animal.anim.Play("Walk");
                    // Duration is distance divided by walkSpeed. Example: 3 units at speed 1.5
                    // gives a 2 s tween; the quad ease makes this an average speed.
                    var totalTime = Vector3.Distance(animal.Position, placeholder.Position) / animal.walkSpeed;
                    // A Y angle of 0 faces the animal right toward a seat on its right; 180 flips
                    // it to face left.
                    if(placeholder.Position.x > animal.gameObject.transform.position.x) {
                        animal.gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                    } else {
                        animal.gameObject.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
                    }
                    // AnimalArrived runs when the tween completes; the instant path below calls it
                    // directly with null.
                    LeanTween.move(animal.gameObject, placeholder.Position, totalTime).setEase(LeanTweenType.easeOutQuad).setOnComplete(animal.AnimalArrived);
                } else {
                    animal.gameObject.transform.position = placeholder.Position;
                    animal.AnimalArrived(null);
                }
            }
            return true;
        }
        Debug.Log("error: Positioning unavailable");
        return false;
    }

    /// <summary>
    /// The animal is found through its seat, so an animal that sits in no seat returns false even
    /// if it is in the passengers list.
    /// </summary>
    public virtual bool RemovePassenger(ATAnimal animal) {
        if(passengers == null || passengers.Count == 0) {
            return false;
        }
        foreach(var seat in AvailableSeats) {
            if(seat.animal == animal) {
                seat.animal = null;
                return passengers.Remove(animal);
            }
        }
        return false;
    }

    public void CheckPilotOnTransport(LTEvent e) {
        // The true argument includes inactive children, and the list also holds this object's own
        // colliders.
        var stations = GetComponentsInChildren<BoxCollider>(true);
        foreach (var station in stations)
        {
            if (station.gameObject.tag == "STATION")
            {
                // Station colliders become tappable only while the transport has a pilot and is
                // docked somewhere else.
                if (ATFacade.Instance.transport.hasPilot() && ATFacade.Instance.transport.attachedStation != this)
                    station.enabled = true;
                else
                    station.enabled = false;
            }
        }
    }

    #region Touch Handlers

    /// <summary>
    /// These are static events, so handlers are removed in both OnDisable and OnDestroy. Removing a
    /// handler that is not attached does nothing, so the second removal is harmless.
    /// </summary>
    private void OnEnable() {
        EasyTouch.On_TouchUp += On_TouchUp;
        EasyTouch.On_DragStart += On_DragStart;
        EasyTouch.On_Drag += On_Drag;
        EasyTouch.On_DragEnd += On_DragEnd;
    }

    private void OnDisable() {
        UnsubscribeEvent();
    }

    private void OnDestroy() {
        UnsubscribeEvent();
    }

    void UnsubscribeEvent() {
        EasyTouch.On_TouchUp -= On_TouchUp;
        EasyTouch.On_DragStart -= On_DragStart;
        EasyTouch.On_Drag -= On_Drag;
        EasyTouch.On_DragEnd -= On_DragEnd;
    }

    private void On_DragStart(Gesture gesture) {
        // Each handler reacts only to gestures that picked this station.
        if(gesture.pickedObject == gameObject) {
            Debug.Log("Station - Drag Start");

        }
    }

    private void On_Drag(Gesture gesture) {
        if(gesture.pickedObject == gameObject) {
            Debug.Log("Station - Swipe");
            GameSwipeController.HandleSwipeGesture(gesture, ref catchSwipe);
        }
    }

    private void On_DragEnd(Gesture gesture) {
        if(gesture.pickedObject == gameObject) {
            Debug.Log("Station - Drag End");
        }
    }

    private void On_TouchUp(Gesture gesture) {
        if(gesture.pickedObject == gameObject) {
            Debug.Log("Station - Touch Up - " + (gesture.position - gesture.startPosition).magnitude);
            if(catchSwipe) {
                // Screen movement under 30 counts as a tap. Example: a start of (100,100) and an
                // end of (110,120) gives about 22.4, which is a tap.
                if((gesture.position - gesture.startPosition).magnitude < 30f) {
                    Debug.Log((gesture.position - gesture.startPosition).magnitude);
                    HandleTap();
                }
            }
        }
        // Reset on every touch-up, including touches on other objects.
        catchSwipe = true;
    }

    private void HandleTap() {
        Debug.Log("Station - Tap");
        // On planet 1, level 1, taps are ignored until the DidShowThirdHelp preference is nonzero.
        // A missing GameState lets taps through.
        if(GameState.Instance != null && GameState.Instance.currentPlanet == 1 && GameState.Instance.currentLevel == 1 && PlayerPrefs.GetInt("DidShowThirdHelp", 0) == 0) {
            return;
        }
        // The current FSM state decides what a station tap does.
        ATFacade.Instance.transport.FSM.StationMouseDown(this);
    }

    #endregion
}
