/// <summary>
/// The goal station: it reports Destination and pairs with the craft's DestDocked state.
/// </summary>
public class ATDestination : ATStation
{
    public override ATStationType stationType {
        get { return ATStationType.Destination; }
    }

    public override ATTransportFSM.State transportState {
        get { return ATTransportFSM.State.DestDocked; }
    }
}
