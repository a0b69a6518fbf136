// Stand-in for EZGUI's sprites: SpriteRoot, SimpleSprite, AutoSpriteControlBase (the base of every control),
// TextureAnim, CSpriteFrame and the asset delegates of the EZ files. Nothing is drawn: size, colour, hidden state,
// the atlas cell (lower-left pixel, pixel size) and the state index are kept. AutoSpriteControlBase holds the input:
// a tap reaches a control only through its own OnInput(ref POINTER_INFO), as EZGUI's UIManager would deliver it.
using System;
using UnityEngine;

public delegate string PathFromGUIDDelegate(string guid);
public delegate UnityEngine.Object LoadAssetDelegate(string path, Type type);

public class CSpriteFrame { }

/// <summary>A named state (animation) of a sprite or control.</summary>
public class TextureAnim
{
	public string name = "";
}

public abstract class SpriteRoot : MonoBehaviour
{
	public enum ANCHOR_METHOD { }

	public float width, height;
	public Color color = Color.white;
	protected bool m_hidden;

	protected virtual void Awake() { }

	public virtual void SetState(int index) { }

	public Color Color { get { return color; } set { SetColor(value); } }
	public virtual void SetColor(Color c) { color = c; }
	public virtual void Hide(bool tf) { m_hidden = tf; if (renderer != null) renderer.enabled = !tf; }
	public bool IsHidden() { return m_hidden; }
	public void SetSize(float w, float h) { width = w; height = h; }
	/// <summary>Upper-left corner in local space (sprites are anchored at their centre).</summary>
	public Vector3 TopLeft { get { return new Vector3(-width / 2f, height / 2f, 0f); } }
}

public class SimpleSprite : SpriteRoot
{
	public Vector2 lowerLeftPixel, pixelDimensions;
	Vector3 offset;

	public void SetLowerLeftPixel(Vector2 lowerLeft) { lowerLeftPixel = lowerLeft; }
	public void SetPixelDimensions(Vector2 size) { pixelDimensions = size; }
	public void Setup(float w, float h, Vector2 lowerLeft, Vector2 pixelDim)
	{
		SetSize(w, h);
		lowerLeftPixel = lowerLeft;
		pixelDimensions = pixelDim;
	}
	public void Setup(float w, float h, Vector2 lowerLeft, Vector2 pixelDim, Material material)
	{
		Setup(w, h, lowerLeft, pixelDim);
		SetMaterial(material);
	}
	public void SetOffset(Vector3 o) { offset = o; }
	public void SetMaterial(Material m) { if (renderer != null) renderer.material = m; }
	/// <summary>The texture coordinates follow the atlas cell kept above; nothing is drawn.</summary>
	public void UpdateUVs() { }
}

public abstract class AutoSpriteControlBase : SpriteRoot, IUIObject, IEZDragDrop
{
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";
	public POINTER_INFO.INPUT_EVENT whenToInvoke = POINTER_INFO.INPUT_EVENT.TAP;
	public SpriteText spriteText;
	public object data;

	protected bool m_controlIsEnabled = true;
	protected bool deleted;
	protected int curStateIndex;
	protected string text = "";
	EZInputDelegate inputDelegate;
	EZDragDropDelegate dragDropDelegate;
	GameObject dropTarget;

	public virtual void Start() { }
	protected virtual void OnDestroy() { deleted = true; }

	public virtual TextureAnim[] States { get; set; } = new TextureAnim[0];
	public virtual EZTransitionList[] Transitions { get { return null; } set { } }
	public override void SetState(int index) { curStateIndex = index; }

	public virtual bool controlIsEnabled { get { return m_controlIsEnabled; } set { m_controlIsEnabled = value; } }
	public object Data { get { return data; } set { data = value; } }

	public virtual string Text
	{
		get { return spriteText != null ? spriteText.Text : text; }
		set { text = value ?? ""; if (spriteText != null) spriteText.Text = text; }
	}

	public void AddInputDelegate(EZInputDelegate del) { inputDelegate += del; }

	/// <summary>
	/// The control's input entry: the pointer event UIManager delivers to it (a tap is PRESS then TAP; a drag is
	/// PRESS, DRAG with hitInfo.collider on the object under the pointer, then RELEASE). Only a live, enabled,
	/// shown control whose collider is on, outside a dismissed panel and with UIManager's input unlocked takes it:
	/// its state changes, then the input delegates run, then scriptWithMethodToInvoke gets methodToInvoke.
	/// </summary>
	public virtual void OnInput(ref POINTER_INFO ptr)
	{
		if (deleted || !m_controlIsEnabled || IsHidden() || !UIManager.Delivers(this)) return;
		if (ptr.targetObj == null) ptr.targetObj = this;
		if (ptr.hitInfo.collider == null && ptr.evt != POINTER_INFO.INPUT_EVENT.DRAG)
			ptr.hitInfo = new RaycastHit { point = transform.position, collider = collider };
		OnInputState(ptr.evt);
		if (IsDraggable || IsDragging) Drag(ref ptr);
		if (inputDelegate != null) inputDelegate(ref ptr);
		if (ptr.evt == whenToInvoke && scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke))
			scriptWithMethodToInvoke.SendMessage(methodToInvoke);
	}

	/// <summary>What the event does to the control's own state (a button's look, a toggle's state).</summary>
	protected virtual void OnInputState(POINTER_INFO.INPUT_EVENT evt) { }

	// ---- drag and drop: the dragged control's delegates and OnEZDragDrop, the drop target's OnEZDragDrop ----

	public bool IsDraggable { get; set; }
	public bool IsDragging { get; private set; }
	public void AddDragDropDelegate(EZDragDropDelegate del) { dragDropDelegate += del; }

	void Drag(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG && IsDraggable)
		{
			if (!IsDragging) { IsDragging = true; Notify(EZDragDropEvent.Begin); }
			GameObject over = ptr.hitInfo.collider != null ? ptr.hitInfo.collider.gameObject : null;
			if (over == gameObject) over = null;
			if (over == dropTarget) return;
			if (dropTarget != null) Send(dropTarget, EZDragDropEvent.DragExit);
			dropTarget = over;
			if (over != null) Send(over, EZDragDropEvent.DragEnter);
		}
		else if (IsDragging && (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF || ptr.evt == POINTER_INFO.INPUT_EVENT.TAP))
		{
			GameObject target = dropTarget;
			IsDragging = false;
			dropTarget = null;
			if (target != null) Send(target, EZDragDropEvent.Dropped);
			Notify(target != null ? EZDragDropEvent.Dropped : EZDragDropEvent.Cancelled);
		}
	}

	/// <summary>Ends a drag without a drop: the target under it and the control hear Cancelled.</summary>
	public void CancelDrag()
	{
		if (!IsDragging) return;
		GameObject target = dropTarget;
		IsDragging = false;
		dropTarget = null;
		if (target != null) Send(target, EZDragDropEvent.Cancelled);
		Notify(EZDragDropEvent.Cancelled);
	}

	void Notify(EZDragDropEvent evt)
	{
		if (dragDropDelegate != null) dragDropDelegate(new EZDragDropParams(evt, this));
		Send(gameObject, evt);
	}
	void Send(GameObject target, EZDragDropEvent evt)
	{
		if (target) target.SendMessage("OnEZDragDrop", new EZDragDropParams(evt, this), SendMessageOptions.DontRequireReceiver);
	}
}
