/*
 * Tutorial team slot: it always shows the tutorial marker on enter, and on drop it follows the
 * team slot's swap and leader rules before calling the tutorial menu's ApplyDragDropChanged.
 */
using UnityEngine;

public class DDSetTutorialTeamTarget : DDBase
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
			TutorialMissionMenu.Instance.SetDragEnterMarker(this.gameObject.transform.position + MenuVector.localPos);
		}
		else if (param.evt == EZDragDropEvent.DragExit || param.evt == EZDragDropEvent.Cancelled)
		{
			TutorialMissionMenu.Instance.ResetDragEnterMarker();
		}
		else if (param.evt == EZDragDropEvent.Dropped)
		{
			GameObject target = MonsterOrFriendButton;

			// Holds FromFrontPanel's result as is, so the leader swap and friend refusal below
			// apply to icons not from the front panel.
			bool fromReserve = FromFrontPanel(param.dragObj.gameObject);
			if (fromReserve == false && IsFriend(target))
			{
				return;
			}

			// An empty slot just receives the icon, and no leader flag is set.
			if (target != null)
			{
				if (fromReserve == false)
				{
					SwapLeader(target, param.dragObj.gameObject);
				}

				Vector3 pos = target.transform.localPosition;
				target.transform.parent = param.dragObj.transform.parent;
				target.transform.localPosition = pos;
			}

			param.dragObj.transform.parent = this.transform;

			TutorialMonsterTeamMenu t = Menu.GetComponent<TutorialMonsterTeamMenu>();

			if (t != null)
			{
				t.ApplyDragDropChanged();
			}
		}
	}

}
