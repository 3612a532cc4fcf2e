/*
 * Marks the transport as moving; it only logs on entry and exit and overrides no input handlers.
 */
using UnityEngine;

public class ATTransportState_Transporting : FSMState<ATTransportFSM, ATTransportFSM.State>
{
    public override ATTransportFSM.State StateID {
        get { return ATTransportFSM.State.Transporting; }
    }

    public override void Enter() {
        Debug.Log("Enter Transporting");
    }

    public override void Exit() {
        Debug.Log("Exit Transporting");
    }
}
