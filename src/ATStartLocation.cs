/// <summary>
/// Where animals begin: it reports Start and pairs with the craft's StartDocked state.
/// </summary>
public class ATStartLocation : ATStation
{
    public override ATStationType stationType {
        get { return ATStationType.Start; }
    }

    public override ATTransportFSM.State transportState {
        get { return ATTransportFSM.State.StartDocked; }
    }
}
