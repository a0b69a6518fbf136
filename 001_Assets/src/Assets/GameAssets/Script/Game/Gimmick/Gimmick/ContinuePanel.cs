/*
 * Runs the continue-or-give-up flow after a defeat as a state machine stepped in Update.
 * ShowContinuePanel starts it; Update does the work of the current state after first switching to
 * WaitCallBack, or to StandBy at the end, so each step runs once, and the dialog, store and server
 * callbacks move the flow on only by setting state for the next frame. The player can revive with
 * an owned item, pay rainbow coins or buy coins, and the flow ends in _ContinueGame or _GameOver.
 */
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;

/// <summary>
/// コンティニュー時のパネル.
/// </summary>
public class ContinuePanel : MonoBehaviour
{
	/// <summary>
	/// Rainbow coin price of one continue, compared with the balance and shown in the coin dialog.
	/// </summary>
	private const int REVIVAL_COST = 100;
	
	public SimSprite logo;
	public AnimationObject animLogo;
	
	/// <summary>
	/// Only StandBy accepts a new flow; callbacks write this field and Update acts on it on the
	/// next frame.
	/// </summary>
	private ContinueState state = ContinueState.StandBy;

	
	void Start()
	{
		SetVisible(false);
	}
	
	// 実行したら表示する.
	public void ShowContinuePanel()
	{
		// Calls made while a flow is running are ignored, so the defeat is logged once per flow.
		if( state == ContinueState.StandBy )
		{
			AnalyticsManager.MissionDefeated();
			state = ContinueState.Start;	
		}
	}
	
	public bool IsVisible
	{
		get
		{
			// True for the whole flow, from the request until Update handles GotoContinue or
			// GotoGameOver, even before the logo is shown.
			return (state != ContinueState.StandBy);
		}
	}
	
	void Update()
	{
		switch(state)
		{
		case ContinueState.StandBy:	break;
		case ContinueState.WaitCallBack:  break;
		case ContinueState.Start:	// スタート.
			state = ContinueState.WaitCallBack;
			// Owned revival items come first; otherwise the coin dialog opens when the balance
			// covers REVIVAL_COST or the store can take payments, so 40 coins with payments
			// possible still gets the coin dialog, and with neither the player is told that
			// purchases are not possible.
			if(MissionGlobal.Mission.RevivalMedicine > 0) 
			{
				_StartUseRevivalMedicine();
			} 
			else if (PlayerDataUtility.PlayerParameter.RainbowCoin >= REVIVAL_COST)
			{
				_ShowBuyCoinDialog();
			}
			else
			{
				bool canMakePayments = Binding.Instance.CanMakePayments();
				if(canMakePayments)
				{
					_ShowBuyCoinDialog();
				}
				else
				{
					_StartCouldNotMakePayments();
				}
			}
			break;
		case ContinueState.ServerUseRevivalMedicine:
			state = ContinueState.WaitCallBack;
			_ServerConnectUseRevivalMedicine();
			break;
		case ContinueState.StartBuyCoin:
			state = ContinueState.WaitCallBack;
			// Repeats the Start test: enough coins or a usable store leads to _StartBuyCoin, which
			// then picks a server purchase or a store purchase.
			if (PlayerDataUtility.PlayerParameter.RainbowCoin >= REVIVAL_COST)
			{
				_StartBuyCoin();
			} 
			else
			{
				bool canMakePayments = Binding.Instance.CanMakePayments();
				if(canMakePayments)
				{
					_StartBuyCoin();
				}
				else
				{
					_StartCouldNotMakePayments();
				}
			}
			break;
		case ContinueState.UpdateUserDataBeforeContinue:
			state = ContinueState.WaitCallBack;
			// Both refresh steps set their own state again on failure, so Update calls them again
			// on the next frame until the server succeeds.
			_UpdateUserDataBeforeContinue();
			break;
		case ContinueState.ErrorUpdateUserData:
			state = ContinueState.WaitCallBack;
			_ErrorUpdateUserData();
			break;
		case ContinueState.ConfirmExit:
			state = ContinueState.WaitCallBack;
			_ShowConfirmExitDialog();
			break;
		case ContinueState.GotoContinue:
			// Going back to StandBy before the ending lets a later defeat start a new flow and
			// makes IsVisible false.
			state = ContinueState.StandBy;
			_ContinueGame();
			break;
		case ContinueState.GotoGameOver:
			state = ContinueState.StandBy;
			_GameOver();
			break;
		}
	}
	
	private void _StartCouldNotMakePayments()
	{
		// Yes leads to the exit confirmation, while No starts the choice again from Start.
		ModalDialog.ResponseParameter param = new ModalDialog.ResponseParameter(
				ModalDialog.Button.YesNo,
				StaticMessage.GetMessage("$_MISSION_CONTINUE_NOT_MAKEPAYMENT_ANDROID_MSG"),
				StaticMessage.GetMessage("$_MISSION_CONTINUE_NOT_MAKEPAYMENT_YES"),
				StaticMessage.GetMessage("$_MISSION_CONTINUE_NOT_MAKEPAYMENT_NO"),
				CallBack_StartCouldNotMakePayments_Yes,
				CallBack_StartCouldNotMakePayments_No);
		ShowDialog(param);
	}
	public void CallBack_StartCouldNotMakePayments_Yes()
	{
		state = ContinueState.ConfirmExit;	
	}
	public void CallBack_StartCouldNotMakePayments_No()
	{
		state = ContinueState.Start;
	}
	
	private void _StartUseRevivalMedicine()
	{
		ModalDialog.ResponseParameter param = new ModalDialog.ResponseParameter(
				ModalDialog.Button.YesNo,
				string.Format(StaticMessage.GetMessage("$_MISSION_CONTINUE_REVIVAL_MEDICINE_MSG"), PlayerDataUtility.PlayerParameter.RevivalMedicine.ToString()),
				StaticMessage.GetMessage("$_MISSION_CONTINUE_REVIVAL_MEDICINE_YES"),
				StaticMessage.GetMessage("$_MISSION_CONTINUE_REVIVAL_MEDICINE_NO"),
				CallBack_StartUseRevivalMedicine_Yes,
				CallBack_StartUseRevivalMedicine_No);
		ShowDialog(param);
	}
	public void CallBack_StartUseRevivalMedicine_Yes()
	{
		state = ContinueState.ServerUseRevivalMedicine;
	}
	public void CallBack_StartUseRevivalMedicine_No()
	{
		state = ContinueState.ConfirmExit;
	}
	private void _ServerConnectUseRevivalMedicine()
	{
		MessageUseItemRequest request = new MessageUseItemRequest(200);
		// The request is queued with its handler and sent by PostRequest; success goes on to
		// refresh player data before continuing, any other result goes to ErrorUpdateUserData,
		// which reloads data and returns to Start.
		NetworkManager.Controller.AddRequest(request, delegate(Dorbetor.PELRILIO.DragonFever.Protocol.BaseMessage _response) {
			MessageUseItemResponse response = _response as MessageUseItemResponse;
			if(response.Result == ResultCode.SUCCESS) {
				state = ContinueState.UpdateUserDataBeforeContinue;
			}
			else {
				state = ContinueState.ErrorUpdateUserData;
			}
		});
		NetworkManager.Controller.PostRequest();
		
	}
	
	private void _ShowBuyCoinDialog()
	{
		// Each offer is logged as OFFERED here and as ACCEPTED or DECLINED by the callbacks.
		AnalyticsManager.RevivalOffer(AnalyticsManager.Offer.OFFERED);
		ModalDialog.ResponseParameter param = new ModalDialog.ResponseParameter(
				ModalDialog.Button.YesNo,
				string.Format(StaticMessage.GetMessage("$_MISSION_CONTINUE_RAINBOW_COIN_MSG"),
							CommonUtils.FormatPrice(REVIVAL_COST, "$_RAINBOW_COIN"),
							CommonUtils.FormatPrice(PlayerDataUtility.PlayerParameter.RainbowCoin, "$_RAINBOW_COIN") ),
				StaticMessage.GetMessage("$_MISSION_CONTINUE_RAINBOW_COIN_YES"),
				StaticMessage.GetMessage("$_MISSION_CONTINUE_RAINBOW_COIN_NO"),
				CallBack_ShowBuyCoinDialog_Yes,
				CallBack_ShowBuyCoinDialog_No);
		ShowDialog(param);
	}
	public void CallBack_ShowBuyCoinDialog_Yes()
	{
		AnalyticsManager.RevivalOffer(AnalyticsManager.Offer.ACCEPTED);
		state = ContinueState.StartBuyCoin;
	}
	public void CallBack_ShowBuyCoinDialog_No()
	{
		AnalyticsManager.RevivalOffer(AnalyticsManager.Offer.DECLINED);
		state = ContinueState.ConfirmExit;
	}
	
	private void _StartBuyCoin()
	{
		// With enough coins the purchase goes to the server; otherwise shop data is loaded and the
		// first store charge product is offered.
		if(PlayerDataUtility.PlayerParameter.RainbowCoin >= REVIVAL_COST)
		{
			_BuyRevivalMedicine(0);	// ダミー.
		} 
		else
		{
			ShopManager.WithShopData(_ShowAppleDialog);
		}
		
	}
	
	private void _ShowAppleDialog(MessageGetShopItemListResponse shopItems, MessageGetScChargeListResponse scChargeList)
	{
		// A missing, failed or empty charge list sends the flow back to Start to choose again.
		if(scChargeList == null || scChargeList.Result != ResultCode.SUCCESS || scChargeList.ScChargeInfos.Count < 1)
		{
			state = ContinueState.Start;
			return;
		}
		
		string productId = scChargeList.ScChargeInfos[0].ProductId;
		NativeObserver.Instance.BuyProduct(productId, CallBack_ShowAppleDialog_Success, CallBack_ShowAppleDialog_Error, CallBack_ShowAppleDialog_Error);
		
	}
	public void CallBack_ShowAppleDialog_Success(int scValue)
	{
		// After a store purchase the player data is reloaded through _ErrorUpdateUserData, which
		// on success returns to Start, where the new coin balance is checked again.
		state = ContinueState.ErrorUpdateUserData;
	}
	public void CallBack_ShowAppleDialog_Error()
	{
		state = ContinueState.Start;
	}
	
	private void _BuyRevivalMedicine(int scValue)
	{
		// サーバープロトコルで.
		MessageBuyServiceRequest request = new MessageBuyServiceRequest(1);
		// On success the purchase is logged with REVIVAL_COST and player data is refreshed before
		// continuing; any other result goes to ErrorUpdateUserData.
		NetworkManager.Controller.AddRequest(request, delegate(Dorbetor.PELRILIO.DragonFever.Protocol.BaseMessage _response) {
			MessageBuyServiceResponse response = _response as MessageBuyServiceResponse;
			if(response.Result == ResultCode.SUCCESS) {
				AnalyticsManager.ConsumablePurchaseCompleted(200, 1, REVIVAL_COST);
				state = ContinueState.UpdateUserDataBeforeContinue;
			}
			else {
				state = ContinueState.ErrorUpdateUserData;
			}
		});
		NetworkManager.Controller.PostRequest();
	}
	
	private void _UpdateUserDataBeforeContinue()
	{
		// Analytics.
		AnalyticsManager.ItemUsed(200);
		
		// Success moves to GotoContinue; failure sets this state again, so the refresh and the
		// ItemUsed log both repeat on the next frame.
		PlayerUpdater.AddParameterAndResources(delegate(bool success) {
			if(success)
			{
				CallBack_UpdateUserDataBeforeContinue_Success();
			}
			else
			{
				CallBack_UpdateUserDataBeforeContinue_Error();
			}
		});
		NetworkManager.Controller.PostRequest();
	}
	public void CallBack_UpdateUserDataBeforeContinue_Success()
	{
		state = ContinueState.GotoContinue;
	}
	public void CallBack_UpdateUserDataBeforeContinue_Error()
	{
		state = ContinueState.UpdateUserDataBeforeContinue;
	}
	
	private void _ShowDummyBuyDialog()
	{
		ModalDialog.ResponseParameter param = new ModalDialog.ResponseParameter(
				"Apple dummy",
				CallBack_ShowDummyBuyDialog_Yes,
				CallBack_ShowDummyBuyDialog_No);
		ShowDialog(param);
	}
	public void CallBack_ShowDummyBuyDialog_Yes()
	{
		state = ContinueState.GotoContinue;
	}
	public void CallBack_ShowDummyBuyDialog_No()
	{
		state = ContinueState.ConfirmExit;
	}
	
	/** エラーだから、やり直す.
	 */
	private void _ErrorUpdateUserData()
	{
		// サーバープロトコルで.
		PlayerUpdater.AddParameterAndResources(delegate(bool success) {
			// Success returns to Start so the choice is made again with fresh data; failure
			// retries on the next frame.
			if(success) {
				state = ContinueState.Start;
			}
			else {
				state = ContinueState.ErrorUpdateUserData;
			}
		});
		NetworkManager.Controller.PostRequest();
	}
	
	/** 本当にゲームオーバーで良いですか?
	 */
	private void _ShowConfirmExitDialog()
	{
		// The labels are swapped together with the callbacks, so the button showing
		// $_MISSION_END_YES still calls the Yes handler and ends the game, while the other returns
		// to Start.
		ModalDialog.ResponseParameter param = new ModalDialog.ResponseParameter(
				ModalDialog.Button.YesNo,
				StaticMessage.GetMessage("$_MISSION_END_MSG"),
				StaticMessage.GetMessage("$_MISSION_END_NO"),
				StaticMessage.GetMessage("$_MISSION_END_YES"),
				CallBack_ShowConfirmExitDialog_No,	// Noと逆.
				CallBack_ShowConfirmExitDialog_Yes);
		ShowDialog(param);
	}
	public void CallBack_ShowConfirmExitDialog_Yes()
	{
		state = ContinueState.GotoGameOver;
	}
	public void CallBack_ShowConfirmExitDialog_No()
	{
		state = ContinueState.Start;
	}
	
	/* ゲームをコンティニューする.
	 * （携帯ゲームのノリで、ここで回復アイテムを使ってゲームを継続する）
	 */
	private void _ContinueGame()
	{
		// Analytics
		AnalyticsManager.MissionContinued();
		
		MissionGlobal.Log.Log("ContinueGame");
		MissionGlobal.Mission.MyMonsterTeam.FullHP();
		
		// チャンスを与える.
		System.Collections.Generic.List<MonsterPanel2D> panels = MissionGlobal.Stage.GUI2D.MonsterPanels;
		// Any monster left with zero skills gets one, its panel is synced and the auditor records
		// a skill box.
		for(int i=0; i<panels.Count; i++)
		{
			MonsterInfo info = panels[i].GetMonsterInfo();
			if(info.GetSkillNum() == 0)
			{
				info.SetSkillNum(1);
				panels[i].SyncSkillNum();
				MissionGlobal.Auditor.SkillBox.OnGetSkillBox();
			}
		}
		
		// 所持リーダースキルをリセットする.
		MissionGlobal.Attack.ForceCancel();
		MissionGlobal.LeaderSkill.OnContinue();
		MissionGlobal.Mission.DroppedChanceBox = false;	// チャンスボックスフラグを戻して再度、与えられるようにする.
		
		// 回復エフェクトを表示する.
		MissionGlobal.Stage.GUI2D.EffectObjectPool.PutHealEffect( MissionGlobal.Mission.MyMonsterTeam.GetHPMax() );
		
		// ランダムに落とす.
		CoinFallSkill.DropRandom(30);
		
		// しばらく、ダメージを受けない.
		MissionGlobal.Attack.NoDamageTime = 2.0f;
		
		// Sent after HP, skills and flags are restored, so receivers of OnContinue already see
		// those values.
		MissionMessageProxy.SendToAll(MissionMessage.OnContinue, null);
		
		// コンテニューパネルを閉じる.
		SetVisible(false);
		MissionGlobal.Main.PauseGame(false);
	}
	
	private void _GameOver()
	{
		SetVisible(false);
		MissionGlobal.Controller.ForceToGameOver();
		MissionGlobal.Main.PauseGame(false);
	}
	
	private void SetVisible(bool visible)
	{
		logo.gameObject.SetActive(visible);
	}
	
	/// <summary>
	/// Every dialog opens through here, so each one pauses the game and shows the animated logo;
	/// only _ContinueGame and _GameOver unpause it.
	/// </summary>
	private void ShowDialog(ModalDialog.ResponseParameter param)
	{
		MissionGlobal.Stage.SE.Play(12);
		MissionGlobal.Main.PauseGame(true);
		SetVisible(true);
		animLogo.StartAnimation(AnimationObject.SimpleBig);
		ModalDialog.Small.Open(param);
	}
	
	public enum ContinueState
	{
		StandBy,				// 待機中.
		WaitCallBack,			// コールバックを待つ状態に入っている.ダイアログなど.
		
		/// <summary>
		/// The choice state, to which declines, store errors and data reloads return.
		/// </summary>
		Start,
		ServerUseRevivalMedicine,
		
		StartBuyCoin,
		BuyCoinAppleDialog,
		
		UpdateUserDataBeforeContinue,
		ConfirmExit,
		ErrorUpdateUserData,
		GotoContinue,
		GotoGameOver
	}
}
