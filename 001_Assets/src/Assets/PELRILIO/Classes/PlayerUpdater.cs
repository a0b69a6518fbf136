/*
 * Batches requests for player data and applies the answers together once every one has arrived.
 * Each public Add method first clears any pending batch, then stores one callback and queues a
 * fixed set of requests, each entered in receiveResponse as NotReceive by message name. None of
 * these methods posts the requests, so the caller must do that. Each response handler keeps a
 * successful response, marks its status and calls ApplyAllStatus, which waits until no entry is
 * NotReceive. If none failed, it pushes the data into PlayerParameter, the status panel, push
 * notifications and MessageCacheData. Then it clears all state and passes the success flag to the
 * callback. A single failure means nothing from the batch is applied, not even the successful
 * responses.
 */
using System.Collections.Generic;
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;


public static class PlayerUpdater
{
	// レスポンスを受け取った状態.
	public enum ReceiveStatus
	{
		NotReceive,			// 未受信.
		ResponseOk,			// レスポンス受信(成功).
		ResponseError,		// レスポンス受信(失敗).
	}
	
	/// <summary>レスポンスコールバック デリゲート</summary>
	public delegate void ResponseCallback( bool success );
	
	/// <summary>プレイヤー情報</summary>
	private static MessageGetPlayerStatusResponse playerStatusResponse;
	
	/// <summary>アクションステータス</summary>
	private static MessageGetPlayerActionStatusResponse playerActionStatusResponse;
		
	/// <summary>リソース情報</summary>
	private static MessageGetResourcesResponse resourcesResponse;
	
	/// <summary>獲得モンスター一覧</summary>
	private static MessageGetMonstersResponse monstersResponse;
	
	/// <summary>編成パーティ情報</summary>
	private static MessageGetFormationResponse formationResponse;

	/// <summary>SNS状態情報</summary>
	private static MessageGetSnsStateResponse snsStateResponse;

	/// <summary>フィーバー情報</summary>
	private static MessageGetFeverStatusResponse feverStatusResponse;
	
	/// <summary>レスポンスコールバック</summary>
	private static ResponseCallback responseCallback;

	/// <summary>
	/// Holds one entry per queued request, keyed by message name. Each public method clears it
	/// first, so Dictionary.Add does not meet a duplicate name within one batch.
	/// </summary>
	private static Dictionary<string, ReceiveStatus> receiveResponse = new Dictionary<string, ReceiveStatus>();

	/// <summary>プレイヤーパラメータを取得してセットする</summary>
	public static void AddParameterAndResources() {
		AddParameterAndResources(null);
	}
	
	/// <summary>プレイヤーパラメータを取得してセットする</summary>
	public static void AddParameterAndResources(ResponseCallback callback) {
		// Throws away any pending batch: its stored responses, statuses and callback are lost.
		ClearAllMessageCache();
		
		responseCallback = callback;
		AddPlayerStatusRequest();
		AddPlayerActionStatusRequest();
		AddResourcesRequest();
		AddFeverStatusRequest();
	}

	/// <summary>リソース(グロススコイン・スタミナ・ガッツ)を取得してセットする</summary>
	public static void AddResources() {
		AddResources(null);
	}
	
	/// <summary>リソース(グロススコイン・スタミナ・ガッツ)を取得してセットする</summary>
	public static void AddResources(ResponseCallback callback) {
		ClearAllMessageCache();
		
		responseCallback = callback;
		AddResourcesRequest();
	}

	/// <summary>プレイヤー情報を取得してセットする</summary>
	public static void AddRequestAllStatus() {
		AddRequestAllStatus(null);
	}
	
	/// <summary>プレイヤー情報を取得してセットする</summary>
	public static void AddRequestAllStatus(ResponseCallback callback) {
		ClearAllMessageCache();
		
		responseCallback = callback;
		AddPlayerStatusRequest();
		AddPlayerActionStatusRequest();
		AddResourcesRequest();
		AddFeverStatusRequest();
		AddMonstersRequest();
		AddFormationRequest();
		AddSnsStateRequest();
	}

	/// <summary>プレイヤーモンスター情報を取得してセットする</summary>
	public static void AddRequestMonsterStatus() {
		AddRequestMonsterStatus(null);
	}
	
	/// <summary>プレイヤーモンスター情報を取得してセットする</summary>
	public static void AddRequestMonsterStatus(ResponseCallback callback) {
		ClearAllMessageCache();

		responseCallback = callback;
		AddResourcesRequest();
		AddMonstersRequest();
		AddFormationRequest();
	}
	
	/// <summary>プレイヤー情報取得リクエストを追加する</summary>
	private static void AddPlayerStatusRequest() {
		var message = new MessageGetPlayerStatusRequest();
		NetworkManager.Controller.AddRequest(message, ResponseCallbackGetPlayerStatus);
		// The handler updates this entry by the response's MessageName, so the batch only
		// completes if that name matches the request's.
		receiveResponse.Add(message.MessageName, ReceiveStatus.NotReceive);
	}
	
	/// <summary>プレイヤーアクション状態取得リクエストを追加する</summary>
	private static void AddPlayerActionStatusRequest() {
		// Asks for exactly the stamina and guts entries that PlayerParameter.Setup looks up.
		var actionResourcesList = new List<int>() { (int)ActionResourceType.Stamina, (int)ActionResourceType.Guts };
		var message = new MessageGetPlayerActionStatusRequest(actionResourcesList);
		NetworkManager.Controller.AddRequest(message, ResponseCallbackGetPlayerActionStatus);
		receiveResponse.Add(message.MessageName, ReceiveStatus.NotReceive);
	}
	
	/// <summary>リソース(グロススコイン・スタミナ・ガッツ)を取得してセットする</summary>
	private static void AddResourcesRequest() {
		// Asks for the same eleven resource types that PlayerParameter exposes as properties.
		var resourcesList =
			new List<int>()
			{
				ConstResourceType.RAINBOW_COIN,
				ConstResourceType.GOLD_COIN,
				ConstResourceType.PURPLE_COIN,
				ConstResourceType.PVP_COIN,
				ConstResourceType.FRIENDSHIP_COIN,
				ConstResourceType.GACHA_TICKET,
				ConstResourceType.MIRACLE_TICKET,
				ConstResourceType.DELUXE_TICKET,
				ConstResourceType.REVIVAL_MEDICINE,
				ConstResourceType.STAMINA_MEDICINE,
				ConstResourceType.GUTS_MEDICINE,
			};
		var message = new MessageGetResourcesRequest(resourcesList);
		NetworkManager.Controller.AddRequest(message, ResponseCallbackGetResources);
		receiveResponse.Add(message.MessageName, ReceiveStatus.NotReceive);
	}

	/// <summary>獲得モンスター達を取得してセットする</summary>
	private static void AddMonstersRequest() {
		var message = new MessageGetMonstersRequest();
		NetworkManager.Controller.AddRequest(message, ResponseCallbackGetMonsters);
		receiveResponse.Add(message.MessageName, ReceiveStatus.NotReceive);
	}
	
	/// <summary>編成パーティを取得してセットする</summary>
	private static void AddFormationRequest() {
		var message = new MessageGetFormationRequest();
		NetworkManager.Controller.AddRequest(message, ResponseCallbackGetFormation);
		receiveResponse.Add(message.MessageName, ReceiveStatus.NotReceive);
	}
	
	/// <summary>SNS状態情報を取得してセットする</summary>
	private static void AddSnsStateRequest() {
		var message = new MessageGetSnsStateRequest();
		NetworkManager.Controller.AddRequest(message, ResponseCallbackGetSnsState);
		receiveResponse.Add(message.MessageName, ReceiveStatus.NotReceive);
	}

	/// <summary>フィーバーステータス情報を取得してセットする</summary>
	private static void AddFeverStatusRequest() {
		var message = new MessageGetFeverStatusRequest();
		NetworkManager.Controller.AddRequest(message, ResponseCallbackGetFeverStatus);
		receiveResponse.Add(message.MessageName, ReceiveStatus.NotReceive);
	}
	
	/// <summary>レスポンスを得ました(プレイヤー情報)</summary>
	private static void ResponseCallbackGetPlayerStatus( BaseMessage _response )
	{
		var response = _response as MessageGetPlayerStatusResponse;

		// Only a successful response is kept. On error the field stays null from the clear, and
		// ApplyAllStatus will then skip the whole batch.
		if (response.Result == ResultCode.SUCCESS) {
			// 成功
			playerStatusResponse = response;
			receiveResponse[response.MessageName] = ReceiveStatus.ResponseOk;;
		} else {
			// エラー
			receiveResponse[response.MessageName] = ReceiveStatus.ResponseError;;
		}

		ApplyAllStatus();
	}
	
	/// <summary>レスポンスを得ました(アクションステータス)</summary>
	private static void ResponseCallbackGetPlayerActionStatus( BaseMessage _response )
	{
		var response = _response as MessageGetPlayerActionStatusResponse;

		if (response.Result == ResultCode.SUCCESS) {
			// 成功
			playerActionStatusResponse = response;
			receiveResponse[response.MessageName] = ReceiveStatus.ResponseOk;;
		} else {
			// エラー
			receiveResponse[response.MessageName] = ReceiveStatus.ResponseError;;
		}

		ApplyAllStatus();
	}
	
	/// <summary>レスポンスを得ました(プレイヤーリソース情報)</summary>
	private static void ResponseCallbackGetResources( BaseMessage _response )
	{
		var response = _response as MessageGetResourcesResponse;

		if (response.Result == ResultCode.SUCCESS) {
			// 成功
			resourcesResponse = response;
			receiveResponse[response.MessageName] = ReceiveStatus.ResponseOk;;
		} else {
			// エラー
			receiveResponse[response.MessageName] = ReceiveStatus.ResponseError;;
		}

		ApplyAllStatus();
	}
	
	/// <summary>レスポンスを得ました(獲得モンスター)</summary>
	private static void ResponseCallbackGetMonsters( BaseMessage _response )
	{
		var response = _response as MessageGetMonstersResponse;
		
		if (response.Result == ResultCode.SUCCESS) {
			// 成功
			monstersResponse = response;
			receiveResponse[response.MessageName] = ReceiveStatus.ResponseOk;;
			// A refreshed monster list also expires the cached Book entry, so it is fetched again
			// when next needed.
			MessageCacheData.SetExpired(MessageCacheData.Key.Book);
		} else {
			// エラー
			receiveResponse[response.MessageName] = ReceiveStatus.ResponseError;;
		}

		ApplyAllStatus();
	}
	
	/// <summary>レスポンスを得ました(編成パーティ)</summary>
	private static void ResponseCallbackGetFormation( BaseMessage _response )
	{
		var response = _response as MessageGetFormationResponse;

		if (response.Result == ResultCode.SUCCESS) {
			// 成功
			formationResponse = response;
			receiveResponse[response.MessageName] = ReceiveStatus.ResponseOk;;
		} else {
			// エラー
			receiveResponse[response.MessageName] = ReceiveStatus.ResponseError;;
		}

		ApplyAllStatus();
	}
	
	/// <summary>レスポンスを得ました(SNS状態)</summary>
	private static void ResponseCallbackGetSnsState( BaseMessage _response )
	{
		var response = _response as MessageGetSnsStateResponse;

		if (response.Result == ResultCode.SUCCESS) {
			// 成功
			snsStateResponse = response;
			receiveResponse[response.MessageName] = ReceiveStatus.ResponseOk;;
		} else {
			// エラー
			receiveResponse[response.MessageName] = ReceiveStatus.ResponseError;;
		}

		ApplyAllStatus();
	}
	
	/// <summary>レスポンスを得ました(フィーバー情報)</summary>
	private static void ResponseCallbackGetFeverStatus( BaseMessage _response )
	{
		var response = _response as MessageGetFeverStatusResponse;

		if (response.Result == ResultCode.SUCCESS) {
			// 成功
			feverStatusResponse = response;
			receiveResponse[response.MessageName] = ReceiveStatus.ResponseOk;;
		} else {
			// エラー
			receiveResponse[response.MessageName] = ReceiveStatus.ResponseError;;
		}

		ApplyAllStatus();
	}
	
	/// <summary>すべて受信後、反映する</summary>
	private static void ApplyAllStatus()
	{
		// Returns at the first unanswered entry, so only the last response of a batch gets past
		// this loop. With three requests and two answered, it returns; the third answer goes on.
		bool isError = false;
		foreach( var pair in receiveResponse ) {
			if (pair.Value == ReceiveStatus.NotReceive) {
				return;
			} else if (pair.Value == ReceiveStatus.ResponseError) {
				isError = true;
			}
		}
		
		// Applying is all-or-nothing: any error means no response from the batch reaches the
		// player data.
		if (!isError) {
			// プレイヤーパラメータに反映.
			var param = PlayerDataUtility.PlayerParameter;
			// The panel may be absent, in which case only the data is updated and the UI refresh
			// is skipped.
			var panel = StatusPanel.Instance;

			// プレイヤー.
			if (playerStatusResponse != null) {
				param.Setup(playerStatusResponse);
				
				if (panel != null) {
					panel.SetupPlayerStatus();
				}
			}

			// アクションステータス.
			if (playerActionStatusResponse != null) {
				param.Setup(playerActionStatusResponse);
				
				if (panel != null) {
					panel.SetupPlayerActionStatus();
				}
				
				var pushNotification = PushNotification.Instance;
				if (pushNotification != null) {
					pushNotification.SetupPlayerActionStatus();
				}
			}

			// リソース.
			if (resourcesResponse != null) {
				param.Setup(resourcesResponse);
				
				if (panel != null) {
					panel.SetupResources();
				}
			}
			
			// 獲得モンスター.
			if (monstersResponse != null) {
				MessageCacheData.MyMonsters = monstersResponse;
				// Rebuilds the player's monster collection from the new list.
				PlayerDataUtility.PlayerData.PlayerMyMonster.Create(MessageCacheData.MyMonsters);
			}
			
			// 編成パーティ.
			if (formationResponse != null) {
				MessageCacheData.MyFormation = formationResponse;
			}
			
			// SNS状態
			if (snsStateResponse != null) {
				param.Setup(snsStateResponse);
			}

			// フィーバー情報.
			if (feverStatusResponse != null) {
				param.Setup(feverStatusResponse);
				
				if (panel != null) {
					panel.SetupFeverStatus();
				}
			}
		}

		// コールバック.
		var callback = responseCallback;
		ClearAllMessageCache();

		if (callback != null) {
			callback.Invoke(!isError);
		}
	}

	/// <summary>全てのレスポンスデータをクリアする</summary>
	private static void ClearAllMessageCache() {
		// Resets every stored response so the next batch starts with nothing applied.
		playerStatusResponse = null;
		playerActionStatusResponse = null;
		resourcesResponse = null;
		monstersResponse = null;
		formationResponse = null;
		snsStateResponse = null;
		feverStatusResponse = null;

		receiveResponse.Clear();
		
		responseCallback = null;
	}
}
