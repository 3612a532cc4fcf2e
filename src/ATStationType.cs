/// <summary>
/// The kinds of place a station reports through its stationType.
/// </summary>
public enum ATStationType
{
    Transport,
    Start,
    Destination,
    Outpost
}
