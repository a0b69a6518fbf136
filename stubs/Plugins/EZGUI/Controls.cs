// Stand-in for EZGUI's controls the game uses: UIButton, UIButton3D, UIStateToggleBtn, UIStateToggleBtn3D,
// UIProgressBar, UISlider and UITextField. Each keeps its state (control state, toggle state, value, text) and
// takes input through OnInput (see AutoSpriteControlBase); UITextField takes typed text through SetInputText.
using UnityEngine;

public class UIButton : AutoSpriteControlBase
{
	public enum CONTROL_STATE { NORMAL, OVER, ACTIVE, DISABLED }

	public bool repeat;
	protected CONTROL_STATE m_ctrlState;

	public CONTROL_STATE controlState { get { return m_ctrlState; } }

	public void SetControlState(CONTROL_STATE s)
	{
		m_ctrlState = s;
		m_controlIsEnabled = s != CONTROL_STATE.DISABLED;
	}

	public override bool controlIsEnabled
	{
		get { return m_controlIsEnabled; }
		set { SetControlState(value ? CONTROL_STATE.NORMAL : CONTROL_STATE.DISABLED); }
	}

	protected override void OnInputState(POINTER_INFO.INPUT_EVENT evt)
	{
		if (evt == POINTER_INFO.INPUT_EVENT.PRESS || evt == POINTER_INFO.INPUT_EVENT.DRAG) m_ctrlState = CONTROL_STATE.ACTIVE;
		else if (evt != POINTER_INFO.INPUT_EVENT.NO_CHANGE) m_ctrlState = CONTROL_STATE.NORMAL;
	}
}

public class UIButton3D : AutoSpriteControlBase { }

/// <summary>A button that steps to its next state (States, by name) on each whenToInvoke event.</summary>
public class UIStateToggleBtn : AutoSpriteControlBase
{
	public int StateNum { get { return curStateIndex; } }
	public int CurAnimIndex { get { return curStateIndex; } }

	public void SetToggleState(int s) { if (s >= 0 && s < States.Length) curStateIndex = s; }
	public void SetToggleState(string stateName)
	{
		SetToggleState(System.Array.FindIndex(States, st => st.name == stateName));
	}

	protected override void OnInputState(POINTER_INFO.INPUT_EVENT evt)
	{
		if (evt == whenToInvoke && States.Length > 0) curStateIndex = (curStateIndex + 1) % States.Length;
	}
}

public class UIStateToggleBtn3D : UIStateToggleBtn { }

public class UIProgressBar : AutoSpriteControlBase
{
	float value;
	public float Value { get { return value; } set { this.value = Mathf.Clamp01(value); } }
}

public class UISlider : AutoSpriteControlBase
{
	float value;
	EZValueChangedDelegate changeDelegate;

	public float Value
	{
		get { return value; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == this.value) return;
			this.value = v;
			if (changeDelegate != null) changeDelegate(this);
		}
	}
	public void AddValueChangedDelegate(EZValueChangedDelegate del) { changeDelegate += del; }
	public void RemoveValueChangedDelegate(EZValueChangedDelegate del) { changeDelegate -= del; }
}

public class UITextField : AutoSpriteControlBase, IKeyFocusable
{
	public int maxLength;
	public TouchScreenKeyboardType type;

	/// <summary>The keyboard's entry: the typed text replaces the field's text (cut to maxLength when set), when the
	/// field would take input (see OnInput); returns the field's text.</summary>
	public string SetInputText(string inputText)
	{
		if (deleted || !m_controlIsEnabled || IsHidden() || !UIManager.Delivers(this)) return Text;
		inputText = inputText ?? "";
		Text = maxLength > 0 && inputText.Length > maxLength ? inputText.Substring(0, maxLength) : inputText;
		return Text;
	}
}
