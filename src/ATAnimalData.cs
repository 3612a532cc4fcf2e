/// <summary>
/// Who this animal fears and who keeps it safe, as ATStation.isPeaceful reads them.
/// </summary>
[System.Serializable]
public class ATAnimalData
{
    /// <summary>
    /// Types that attack this animal.
    /// </summary>
    public ATAnimalType[] ThreatList = new ATAnimalType[0];
    /// <summary>
    /// Types whose presence keeps this animal safe.
    /// </summary>
    public ATAnimalType[] NeutralizeList = new ATAnimalType[0];
}
