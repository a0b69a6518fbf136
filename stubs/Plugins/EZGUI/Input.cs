// Stand-in for EZGUI's input side: POINTER_INFO, the IUIObject/IEZDragDrop/IKeyFocusable interfaces,
// EZDragDropParams and UIManager. No rays are cast: UIManager keeps its settings and its input lock, and decides
// whether a control would take the pointer event handed to its OnInput.
using UnityEngine;

public struct POINTER_INFO
{
	public enum INPUT_EVENT { NO_CHANGE, PRESS, RELEASE, TAP, RELEASE_OFF, DRAG }

	public INPUT_EVENT evt;
	public IUIObject targetObj;
	public RaycastHit hitInfo;
	public Vector3 origPos;
}

public interface IUIObject
{
	GameObject gameObject { get; }
	Transform transform { get; }
}

public interface IEZDragDrop
{
	object Data { get; set; }
}

public interface IKeyFocusable
{
	string SetInputText(string inputText);
}

public struct EZDragDropParams
{
	public EZDragDropEvent evt;
	public IUIObject dragObj;

	public EZDragDropParams(EZDragDropEvent evt, IUIObject dragObj)
	{
		this.evt = evt;
		this.dragObj = dragObj;
	}
}

public class UIManager : MonoBehaviour
{
	public enum RAY_ACTIVE_STATE { Inactive, Momentary, Constant }
	public enum OUTSIDE_VIEWPORT { Process_All }

	static UIManager s_instance;
	bool inputLocked;

	public RAY_ACTIVE_STATE RayActive { get; set; }
	public OUTSIDE_VIEWPORT inputOutsideViewport;

	/// <summary>The scene's UIManager (one is made if the scene has none).</summary>
	public static UIManager instance
	{
		get
		{
			if (!s_instance) s_instance = FindObjectOfType<UIManager>() ?? new GameObject("UIManager").AddComponent<UIManager>();
			return s_instance;
		}
	}

	void Awake() { if (!s_instance) s_instance = this; }

	public void LockInput() { inputLocked = true; }
	public void UnlockInput() { inputLocked = false; }

	/// <summary>Whether input would reach the control: it is active, its collider (if any) is on, no panel above it
	/// is dismissed and the input is not locked.</summary>
	internal static bool Delivers(Component control)
	{
		if (!control.gameObject.activeInHierarchy || (control.collider != null && !control.collider.enabled)) return false;
		for (Transform t = control.transform; t != null; t = t.parent)
			if (t.GetComponent<UIPanelBase>() is UIPanelBase panel && panel.dismissed) return false;
		UIManager manager = s_instance ? s_instance : FindObjectOfType<UIManager>();
		return !(manager && manager.inputLocked);
	}
}
