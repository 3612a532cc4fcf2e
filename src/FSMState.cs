/// <summary>
/// A state of a FiniteStateMachine. The craft's docked states share the boarding and departure
/// rules here; a state without a station is in flight and moves no animal.
/// </summary>
public abstract class FSMState<TEntity, TState>
{
    public TEntity entity;

    public abstract TState StateID { get; }

    public virtual ATStation station {
        get { return null; }
    }

    public virtual void Enter() {
    }

    public virtual void Exit() {
    }

    public virtual void Update() {
    }

    public virtual void StationMouseDown(ATStation station) {
    }

    /// <summary>
    /// An animal at the station boards the craft if a seat is free; one in the craft steps off to
    /// the station. False when nothing moved.
    /// </summary>
    public virtual bool AnimalMouseDown(ATAnimal animal) {
        if(station == null) {
            return false;
        }
        var transport = ATFacade.Instance.transport;
        ATStation from = transport;
        ATStation to = station;
        if(station.passengers.Contains(animal)) {
            from = station;
            to = transport;
        } else if(!transport.passengers.Contains(animal)) {
            return false;
        }
        if(!to.AddPassenger(animal, true)) {
            return false;
        }
        from.RemovePassenger(animal);
        animal.moving = true;
        to.AddPassenger(animal);
        transport.AnimateTransport();
        ATFacade.Instance.CheckGameOver();
        return true;
    }

    /// <summary>
    /// The craft has a pilot and every animal of the craft and of the station has arrived.
    /// </summary>
    public bool isReadyToTransport() {
        var transport = ATFacade.Instance.transport;
        return transport.hasPilot() && transport.isAllAboard() && station.isAllAboard();
    }

    /// <summary>
    /// The animals staying at the station, and the craft's passengers, are each peaceful on their
    /// own.
    /// </summary>
    public bool isPeaceful() {
        return station.isPeaceful(false) && ATFacade.Instance.transport.isPeaceful(false);
    }
}
