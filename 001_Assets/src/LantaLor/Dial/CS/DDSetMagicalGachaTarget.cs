/*
 * Handles drag and drop onto the target slot of the magical gacha menu, with the same marker and
 * swap steps as the reserve slot. Here only a favorite dragged object is refused.
 * ApplyDragDropChanged always runs, but the menu's target setter runs only when the dragged object
 * did not come from the front panel.
 */
using UnityEngine;

public class DDSetMagicalGachaTarget : DDBase {

	void Start () {
	}
	
	void Update () {

	}

	void OnEZDragDrop( EZDragDropParams param ){

		if( param.evt == EZDragDropEvent.DragEnter ){
			if( !IsDragDropAvailable(MonsterButton, param.dragObj.gameObject) ){ return; }
			SetDragEnterMarker( gameObject.transform.position + new Vector3(0, 0, -0.2f) );
		}
		else if( param.evt == EZDragDropEvent.DragExit ||
				 param.evt == EZDragDropEvent.Cancelled		)	{

			ResetDragEnterMarker();

		}else if( param.evt == EZDragDropEvent.Dropped ){

			ResetDragEnterMarker();

			GameObject target = MonsterButton;
			if( !IsDragDropAvailable(target, param.dragObj.gameObject) ){ return; }

			if( target != null ){
			Vector3 targetLocalPosition = target.transform.localPosition;
				target.transform.parent = param.dragObj.transform.parent;
				target.transform.localPosition = targetLocalPosition;	// 元の位置を退避させる
			}

			// Evaluated while the dragged object still has its original parent, before the
			// reparenting below.
			bool froFlag = FromFrontPanel( param.dragObj.gameObject );
			param.dragObj.transform.parent = transform;
			GachaMagicalMenu menu = Menu.GetComponent<GachaMagicalMenu>();

			// 変更があった場合の値更新
			if( menu != null ){
				menu.ApplyDragDropChanged();

				if( froFlag == false ){
					menu.SetDragDropObjectToTarget( target, param.dragObj.gameObject );
				}
			}
		}
	}

	/// <summary>
	/// Unlike the reserve slot, this tests the dragged object rather than the slot's current
	/// button.
	/// </summary>
	private bool IsDragDropAvailable( GameObject target, GameObject dragObj ){
		if( IsFavoriteMember (dragObj)  ){ return false; }		// お気に入り登録されているので
		return true;
	}
}
