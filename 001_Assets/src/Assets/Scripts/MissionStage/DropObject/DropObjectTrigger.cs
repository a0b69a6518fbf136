/*
 * Stores an owning AbstractDropObject and returns it from GetParent; null until something assigns
 * parent.
 */
using UnityEngine;

/**
 * 複数コライダードロップオブジェトの、ルートオブジェクトとの当たり判定用の
 * コライダーを持つのに使用するオブジェクトです
 */
public class DropObjectTrigger : MonoBehaviour {

	public AbstractDropObject parent = null;
	
	public AbstractDropObject GetParent()
	{
		return this.parent;
	}
}
