/*
 * Handles drag events on a PvP team slot the same way as the reserve slot, swapping the occupant
 * and the dragged icon on drop. It reports a team assignment and advances the PvP tutorial only
 * when the icon came from outside the front panel.
 */
using UnityEngine;

public class DDSetPvpTeamTarget : DDBase
{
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

			// Taken before the dragged icon is reparented under this slot.
			bool fromReserve = FromFrontPanel(param.dragObj.gameObject) == false;

			if (Target != null)
			{
				Vector3 pos = Target.transform.localPosition;
				Target.transform.parent = param.dragObj.transform.parent;
				Target.transform.localPosition = pos;
			}

			param.dragObj.transform.parent = this.transform;

			MonsterMenuBase t = Menu.GetComponent<MonsterMenuBase>();

			if (t != null)
			{
				t.ApplyDragDropChanged();
				// Moves between front-panel slots only apply the change; they add no member.
				if (fromReserve)
				{
					t.SetDragDropObjectToTarget(Target, param.dragObj.gameObject);
					TutorialPvp.OnMonsterAddedToPvpTeam();
				}
			}
		}
	}

	private bool IsDragDropAvailable(GameObject target, GameObject dragObj)
	{
		return true;
	}

}
