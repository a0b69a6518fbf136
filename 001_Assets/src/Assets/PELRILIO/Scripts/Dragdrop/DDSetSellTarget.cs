/*
 * Handles drag events on a sell target slot, swapping the slot's occupant and the dragged icon on
 * drop; favorite icons can't be dropped here. The menu always applies the change but is told of a
 * new sell target only when the icon did not come from the front panel.
 */
using UnityEngine;

public class DDSetSellTarget : DDBase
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

			GameObject Target = MonsterButton;

			if (IsDragDropAvailable(Target, param.dragObj.gameObject) == false)
			{
				return;
			}

			if (Target != null)
			{
				Vector3 pos = Target.transform.localPosition;
				Target.transform.parent = param.dragObj.transform.parent;
				Target.transform.localPosition = pos;
			}

			// Holds FromFrontPanel's result as is, read after the occupant moves but before the
			// dragged icon is reparented.
			bool fromReserve = FromFrontPanel(param.dragObj.gameObject);

			param.dragObj.transform.parent = this.transform;

			MonsterMenuBase t = Menu.GetComponent<MonsterMenuBase>();

			if (t != null)
			{
				t.ApplyDragDropChanged();
				if (fromReserve == false)
				{
					t.SetDragDropObjectToTarget(Target, param.dragObj.gameObject);
				}
			}
		}
	}

	private bool IsDragDropAvailable(GameObject target, GameObject dragObj)
	{
		if (IsFavoriteMember(dragObj))
		{
			return false;
		}

		return true;
	}

}
