/*
 * Handles drag events on the synthesis target slot: a drop swaps the slot's occupant with the
 * dragged icon and has the menu apply the change and record the new target.
 */
using UnityEngine;

public class DDSetSynthesisTarget : DDBase
{
	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	}

	private void OnEZDragDrop(EZDragDropParams param)
	{

		if (param.evt == EZDragDropEvent.DragEnter)
		{
			if (IsDragDropAvailable(MonsterButton, param.dragObj.gameObject) == false)
			{
				return;
			}

			SetDragEnterMarker(this.gameObject.transform.position + new Vector3(0, 0, -0.2f));
		}
		else if (param.evt == EZDragDropEvent.DragExit || param.evt == EZDragDropEvent.Cancelled)
		{
			ResetDragEnterMarker();
		}
		else if (param.evt == EZDragDropEvent.Dropped)
		{
			ResetDragEnterMarker();

			GameObject target = MonsterButton;

			if (IsDragDropAvailable(target, param.dragObj.gameObject) == false)
			{
				return;
			}

			if (target != null)
			{
				Vector3 pos = target.transform.localPosition;
				target.transform.parent = param.dragObj.transform.parent;
				target.transform.localPosition = pos;
			}

			// The dragged icon keeps its current local position when it joins this slot.
			param.dragObj.transform.parent = this.transform;

			MonsterMenuBase t = Menu.GetComponent<MonsterMenuBase>();

			if (t != null)
			{
				t.ApplyDragDropChanged();
				t.SetDragDropObjectToTarget(target, param.dragObj.gameObject);
			}
		}
	}

	private bool IsDragDropAvailable(GameObject target, GameObject dragObj)
	{
		// Icons from a material slot are refused only when this slot is occupied; an empty target
		// slot accepts them.
		if (target != null && FromSynthesisMaterial(dragObj))
		{
			return false;
		}

		return true;
	}

}
