/*
 * Wraps a generic FiniteStateMachine with one state object for each State value. Awake builds the
 * machine and enters StartDocked; Update ticks it. Station and animal taps are forwarded to
 * whichever state is current. ChangeState can also run after a delay through a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ATTransportFSM : MonoBehaviour
{
    public enum State
    {
        StartDocked,
        DestDocked,
        OutpostDocked,
        Transporting
    }

    /// <summary>
    /// Built in Awake; Update rebuilds it if it is null, without re-entering StartDocked.
    /// </summary>
    private FiniteStateMachine<ATTransportFSM, State> FSM;

    public ATTransport transport {
        get { return gameObject.GetComponent<ATTransport>(); }
    }

    public bool AnimalMouseDown(ATAnimal animal) {
        return FSM.AnimalMouseDown(animal);
    }

    public void StationMouseDown(ATStation station) {
        FSM.StationMouseDown(station);
    }

    /// <summary>
    /// State objects are created with the component and registered in InitializeFSM.
    /// </summary>
    public ATTransportState_StartDocked stateStartDocked = new ATTransportState_StartDocked();
    public ATTransportState_Transporting stateTransporting = new ATTransportState_Transporting();
    public ATTransportState_DestDocked stateDestDocked = new ATTransportState_DestDocked();
    public ATTransportState_OutpostDocked stateOutpostDocked = new ATTransportState_OutpostDocked();

    private void InitializeFSM() {
        FSM = new FiniteStateMachine<ATTransportFSM, State>(this);
        FSM.RegisterState(stateStartDocked);
        FSM.RegisterState(stateTransporting);
        FSM.RegisterState(stateDestDocked);
        FSM.RegisterState(stateOutpostDocked);
    }

    void Awake() {
        InitializeFSM();
        // StartDocked.Enter runs here during Awake and reads ATFacade.Instance, so the facade must
        // already exist.
        ChangeState(State.StartDocked);
    }

    void Update() {
        if(FSM == null) {
            InitializeFSM();
        }
        FSM.Update();
    }

    public void ChangeState(State newState) {
        FSM.ChangeState(newState);
    }

    public void ChangeState(State newState, float delay) {
        // The change is lost if the component is destroyed or its GameObject is deactivated before
        // the delay ends.
        StartCoroutine(ChangeStateWithDelay(newState, delay));
    }

    private IEnumerator ChangeStateWithDelay(State newState, float delay) {
        yield return new WaitForSeconds(delay);
        ChangeState(newState);
    }
}
