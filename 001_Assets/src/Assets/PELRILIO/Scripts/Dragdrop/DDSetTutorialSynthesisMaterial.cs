/*
 * Tutorial version of the synthesis material slot: markers go through TutorialMissionMenu, and a
 * drop is refused for team members or for icons from the synthesis target. An accepted drop swaps
 * the slot's occupant with the dragged icon and calls the tutorial menu's
 * DragDropSynthesisMaterial.
 */
using UnityEngine;

public class DDSetTutorialSynthesisMaterial : DDBase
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
			if (IsDragDropAvailable(param.dragObj.gameObject) == false)
			{
				return;
			}

			// The marker offset comes from MenuVector.localPos rather than a fixed step along z.
			TutorialMissionMenu.Instance.SetDragEnterMarker(this.gameObject.transform.position + MenuVector.localPos);
		}
		else if (param.evt == EZDragDropEvent.DragExit || param.evt == EZDragDropEvent.Cancelled)
		{
			TutorialMissionMenu.Instance.ResetDragEnterMarker();
		}
		else if (param.evt == EZDragDropEvent.Dropped)
		{
			// The drop repeats the drag-enter check and adds the synthesis-target check, which
			// IsDragDropAvailable lacks.
			if (IsTeamMember(param.dragObj.gameObject))
			{
				return;
			}

			if(FromSynthesisTarget(param.dragObj.gameObject))
			{
				return;
			}

			GameObject target = MonsterButton;
			if (target != null)
			{
				Vector3 pos = target.transform.localPosition;
				target.transform.parent = param.dragObj.transform.parent;
				target.transform.localPosition = pos;
			}

			param.dragObj.transform.parent = this.transform;

			TutorialMonsterSynthesisMenu t = Menu.GetComponent<TutorialMonsterSynthesisMenu>();

			if (t != null)
			{
				t.DragDropSynthesisMaterial();
			}
		}
	}

	private bool IsDragDropAvailable(GameObject dragObj)
	{
		if (IsTeamMember(dragObj))
		{
			return false;
		}

		return true;
	}

}
