using System.Collections.Generic;

/// <summary>
/// Keeps an entity's registered states by id and hands events to the current one.
/// </summary>
public class FiniteStateMachine<TEntity, TState>
{
    private readonly TEntity entity;
    private readonly Dictionary<TState, FSMState<TEntity, TState>> states = new Dictionary<TState, FSMState<TEntity, TState>>();
    private FSMState<TEntity, TState> currentState;

    public FiniteStateMachine(TEntity entity) {
        this.entity = entity;
    }

    public void RegisterState(FSMState<TEntity, TState> state) {
        state.entity = entity;
        states[state.StateID] = state;
    }

    /// <summary>
    /// The new state is set before it is entered, so its Enter may change state again.
    /// </summary>
    public void ChangeState(TState newState) {
        if(currentState != null) {
            currentState.Exit();
        }
        currentState = states[newState];
        currentState.Enter();
    }

    public void Update() {
        currentState.Update();
    }

    public bool AnimalMouseDown(ATAnimal animal) {
        return currentState.AnimalMouseDown(animal);
    }

    public void StationMouseDown(ATStation station) {
        currentState.StationMouseDown(station);
    }
}
