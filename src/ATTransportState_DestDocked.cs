/*
 * Handles the transport while it is docked at the facade's destination. On entry, an unpeaceful
 * mix of station and transport passengers sends the transport back to origin after the default
 * wait. A tap on another station starts a trip there.
 */
using System.Collections.Generic;
using UnityEngine;

public class ATTransportState_DestDocked : FSMState<ATTransportFSM, ATTransportFSM.State>
{
    public override ATTransportFSM.State StateID {
        get { return ATTransportFSM.State.DestDocked; }
    }

    public override ATStation station {
        get { return ATFacade.Instance.destination; }
    }

    public override void Enter() {
        Debug.Log("Enter DestDocked");
        Debug.Log("attachedStation:" + ATFacade.Instance.transport.attachedStation);
        List<ATThreat> threats=null;
        // combin defaults to true, so the transport's passengers are judged along with the
        // station's; the threat animation plays inside this check.
        if(!station.isPeaceful(out threats)) {
            entity.ChangeState(ATTransportFSM.State.Transporting);
            entity.transport.TransportToOriginVoid();
        }
    }

    public override void Exit() {
        Debug.Log("Exit DestDocked");
    }

    public override void StationMouseDown(ATStation station) {
        // Taps on the transport and on the destination itself are ignored.
        if(station.stationType == ATStationType.Transport)
        {
            return;
        }

        if(station.stationType == ATStationType.Destination)
        {
            return;
        }

        if(!isReadyToTransport())
        {
            return;
        }
        Debug.Log("Station MouseDown:" + station);
        entity.ChangeState(ATTransportFSM.State.Transporting);
        // A full trip when isPeaceful() is true; otherwise the trip stops halfway and the
        // kTurnBack option brings the transport back.
        entity.transport.TransportToStation(station, isPeaceful()? 1f : 0.5f);
    }
}
