using UnityEngine;

/// <summary>
/// The level's craft and stations, for the scripts that act on them; one per level scene, on the
/// object that holds its GameMenuController.
/// </summary>
public class ATFacade : MonoBehaviour
{
    public static ATFacade Instance { get; private set; }
    public ATTransport transport;
    public ATStation startLocation;
    public ATStation destination;
    public ATStation outpost;
    public bool isOutpostEnabled;

    void Awake() {
        Instance = this;
    }

    /// <summary>
    /// The level is won once no animal is left at the start, at the outpost or in the craft.
    /// </summary>
    public void CheckGameOver() {
        if(startLocation.passengers.Count > 0 || outpost.passengers.Count > 0 || transport.passengers.Count > 0) {
            return;
        }
        GameState.Instance.SetLevelComplete(GameState.Instance.currentPlanet, GameState.Instance.currentLevel);
        ATsSoundManager.Instance.Cheer();
        GetComponent<GameMenuController>().GameOver();
    }
}
