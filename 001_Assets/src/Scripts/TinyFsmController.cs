/*
 * Small state machine: each state is built once by its factory when added, stored under an integer
 * key, and one state is active at a time.
 */
using UnityEngine;
using System.Collections.Generic;

public sealed class TinyFsmController
{
    public delegate TinyFsmState Create();

    private Dictionary<int, TinyFsmState> dict = new Dictionary<int, TinyFsmState>();
    private TinyFsmState currentState;

    public Object Context { get; private set; }
    public TinyFsmController(Object context) { Context = context; }

    public void SetActivity(int key)
    {
        // Switching leaves the current state even when the same key is chosen again, then resets
        // the new state's elapsed time and enters it; an unknown key throws.
        if (currentState != null) { currentState.Leave(); }
        currentState = dict[key];
        if (currentState != null)
        {
            currentState.Control = this;
            currentState.ElapsedSeconds = 0f;
            currentState.Enter();
        }
    }

    public void Update()
    {
        if (currentState != null)
        {
            currentState.ElapsedSeconds += Time.deltaTime;
            currentState.Update(Time.deltaTime);
        }
    }

    public void Add(int key, TinyFsmController.Create func)
    {
        dict.Add(key, func());
    }
}
