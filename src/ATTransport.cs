/*
 * Makes a station that travels between stations. TransportToStation records origin and
 * destination, clears the docking and moves to the target dock, either with a tween or at once. A
 * trip with percent below 1 stops part way and then returns to origin. A full trip docks, switches
 * the FSM to the destination's transportState, shakes the camera and dispatches LeanTween event 0.
 * Passenger changes also dispatch event 0, and removals update the pilot animator flag and the
 * rockets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Thinksquirrel.Utilities;

public class ATTransport : ATStation
{
    public override ATStationType stationType {
        get { return ATStationType.Transport; }
    }

    public ATTransportFSM FSM {
        // Looked up again on every access.
        get { return gameObject.GetComponent<ATTransportFSM>(); }
    }

    private void Start() {
        // Starts docked at the facade's start location.
        _attachedStation = ATFacade.Instance.startLocation;
    }

    private ATStation _attachedStation;

    public ATStation attachedStation {
        get { return _attachedStation; }
    }

    /// <summary>
    /// Holds the station docked at before the current trip; TransportToOrigin heads back there.
    /// </summary>
    private ATStation _origin;
    private ATStation _destination;

    public ATStation origin {
        get { return _origin; }
    }

    public ATStation destination {
        get { return _destination; }
    }

    private Animator _animator;

    public Animator animator {
        get {
            if(_animator == null) {
                _animator = GetComponentInChildren<Animator>();
            }
            return _animator;
        }
    }

    private GameObject _rockets;

    public GameObject rockets {
        get {
            if(_rockets == null) {
                _rockets = transform.Find("sprite/Rockets").gameObject;
            }
            return _rockets;
        }
    }

    /// <summary>
    /// Passed as the tween's completion parameter on partial trips. kTurnBack set to true makes
    /// DestinationReached return to origin instead of docking. The same dictionary instance is
    /// reused for every partial trip.
    /// </summary>
    private readonly Dictionary<string, bool> tweenDict = new Dictionary<string, bool> {{"kTurnBack", true}};

    public IEnumerator TransportToOrigin(float waitTime = 1.25f) {
        // origin is read only after the wait.
        yield return new WaitForSeconds(waitTime);
        TransportToStation(origin);
    }

    /// <summary>
    /// Starts the co-routine that transports back to origin.
    /// </summary>
    /// <param name="waitTime">Wait time before transporting back to origin</param>
    public void TransportToOriginVoid(float waitTime = 1.25f) {
        StartCoroutine(TransportToOrigin(waitTime));
    }

    public void TransportToStation(ATStation station, float percent = 1f, bool animated = true) {
        // Requests for null or for the current dock are ignored. While travelling, attachedStation
        // is null, so a new request is accepted.
        if(station == null || station == attachedStation) {
            return;
        }
        _destination = station;
        _origin = _attachedStation;

        var distance = station.dockPosition - Position;

        // Partial trips stop along the straight line to the dock. Example: from (0,0,0) to a dock
        // at (10,0,0) with percent 0.5 stops at (5,0,0).
        var destination = percent < 1f ? Position + distance.normalized * distance.magnitude * percent : station.dockPosition;
        var opts = percent < 1f ? tweenDict : null;
        // Cleared before the trip starts, so while the craft is moving it counts as docked
        // nowhere, and an instant arrival can dock it.
        _attachedStation = null;
        if(animated) {
            // Every trip takes 1 second whatever the distance.
            LeanTween.move(gameObject, destination, 1f).setEase(LeanTweenType.easeOutQuad).setOnComplete(DestinationReachedWithShake).setOnCompleteParam(opts);
            ATsSoundManager.Instance.Move();
        } else {
            // The instant path skips the camera shake and the move sound.
            gameObject.transform.position = destination;
            DestinationReached(opts,false);
        }
    }

    /// <summary>
    /// Destination Reached and Screen shakes.
    /// </summary>
    /// <param name="obj">Parameters in dictionary</param>
    public void DestinationReachedWithShake(object obj) {
        DestinationReached(obj,true);
    }

    public void DestinationReached(object obj, bool shake = true) {
        // opts is null for full trips.
        var opts = (Dictionary<string, bool>) obj;
        if(opts != null) {
            bool turnBack = opts["kTurnBack"];
            if(turnBack) {
                // A turn-back leaves _attachedStation null, so the return trip records a null
                // origin and the old origin as its destination.
                StartCoroutine(TransportToOrigin(0.5f));
                return;
            }
        }
        _attachedStation = _destination;
        // Entering the new state can itself judge peace and send the transport back.
        FSM.ChangeState(destination.transportState);
        if(shake)
        {
            // The dock sound plays only when the main camera has a CameraShake component.
            var shaker = Camera.main.gameObject.GetComponent<CameraShake>();
            if (shaker != null)
            {
                shaker.Shake();
                ATsSoundManager.Instance.Dock();
            }

        }

        if (GameState.Instance != null && GameState.Instance.currentPlanet == 1 && GameState.Instance.currentLevel == 1){
            // Event 5 is sent only on planet 1, level 1.
            LeanTween.dispatchEvent(5);
        }

        // Stations listen for event 0 to refresh their tappable colliders.
        LeanTween.dispatchEvent(0);
    }

    public override bool AddPassenger(ATAnimal animal, bool CheckingOnly = false, bool animated = true) {
        var result = base.AddPassenger(animal, CheckingOnly, animated);
        // Event 0 is dispatched only for real animated adds, whatever the result; checks and
        // instant adds send nothing.
        if(!CheckingOnly && animated) {
            LeanTween.dispatchEvent(0);
        }
        return result;
    }

    public override bool RemovePassenger(ATAnimal animal) {
        var result = base.RemovePassenger(animal);
        // Dispatched even when nothing was removed; the pilot visuals update only on success.
        LeanTween.dispatchEvent(0);
        if(result) {
            AnimateTransport();
        }
        return result;
    }

    public void AnimateTransport() {
        var hasPilot = this.hasPilot();
        // The animator's previous flag is compared with the new one, so the transport sound plays
        // only when pilot presence changes.
        var hadPilot = animator.GetBool("hasPilot");
        animator.SetBool("hasPilot", hasPilot);
        rockets.SetActive(hasPilot);
        
        if(hasPilot != hadPilot) {
                ATsSoundManager.Instance.Transport(hasPilot);            
        }
    }
}
