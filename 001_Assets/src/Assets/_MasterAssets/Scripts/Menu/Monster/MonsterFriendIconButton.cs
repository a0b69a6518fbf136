using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;

/// <summary>
/// ドラッグ機能付きのボタン
/// </summary>
public class MonsterFriendIconButton : MonoBehaviour {

	public UIButton button;

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// ボタンのドラッグイベント
	/// </summary>
	void OnEZDragDrop(EZDragDropParams param) {
		// Other buttons are disabled on Begin and re-enabled on Dropped. Both steps are skipped
		// when no MonsterMenuCommon instance exists.
		if (param.evt == EZDragDropEvent.Begin) {
			// ドラッグ開始
			MonsterMenuCommon	common = MonsterMenuCommon.Instance;
			if (common != null) {
				common.ButtonDisabled(param.dragObj.gameObject);
			}
		}
		else if (param.evt == EZDragDropEvent.Dropped) {
			// ドラッグ終了
			MonsterMenuCommon	common = MonsterMenuCommon.Instance;
			if (common != null) {
				common.ButtonEnabled();
			}
		}
	}

	public void SetDraggable(bool draggable) {
		button.IsDraggable = draggable;
	}
}
