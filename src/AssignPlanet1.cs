/*
 * Sets the shared game state's current planet to 1 when this object starts.
 */
using UnityEngine;

public class AssignPlanet1 : MonoBehaviour
{
    void Start()
    {
        GameState.Instance.currentPlanet = 1;
    }
}
