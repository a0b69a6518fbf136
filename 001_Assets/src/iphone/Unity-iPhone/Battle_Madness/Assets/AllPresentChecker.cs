using UnityEngine;
using E = Dorbetor.PELRILIO.DragonFever.Protocol;

/// <summary>
/// 全プレゼントチェッカー
/// </summary>
public class AllPresentChecker : MonoBehaviour
{
	/// <summary>
	/// プレゼント全取得完了時コールバック
	/// </summary>
	public event System.Action OnClose;
	
	// Use this for initialization
	void Start ()
	{
		// 受取可能なプレゼント一覧を取得
		NetworkManager.Controller.AddRequest( new E.MessageGetLoginBonusRequest(),
			( E.BaseMessage _response ) =>
			{
				// 終了
				if( this.OnClose != null )
				{ 
					// OnClose fires for any response, success or not, because the result is never
					// inspected.
					this.OnClose();
				}

				// The checker destroys itself after one response, so it handles exactly one
				// request.
				Object.Destroy( gameObject );
			}
		);
		NetworkManager.Controller.PostRequest();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
