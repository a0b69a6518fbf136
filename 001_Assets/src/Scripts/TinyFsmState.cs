/*
 * Base class for states; Control is set when the controller activates the state, so Context and
 * SetActivity rely on that having happened.
 */
using UnityEngine;

public abstract class TinyFsmState
{
    public TinyFsmController Control { get; set; }
    public Object Context { get { return Control.Context; } }
    public float ElapsedSeconds { get; set; }
    protected void SetActivity(int key) { Control.SetActivity(key); }

    public virtual void Enter() { }
    public virtual void Update(float deltaTime) { }
    public virtual void Leave() { }
}
