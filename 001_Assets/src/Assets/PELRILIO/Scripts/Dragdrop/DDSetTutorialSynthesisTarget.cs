/*
 * Tutorial synthesis target slot that accepts a drop only while empty, without any swap, then
 * notifies the tutorial menu through DragDropSynthesisTarget.
 */
using UnityEngine;

public class DDSetTutorialSynthesisTarget : DDBase
{
	/// <summary>
	/// Set after the first accepted drop; from then on drag-enter shows no marker, though an empty
	/// slot still takes drops.
	/// </summary>
	private bool dragDropAccepted = false;

	// Use this for initialization
	void Start ()
	{
		dragDropAccepted = false;
	}

	// Update is called once per frame
	void Update ()
	{
	}

	private void OnEZDragDrop(EZDragDropParams param)
	{

		if (param.evt == EZDragDropEvent.DragEnter)
		{
			if(dragDropAccepted)
			{
				return;
			}

			TutorialMissionMenu.Instance.SetDragEnterMarker(this.gameObject.transform.position + MenuVector.localPos);
		}
		else if (param.evt == EZDragDropEvent.DragExit || param.evt == EZDragDropEvent.Cancelled)
		{
			TutorialMissionMenu.Instance.ResetDragEnterMarker();
		}
		else if (param.evt == EZDragDropEvent.Dropped)
		{

			GameObject target = MonsterButton;
			// An occupied slot refuses the drop outright.
			if (target != null)
			{
				return;
			}

			param.dragObj.transform.parent = this.transform;

			TutorialMonsterSynthesisMenu t = Menu.GetComponent<TutorialMonsterSynthesisMenu>();

			if (t != null)
			{
				t.DragDropSynthesisTarget();
			}

			dragDropAccepted = true;
		}
	}
}
