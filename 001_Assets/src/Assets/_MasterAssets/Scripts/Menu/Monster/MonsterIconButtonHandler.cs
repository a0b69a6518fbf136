using UnityEngine;

/// <summary>
/// ボタンハンドラ
/// </summary>
public class MonsterIconButtonHandler : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// ボタン押下時
	/// </summary>
	void OnButton() {
		// 親オブジェクトにメッセージ送信
		this.gameObject.transform.parent.gameObject.SendMessage("OpenMonsterDetailDialog");
	}

}
