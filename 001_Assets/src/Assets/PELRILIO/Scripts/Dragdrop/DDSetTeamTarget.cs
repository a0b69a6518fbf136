/*
 * Handles drag events on a team slot that may hold a monster or a friend. An icon from outside the
 * front panel can't replace a friend; otherwise it swaps leader role and position with the
 * occupant, or on an empty slot is marked leader-selectable, and the menu records the team
 * assignment. Moves between front-panel slots only apply the change.
 */
using UnityEngine;

public class DDSetTeamTarget : DDBase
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
			if (IsDragDropAvailable(MonsterOrFriendButton, param.dragObj.gameObject) == false)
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

			GameObject target = MonsterOrFriendButton;

			// Same rule as IsDragDropAvailable, evaluated again on drop, since returning early on
			// drag-enter only skips the marker and does not block the later drop.
			bool fromReserve = FromFrontPanel(param.dragObj.gameObject) == false;

			if (fromReserve && IsFriend(target))
			{
				return;
			}

			if (target != null)
			{
				if (fromReserve)
				{
					SwapLeader(target, param.dragObj.gameObject);
				}

				Vector3 pos = target.transform.localPosition;
				target.transform.parent = param.dragObj.transform.parent;
				target.transform.localPosition = pos;
			}
			else if (fromReserve)
			{
				MonsterIconButton M = param.dragObj.gameObject.GetComponent<MonsterIconButton>();
				if (M != null)
				{
					M.MyMonsterInfo.LeaderSelectable = true;
				}
			}

			param.dragObj.transform.parent = this.transform;

			MonsterMenuBase t = Menu.GetComponent<MonsterMenuBase>();

			if (t != null)
			{
				t.ApplyDragDropChanged();
				if (fromReserve)
				{
					t.SetDragDropObjectToTarget(target, param.dragObj.gameObject);
				}
			}
		}
	}

	private bool IsDragDropAvailable(GameObject target, GameObject dragObj)
	{
		bool fromReserve = FromFrontPanel(dragObj) == false;
		if (fromReserve && IsFriend(target))
		{
			return false;
		}

		return true;
	}

}
