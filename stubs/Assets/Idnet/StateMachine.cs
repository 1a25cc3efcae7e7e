// Stand-in for the id.net SDK's state machine: one instance of each state, chosen by its type.
using System;
using System.Collections.Generic;

public class ClassFiniteStateMachine<T> where T : State
{
    readonly Dictionary<Type, T> states = new Dictionary<Type, T>();

    public T ActiveState { get; private set; }
    public Type ActiveType => ActiveState?.GetType();

    public void AddState(T state) => states[state.GetType()] = state;

    public void SetState<S>() where S : T
    {
        ActiveState?.RunExit();
        ActiveState = states[typeof(S)];
        ActiveState.RunEnter();
    }

    public void UpdateActiveState() => ActiveState?.RunUpdate();
}

public abstract class State
{
    readonly Action enter, update, exit;

    protected State(Action enter, Action update, Action exit)
    {
        this.enter = enter;
        this.update = update;
        this.exit = exit;
    }

    protected virtual void Enter() => enter?.Invoke();
    protected virtual void Update() => update?.Invoke();
    protected virtual void Exit() => exit?.Invoke();

    internal void RunEnter() => Enter();
    internal void RunUpdate() => Update();
    internal void RunExit() => Exit();
}
