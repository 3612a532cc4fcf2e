using UnityEngine;

/// <summary>
/// A seat of a station or of the craft; seats are filled by order, lowest first.
/// </summary>
public class ATPlaceholder : MonoBehaviour
{
    public int order;
    public ATAnimal animal;

    public Vector3 Position {
        get { return gameObject.transform.position; }
    }

    /// <summary>
    /// Registers in Awake, so every seat exists before any animal boards in Start.
    /// </summary>
    void Awake() {
        GetComponentInParent<ATStation>().InitPlaceholder(this);
    }
}
