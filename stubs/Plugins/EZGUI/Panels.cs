// Stand-in for EZGUI's panels: UIPanelBase, UIPanel, UIPanelManager (its SHOW_MODE), EZTransition and
// EZTransitionList. A panel has the four transitions by name; bringing in or dismissing one runs its transition
// for a fixed 0.25 s (start delegates at once, end and temporary delegates when it ends). Nothing moves on screen:
// a dismissed panel stays where it is, but its controls take no input until it is brought in again.
using UnityEngine;

public class EZTransition
{
	public delegate void OnTransitionStartDelegate(EZTransition transition);
	public delegate void OnTransitionEndDelegate(EZTransition transition);

	public string name;
	OnTransitionStartDelegate startDelegate;
	OnTransitionEndDelegate endDelegate;

	public EZTransition(string name) { this.name = name; }

	public void AddTransitionStartDelegate(OnTransitionStartDelegate del) { startDelegate += del; }
	public void AddTransitionEndDelegate(OnTransitionEndDelegate del) { endDelegate += del; }
	internal void Started() { if (startDelegate != null) startDelegate(this); }
	internal void Ended() { if (endDelegate != null) endDelegate(this); }
}

public class EZTransitionList { }

public class UIPanelManager : MonoBehaviour
{
	public enum SHOW_MODE { BringInForward, BringInBack, DismissForward, DismissBack }
}

public class UIPanelBase : MonoBehaviour
{
	public delegate void TransitionCompleteDelegate(UIPanelBase panel, EZTransition transition);
	const float TransitionTime = 0.25f;

	readonly EZTransition[] transitions =
		{ new EZTransition("Bring In Forward"), new EZTransition("Bring In Back"), new EZTransition("Dismiss Forward"), new EZTransition("Dismiss Back") };
	EZTransition current;
	float endTime;
	TransitionCompleteDelegate tempDelegate;
	internal bool dismissed;

	public bool IsTransitioning { get { return current != null; } }

	public EZTransition GetTransition(string transName) { return System.Array.Find(transitions, t => t.name == transName); }
	public EZTransition GetTransition(UIPanelManager.SHOW_MODE mode) { return transitions[(int)mode]; }

	public virtual void BringIn() { StartTransition(UIPanelManager.SHOW_MODE.BringInForward); }
	public virtual void Dismiss() { StartTransition(UIPanelManager.SHOW_MODE.DismissForward); }
	public void StartTransition(string transName) { Run(GetTransition(transName)); }
	public void StartTransition(UIPanelManager.SHOW_MODE mode) { Run(GetTransition(mode)); }

	/// <summary>Called once, when the running (or next) transition ends.</summary>
	public void AddTempTransitionDelegate(TransitionCompleteDelegate del) { tempDelegate += del; }

	void Run(EZTransition t)
	{
		if (t == null) return;
		if (current != null) End();
		bool bringIn = t.name.StartsWith("Bring In");
		if (bringIn) { dismissed = false; gameObject.SetActive(true); }
		current = t;
		endTime = Time.time + TransitionTime;
		t.Started();
		if (!gameObject.activeInHierarchy) End();
	}

	void Update() { if (current != null && Time.time >= endTime) End(); }

	void End()
	{
		EZTransition t = current;
		current = null;
		if (t.name.StartsWith("Dismiss")) dismissed = true;
		t.Ended();
		TransitionCompleteDelegate temp = tempDelegate;
		tempDelegate = null;
		if (temp != null) temp(this, t);
	}
}

public class UIPanel : UIPanelBase { }
