/// <summary>
/// The side station: it reports Outpost and pairs with the craft's OutpostDocked state.
/// </summary>
public class ATOutpost : ATStation
{
    public override ATStationType stationType {
        get { return ATStationType.Outpost; }
    }

    public override ATTransportFSM.State transportState {
        get { return ATTransportFSM.State.OutpostDocked; }
    }
}
