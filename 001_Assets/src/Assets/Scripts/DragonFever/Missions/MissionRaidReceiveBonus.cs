/*
 * Sends one raid reward request for BossId as soon as the component starts, passes the typed
 * response to listeners, then refreshes player parameters and resources. After that refresh it
 * marks the gacha cache as expired and destroys its own object. BossId must be set before Start
 * runs.
 */
using System;

using Dorbetor.PELRILIO.DragonFever.Protocol;

public class MissionRaidReceiveBonus : UnityEngine.MonoBehaviour
{
	public int BossId { get; set; }

	public event Action<MessageReceiveRaidBonusResponse> OnReceiveResponse;

	private void Start()
	{	
		NetworkManager.Controller.AddRequest(
			new MessageReceiveRaidBonusRequest(BossId), 
			(Dorbetor.PELRILIO.DragonFever.Protocol.BaseMessage _response) => {
			if(OnReceiveResponse != null)
			{
				// If the response is not this type, the cast gives null and listeners receive
				// null.
				var response = _response as MessageReceiveRaidBonusResponse;
				OnReceiveResponse.Invoke(response);
			}
		} );

		//終わったら、itemやパラメーターを更新する
		PlayerUpdater.AddParameterAndResources( (bool success) => {

			//ガチャのキャッシュ削除
			MessageCacheData.SetExpired( MessageCacheData.Key.Gacha );
			//このゲームオブジェクトを消す
			UnityEngine.GameObject.Destroy( gameObject );
		} );

		// Sends both queued requests: the reward request and the refresh added by PlayerUpdater.
		NetworkManager.Controller.PostRequest();
	}

	private void Update()
	{
	}
}
