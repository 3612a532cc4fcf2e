/*
 * Handles the transport while it is docked at the facade's outpost. On entry, an unpeaceful mix of
 * station and transport passengers switches to Transporting and returns to origin after 1.25 s. A
 * tap on any station other than the transport or the outpost starts a trip once ready.
 */
using UnityEngine;

public class ATTransportState_OutpostDocked : FSMState<ATTransportFSM, ATTransportFSM.State>
{
    public override ATTransportFSM.State StateID {
        get { return ATTransportFSM.State.OutpostDocked; }
    }

    public override ATStation station {
        get { return ATFacade.Instance.outpost; }
    }

    public override void Enter() {
        Debug.Log("Enter OutpostDocked");
        Debug.Log("attachedStation:" + ATFacade.Instance.transport.attachedStation);
        // The default combin adds the transport's passengers to the check.
        if (!station.isPeaceful()) {
            Debug.Log("Not Peaceful need to send back transport");
            entity.ChangeState(ATTransportFSM.State.Transporting);
            entity.transport.TransportToOriginVoid();
        }
    }

    public override void Exit() {
        Debug.Log("Exit OutpostDocked");
    }

    public override void StationMouseDown(ATStation station) {
        if(station.stationType == ATStationType.Transport) {
            return;
        }

        if(station.stationType == ATStationType.Outpost) {
            return;
        }

        if(!isReadyToTransport()) {
            return;
        }
        Debug.Log("Station MouseDown:" + station);
        entity.ChangeState(ATTransportFSM.State.Transporting);
        // A percent of 0.5 makes a half trip that turns back to origin on arrival.
        entity.transport.TransportToStation(station, isPeaceful()? 1f : 0.5f);
    }
}
