using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;

/// <summary>
/// AddRequest sends a default-constructed request and leaves every field unset. Nothing is done
/// with the reply, since OnResponse is empty.
/// </summary>
public class CommandUseItem : MonoBehaviour {
	
	/// <summary>
	/// サーバとの通信用リクエストを発行する
	/// </summary>
	public void AddRequest(){
		// 送信用要求電文を作成する。
		MessageUseItemRequest request = new MessageUseItemRequest();
	
		// リクエストを追加する
		// 通信がエラーになった場合の処理や、レスポンスの結果に対する分岐処理は OnResponse で行うこと。
		ServerConnection.AddRequest (request, this.OnResponse );
	}
	
	/// <summary>
	/// サーバとの通信のレスポンス時に呼び出されるコールバック
	/// </summary>
	/// <param name="_response">サーバ通信からのレスポンス</param>
	public void OnResponse( BaseMessage _response )
	{
	}
	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
}
