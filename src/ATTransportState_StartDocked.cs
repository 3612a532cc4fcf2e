/*
 * Handles the transport while it is docked at the facade's start location, the state
 * ATTransportFSM enters in Awake. On entry, a conflict among the combined passengers sends the
 * transport back to origin. A tap on a station other than the transport or the start begins a full
 * or half trip.
 */
using UnityEngine;

public class ATTransportState_StartDocked : FSMState<ATTransportFSM, ATTransportFSM.State>
{
    public override ATTransportFSM.State StateID {
        get { return ATTransportFSM.State.StartDocked; }
    }

    public override ATStation station {
        get { return ATFacade.Instance.startLocation; }
    }

    public override void Enter() {
        Debug.Log("Enter StartDocked");
        Debug.Log("attachedStation:" + ATFacade.Instance.transport.attachedStation);
        // Runs during Awake as well as on later docking, and also checks the transport's
        // passengers.
        if(!station.isPeaceful()) {
            Debug.Log("Not Peaceful need to send back transport");
            entity.ChangeState(ATTransportFSM.State.Transporting);
            entity.transport.TransportToOriginVoid();
        }
    }

    public override void Exit() {
        Debug.Log("Exit StartDocked");
    }

    public override void StationMouseDown(ATStation station) {
        if(station.stationType == ATStationType.Transport)
        {
            return;
        }

        if(station.stationType == ATStationType.Start)
        {
            return;
        }

        if(!isReadyToTransport())
        {
            return;
        }
        Debug.Log("Station MouseDown:" + station);
        entity.ChangeState(ATTransportFSM.State.Transporting);
        // A non-peaceful result gives a half trip that turns back on arrival.
        entity.transport.TransportToStation(station, isPeaceful()? 1f : 0.5f);
    }
}
