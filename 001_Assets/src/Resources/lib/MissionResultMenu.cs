/*
 * Shows the result of a finished mission. On start it snapshots the player's caps, sends the
 * mission outcome to the server, and, once the finish response and a full status refresh arrive,
 * builds monster icons and queues result dialogs. Either a normal or a party finish response is
 * stored, and the small getter methods read whichever one is set, so later code need not tell them
 * apart. Setup then runs the UpdateStatusDirection coroutine, which animates experience, coins,
 * time and jewels before opening the dialogs. Taps go through OnButton, which takes the next jewel
 * stage from the sequence queue, and through OnJewelBreakButton; once the queue is empty,
 * ProceedToMenu picks the next scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;

/// <summary>
/// ミッション結果表示
/// </summary>
public class MissionResultMenu : AbstractMissionResultMenu
{
	// ジュエル入手
	public GameObject MenuBase;
	/// <summary>
	/// Count-up targets that UpdateStatusDirection fills with the mission's red and blue jewel
	/// totals.
	/// </summary>
	public SpriteText RedJewelText;
	public SpriteText BlueJewelText;
	public GameObject ConfirmButton;
	/// <summary>
	/// Panel for the ordinary jewel stage; it is parked at MenuVector.standbyPos and hidden until
	/// ViewGetJewel moves it to the origin.
	/// </summary>
	public GameObject JewelBonusPanel;
	public GameObject bonuslogo;
	public GameObject bonusText;
	public GameObject breakButton;
	/// <summary>
	/// Jewel slots indexed alongside GetMonsters: slot i becomes the parent of the icon built from
	/// the i-th monster in the response.
	/// </summary>
	public GameObject[] GetJewel;
	/// <summary>
	/// Built in CallbackAfterUpdatePlayerAllStatus only when the jewel stage is queued, otherwise
	/// left null, which ViewYellowJewel checks for.
	/// </summary>
	private MonsterIconButton[] GetMonsters;
	// クリアボーナス入手
	public GameObject JewelCompBonusPanel;
	public GameObject completebonuslogo;
	public GameObject completebonusText;
	public GameObject GetYellowJewel;
	public GameObject compBreakButton;
	/// <summary>
	/// A single reference: with several bonus monsters each loop iteration overwrites it, so later
	/// code shows and breaks only the icon built last.
	/// </summary>
	private MonsterIconButton GetBonusMonster;
	// モンスターアイコン
	public GameObject monstericonbutton;
	/// <summary>
	/// Prefab instantiated once per broken jewel in OnJewelBreakButton.
	/// </summary>
	public EffectJewelBreak effectjewelbreak;
	/// <summary>
	/// Extra effect prefab, instantiated only for revealed monsters with Rarity 5 or more.
	/// </summary>
	public GetRareMonster getRareMonster;
	// その他
	public SimSprite rankupLogo;
	public SimSprite friendbonusLogo;
	public SimSprite areacompleteLogo;
	public SimSprite missionfailedLogo;
	public SimSprite feverTime;
	public GameObject helperPanel;
	public GameObject friendListItem;
	
	// ミッション終了時のレスポンス
	private MessageSetMissionFinishResponse messageResponse;
	/// <summary>
	/// At most one of messageResponse and messagePartyResponse is non-null, because each finish
	/// callback clears the other one.
	/// </summary>
	private MessageSetPartyMissionFinishResponse messagePartyResponse;
	/// <summary>
	/// Gold coin entry taken from the response's GetResources; when there is none it stays null and
	/// the coin animation is skipped.
	/// </summary>
	private MessageResourceInfo goldCoinInfo;

	/// <summary>
	/// An empty string means there is no next area: IsFirstAreaCompleted and ProceedToMenu both
	/// test for it, and party responses always leave it empty.
	/// </summary>
	private string nextAreaName = string.Empty;
	
	//しとめライズアップ用データ
	private int oldCostMax;
	/// <summary>
	/// Read in DoStart before the status refresh, so RankUpDialogOpen can compare these old caps
	/// with the refreshed PlayerParameter values.
	/// </summary>
	private int oldStaminaMax;
	private int oldRank;
	private int oldExp;
	private int oldPvpCost;
	private int oldPvpRounds;

	// レイド発見
	private bool foundRaid;

	// フレンドリクエストボタン押下したら後のフレンド情報取得を抑止するためのフラグ
	private bool friendRequest = false;
	
	//クリア後の表示シーケンス管理
	private State state;
	
	//ビカビカ表示させる
	private bool turnOnOffFlag;
	
	//フィーバー用のフラグ
	private bool isFeverEvent;
	/// <summary>
	/// Set from ResultBits by the finish callbacks and read by the fever dialog and by the FeverUp
	/// check in UpdateStatusDirection.
	/// </summary>
	private bool isFeverStart;
	private bool isFever;
	
	//フレンド用のフラグ
	private bool isFriend;
	
	//ボーナス用のフラグ
	private bool isBonus;

	//パパーミッションクリアフラグ
	private bool partymissionClear;

	//ダイアログの表示が終わったかどうか
	private bool buttonEnable = true;
	
	//状態管理用の変数
	private Queue<State> sequence = new Queue<State>();

	/// <summary>
	/// 状態
	/// </summary>
	private enum State
	{
		/// <summary>
		/// Enqueued before BonusJewel within the same callback, so when both apply the ordinary
		/// jewels are revealed first.
		/// </summary>
		Jewels,
		BonusJewel,
	}

	/// <summary>
	/// 開始時の処理
	/// </summary>
	protected override void DoStart()
	{
		// Hides the jewel slots, panels, buttons and record markers, so nothing is shown until
		// later steps enable it.
		DeactivateAllObjects();

		PlayerParameter param = PlayerDataUtility.PlayerParameter;
		oldCostMax = param.CostMax;
		oldStaminaMax = param.StaminaMax;
		oldRank = param.Rank;
		// Stores Exp minus the next_exp value of the current rank's row; this pair of oldRank and
		// oldExp is the starting point handed to ExpBar.ExpBarMove.
		oldExp = param.Exp - DataTableUtility.GetPlayerRankData( oldRank ).next_exp;
		oldPvpCost = param.MaxPvpCost;
		oldPvpRounds = param.MaxPvpRounds;
		
		// Without mission data no request is sent and no callback ever runs, so the screen stays
		// in the hidden state set above.
		if ( missionData != null )
		{
			MissionResultInfo result = missionData.Result;
			// Only positive counts become entries, so a mission with no coins and no jewels sends
			// two empty lists.
			List<MessageResourceInfo> resourceInfo = GetResourceInfo( result );
			List<MessageMissionItemInfo> missionItemInfo = GetMissionItemInfo( result );

			if ( missionData.MissionInfo.IsPartyEvent )
			{
				// Accomplishment and skill use are sent as 1/0 flags; the skill flag records only
				// whether any skill was used, not how many.
				MessageSetPartyMissionFinishRequest request = new MessageSetPartyMissionFinishRequest( missionData.MissionInfo.Certify, result.MissionAccomplished ? 1 : 0, resourceInfo, missionItemInfo, result.UsedSkillId.Count > 0 ? 1 : 0, result.DefeatedMonsterId.Count, result.ElapsedTimeToMilliseconds, result.ClearRoundNo );
				// Party missions use the party request and callback; both requests take the same
				// argument list.
				NetworkManager.Controller.AddRequest( request, CallbackAfterSetPartyMissionFinish );
			}
			else
			{
				MessageSetMissionFinishRequest request = new MessageSetMissionFinishRequest( missionData.MissionInfo.Certify, result.MissionAccomplished ? 1 : 0, resourceInfo, missionItemInfo, result.UsedSkillId.Count > 0 ? 1 : 0, result.DefeatedMonsterId.Count, result.ElapsedTimeToMilliseconds, result.ClearRoundNo );
				NetworkManager.Controller.AddRequest( request, CallbackAfterSetMissionFinish );
			}
			// True only for a cleared party mission; it routes UpdateStatusDirection and the
			// rank-up dialog callback to PartyMissionPanelDialogOpen.
			partymissionClear = missionData.MissionInfo.IsPartyEvent && missionData.Result.MissionAccomplished;
			// Queued after the finish request; its callback builds the screen only if the finish
			// callback has already stored a response.
			PlayerUpdater.AddRequestAllStatus( CallbackAfterUpdatePlayerAllStatus );
			
			// Posts every queued request at once; the finish callback and then the status callback
			// do the rest of the setup.
			NetworkManager.Controller.PostRequest();
		}
	}
	
	/// <summary>
	/// パーティーミッション成功完了後の処理
	/// </summary>
	private void CallbackAfterSetPartyMissionFinish( BaseMessage _response )
	{
		MessageSetPartyMissionFinishResponse response = _response as MessageSetPartyMissionFinishResponse;
		// A failed or mistyped response takes the else branch, which leaves both response fields
		// null.
		if ( response != null && response.Result == ResultCode.SUCCESS )
		{
			messageResponse = null;
			messagePartyResponse = response;
			// Picks the first GOLD_COIN resource, or null if there is none.
			goldCoinInfo = messagePartyResponse.GetResources.Find( ( MessageResourceInfo obj ) => { return obj.ResType == ConstResourceType.GOLD_COIN; } );
			// Bit 2 is not read for party missions, so foundRaid is false here and ProceedToMenu
			// never takes the raid path for them.
			foundRaid = false;
			// ResultBits 3 to 7 set isFeverEvent, isFeverStart, isFever, isFriend and isBonus, in
			// that order.
			isFeverEvent = BitUtility.Test( response.ResultBits, 3 );
			isFeverStart = BitUtility.Test( response.ResultBits, 4 );
			isFever = BitUtility.Test( response.ResultBits, 5 );
			isFriend = BitUtility.Test( response.ResultBits, 6 );
			isBonus = BitUtility.Test( response.ResultBits, 7 );
			nextAreaName = string.Empty;
		}
		else
		{
			// Because both responses are cleared, IsReceivedResponse becomes false; the status
			// callback then returns early, and only the confirm button is shown.
			messageResponse = null;
			messagePartyResponse = null;
			ConfirmButton.SetActive( true );
		}
	}
	
	/// <summary>
	/// ミッション成功完了後の処理
	/// </summary>
	private void CallbackAfterSetMissionFinish( BaseMessage _response )
	{
		MessageSetMissionFinishResponse response = _response as MessageSetMissionFinishResponse;
		if ( response != null && response.Result == ResultCode.SUCCESS )
		{
			messageResponse = response;
			messagePartyResponse = null;
			goldCoinInfo = messageResponse.GetResources.Find( ( MessageResourceInfo obj ) => { return obj.ResType == ConstResourceType.GOLD_COIN; } );
			// Bit 2 sets foundRaid, which sends ProceedToMenu to the RaidBossEvent scene.
			foundRaid = BitUtility.Test( messageResponse.ResultBits, 2 );
			isFeverEvent = BitUtility.Test( response.ResultBits, 3 );
			isFeverStart = BitUtility.Test( response.ResultBits, 4 );
			isFever = BitUtility.Test( response.ResultBits, 5 );
			isFriend = BitUtility.Test( response.ResultBits, 6 );
			isBonus = BitUtility.Test( response.ResultBits, 7 );
			nextAreaName = messageResponse.NextAreaName;
		}
		else
		{
			messageResponse = null;
			messagePartyResponse = null;
			ConfirmButton.SetActive( true );
		}
	}

	/// <summary>
	/// レスポンスを受信済みかどうか
	/// </summary>
	private bool IsReceivedResponse()
	{
		if ( messageResponse != null || messagePartyResponse != null )
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// レスポンスから獲得モンスターを取得する
	/// </summary>
	private List<MessageMissionGetMonsterInfo> GetMonstersFromResponse()
	{
		// The normal response takes priority; null comes back when neither response is stored.
		if ( messageResponse != null )
		{
			return messageResponse.GetMonsters;
		}
		else if(messagePartyResponse != null )
		{
			return messagePartyResponse.GetMonsters;
		}
		
		return null;
	}
	
	/// <summary>
	/// レスポンスからボーナスモンスターを取得する
	/// </summary>
	private List<MessageMissionGetMonsterInfo> GetBonusMonstersFromResponse()
	{
		if ( messageResponse != null )
		{
			return messageResponse.GetBonusMonsters;
		}
		else if(messagePartyResponse != null )
		{
			return messagePartyResponse.GetBonusMonsters;
		}
		
		return null;
	}
	
	/// <summary>
	/// レスポンスから上昇ランク数を取得する
	/// </summary>
	private int GetAddRankNum()
	{
		if ( messageResponse != null )
		{
			return messageResponse.AddRank;
		}
		else if(messagePartyResponse != null )
		{
			return messagePartyResponse.AddRank;
		}
		

		return 0;
	}
	
	/// <summary>
	/// レスポンスからフレンド上限の増加数を取得する
	/// </summary>
	private int GetAddFriendMaxNum()
	{
		if ( messageResponse != null )
		{
			return messageResponse.AddFriendMax;
		}
		else if(messagePartyResponse != null )
		{
			return messagePartyResponse.AddFriendMax;
		}
		
		return 0;
	}
	
	/// <summary>
	/// レスポンスからエリアコンプリート報酬を取得する
	/// </summary>
	private List<MessageResourceInfo> GetAreaCompleteResources()
	{
		if ( messageResponse != null )
		{
			// Party missions get an empty list instead of null, so the Count check in the status
			// callback still works and simply skips the area block.
			return messageResponse.GetAreaCompleteResources;
		}
		else if(messagePartyResponse != null )
		{
			//パーティミッションには、エリアクリアするようなバカなマップが無い
			return new List<MessageResourceInfo>();
		}
		
		return null;
	}
	
	/// <summary>
	/// レスポンスから次のエリア名を取得する
	/// </summary>
	private string GetNextAreaName()
	{
		if ( messageResponse != null )
		{
			return messageResponse.NextAreaName;
		}
		else if(messagePartyResponse != null )
		{
			//パーティミッションには、エリアクリアするようなバカなマップが無い
			return string.Empty;
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// コイン獲得数が新記録かどうか
	/// </summary>
	private bool IsNewRecordCoin()
	{
		if ( messageResponse != null )
		{
			// Bit 0 of the normal response marks a new coin record; bit 1, read below, marks a new
			// clear time.
			return BitUtility.Test( messageResponse.ResultBits, 0 );
		}
		else if(messagePartyResponse != null )
		{
			//パーティミッションには、NEW!!が出す対象のものが無い
			return false;
		}
		
		return false;
	}
	/// <summary>
	/// クリアタイムが新記録かどうか
	/// </summary>
	private bool IsNewRecordClearTime()
	{
		if ( messageResponse != null )
		{
			return BitUtility.Test( messageResponse.ResultBits, 1 );
		}
		else if(messagePartyResponse != null )
		{
			//パーティミッションには、NEW!!が出す対象のものが無い
			return false;
		}
		
		return false;
	}
	


	/// <summary>
	/// フレンド数が上限かどうか
	/// </summary>
	private bool IsFriendMax()
	{
		if ( messageResponse != null )
		{
			// Bit 8, read from whichever response is set; when it is set, the friend request
			// dialog is not queued.
			return BitUtility.Test( messageResponse.ResultBits, 8 );
		}
		else if(messagePartyResponse != null )
		{
			return BitUtility.Test( messagePartyResponse.ResultBits, 8 );
		}
		
		return false;
	}

	/// <summary>
	/// レスポンス内でランキング情報を取得する。
	/// </summary>
	private List<MessageRankingEventInfo> GetRankingInfoFromResponse()
	{
		if ( messageResponse != null )
		{
			// Party missions give null ranking info, which is passed unchanged to
			// QueueRankingDialog.
			return messageResponse.RankInfo;
		}
		else if( messagePartyResponse != null )
		{
			return null;
		}
		
		return null;
	}

	/// <summary>
	/// プレーヤーデータの最新化応答処理（全ステータス取得）
	/// </summary>
	private void CallbackAfterUpdatePlayerAllStatus( bool success)
	{
		// If the finish request failed, neither response is stored, so the screen is never built
		// and Setup is not called.
		if ( ! IsReceivedResponse() )
		{
			return;
		}
		
		// Mission data is read through GameDataUtility here, not through the missionData field
		// used elsewhere.
		MissionResultInfo result = GameDataUtility.GetCurrentMissionData().Result;

		// 宝玉があったらジュエルシークエンスを登録
		List<MessageMissionGetMonsterInfo> monsters = GetMonstersFromResponse();
		// The jewel stage needs both reward monsters and at least one jewel; with monsters but no
		// jewels, no icons are built and GetMonsters stays null.
		if(monsters.Count > 0 )
		{
			if( result.BlueJewel > 0 || result.RedJewel > 0 )
			{
				sequence.Enqueue( State.Jewels );

				// Builds one icon per monster, index-aligned with GetJewel, so ViewGetJewel and
				// OnJewelBreakButton can reveal GetMonsters[i] under GetJewel[i].
				GetMonsters = new MonsterIconButton[monsters.Count];
				for(int i = 0 ; i < monsters.Count; i++)
				{
					int monsterId = monsters[i].Monster.MonsterId;
					int lv = monsters[i].Monster.Level;
					int exp = monsters[i].Monster.Exp;
					int sklv = monsters[i].Monster.SkillLevel;
					int leadsklv = monsters[i].Monster.LeaderSkillId;
					int leadskeff = monsters[i].Monster.LeaderSkillEffect;
					
					MonsterDetailDialog.ResponseParameter param = new MonsterDetailDialog.ResponseParameter();
					param.Button = MonsterDetailDialog.ButtonType.Close;
					param.Dialog = MonsterDetailDialog.DialogType.Monster;
					
					// The MonsterInfo is built from the response's monster fields with zero for
					// the remaining arguments, and Update is called before the icon or the detail
					// dialog uses it.
					MonsterInfo mInfo = new MonsterInfo(new MessageMonsterInfo(0L, monsterId, lv, exp, sklv, 0, leadsklv, leadskeff, 0L));
					mInfo.Update();
					param.MyMonsterInfo = mInfo;
					
					// Closing the detail dialog triggers nothing further.
					param.CloseButtonCallback = delegate (){
					};
					
					GameObject availableIcon = (GameObject)Instantiate(monstericonbutton);
					GetMonsters[i] = availableIcon.GetComponent<MonsterIconButton>();
					GetMonsters[i].SetupImages(mInfo);
					GetMonsters[i].SetDraggable(false);
					// param is declared inside the loop, so each delegate captures its own copy,
					// and tapping icon i opens the details of monster i.
					GetMonsters[i].buttonCallback = delegate(){
						MonsterDetailDialog.Instance.ShowDialog(param);
					};

					// Each icon is parented to its jewel slot, centred, and hidden until
					// OnJewelBreakButton breaks that jewel.
					GetMonsters[i].gameObject.transform.parent = GetJewel[i].gameObject.transform;
					GetMonsters[i].gameObject.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
					
					GetMonsters[i].gameObject.SetActive(false);

					AnalyticsManager.BenefitMonsterGranted(monsters[i].Monster, AnalyticsManager.BenefitSource.MISSION);
				}
			}
		}
		
		// 大宝玉があったらクリアボーナスシークエンスを登録
		List<MessageMissionGetMonsterInfo> bonusmonsters = GetBonusMonstersFromResponse();
		// Any bonus monster queues the BonusJewel stage, whatever the jewel counts are.
		if(bonusmonsters.Count > 0 )
		{
			sequence.Enqueue( State.BonusJewel );
			
			// Every entry gets an icon under GetYellowJewel, but only the icon from the last entry
			// is kept in GetBonusMonster.
			foreach(MessageMissionGetMonsterInfo item in bonusmonsters)
			{
				int monsterId = item.Monster.MonsterId;
				int lv = item.Monster.Level;
				int exp = item.Monster.Exp;
				int sklv = item.Monster.SkillLevel;
				int leadsklv = item.Monster.LeaderSkillId;
				int leadskeff = item.Monster.LeaderSkillEffect;
				
				MonsterDetailDialog.ResponseParameter param = new MonsterDetailDialog.ResponseParameter();
				param.Button = MonsterDetailDialog.ButtonType.Close;
				param.Dialog = MonsterDetailDialog.DialogType.Monster;
				
				MonsterInfo mInfo = new MonsterInfo(new MessageMonsterInfo(0L, monsterId, lv, exp, sklv, 0, leadsklv, leadskeff, 0L));
				mInfo.Update();
				param.MyMonsterInfo = mInfo;
				
				param.CloseButtonCallback = delegate (){
				};
				
				GameObject availableIcon = (GameObject)Instantiate(monstericonbutton);
				GetBonusMonster = availableIcon.GetComponent<MonsterIconButton>();
				GetBonusMonster.SetupImages(mInfo);
				GetBonusMonster.SetDraggable(false);
				GetBonusMonster.buttonCallback = delegate(){
					MonsterDetailDialog.Instance.ShowDialog(param);
				};
				
				GetBonusMonster.gameObject.transform.parent = GetYellowJewel.gameObject.transform;
				GetBonusMonster.gameObject.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
				
				GetBonusMonster.gameObject.SetActive(false);

				AnalyticsManager.BenefitMonsterGranted(item.Monster, AnalyticsManager.BenefitSource.MISSION_BONUS);
			}
		}
		
		// エリアコンプリートボーナス有り
			List<MessageResourceInfo> areaCompleteResource = GetAreaCompleteResources();
			// For party missions these give an empty list and an empty name, so the block below
			// only runs for normal missions.
			string next = GetNextAreaName();
		if(areaCompleteResource.Count > 0)
		{
			// The text is a header, then one reward line per resource, then either the new area
			// name or the end-of-areas message, each separated by blank lines.
			StringBuilder message = new StringBuilder();
			message.Append(StaticMessage.GetMessage("$_MISSION_RESULT_AREACOMPLETE"));
			message.Append("\n\n");
			foreach( MessageResourceInfo res in areaCompleteResource )
			{
				message.Append(string.Format( StaticMessage.GetMessage("$_MISSION_RESULT_AREACOMPLETE_REWARD"), CommonUtils.FormatPrice(res.Num, res.ResType)));
				message.Append("\n\n");
				
				AnalyticsManager.BenefitGranted(res.ResType, res.Num, AnalyticsManager.BenefitSource.AREA_BONUS);
			}
			if ( string.IsNullOrEmpty( next ) == false )
			{
				message.Append(string.Format( StaticMessage.GetMessage("$_MISSION_RESULT_AREACOMPLETE_NEWAREA"), next ));
			}
			else
			{
				message.Append(StaticMessage.GetMessage("$_MISSION_RESULT_AREACOMPLETE_END" ));
			}
			
			QueueResultDialog(ModalDialogResult.logoType.areacomplete, message.ToString(), true, 24 );
		}

		// フィーバータイム
		if(isFeverStart)
		{
			// With isFriend, the dialog also carries the $_FEVER_INFO text and GreetingDialog as
			// its callback; otherwise its callback is OpenNextDialog.
			StringBuilder message = new StringBuilder();
			ModalDialog.ResponseParameter param;
			
			message.AppendLine(StaticMessage.GetMessage("$_MISSION_RESULT_FEVERTIME_START" ));
			
			if(isFriend)
			{
				message.AppendLine();
				message.AppendLine(StaticMessage.GetMessage("$_MISSION_RESULT_FEVERTIME_GREETING" ));
				param = new ModalDialog.ResponseParameter(message.ToString(), StaticMessage.GetMessage("$_FEVER_INFO"), GreetingDialog );
			}
			else
			{
				param = new ModalDialog.ResponseParameter( message.ToString(), OpenNextDialog );
			}
			QueueResultDialog(new ResultDialog(
											   ModalDialogResult.logoType.fevertime,
											   param,
											   true,
											   24 )
							  );
		}

		// ミッション失敗
		if(!result.MissionAccomplished)
		{
			// Queued whenever the mission was not accomplished, including for party missions.
			QueueMissionFailedDialog( "$_MISSION_RESULT_MISSIONFAILED" );
		}
		
		// フレンド申請
		if ( MessageCacheData.Helper != null
			&& MessageCacheData.Helper.IsFriend == 0
			&& ! IsFriendMax() )
		{
			// Offered only when a helper was used, the helper is not yet a friend (IsFriend == 0),
			// and IsFriendMax is false.
			StringBuilder message = new StringBuilder();
			message.Append( StaticMessage.GetMessage( "$_MISSION_RESULT_FRIENDREQUEST" ) );
			message.Append( "\n" );
			// InitFriend == 1 selects the alternate second line; any other value uses the common
			// text.
			if ( MessageCacheData.Helper.InitFriend == 1 )
			{
				message.Append( StaticMessage.GetMessage( "$_MISSION_RESULT_FRIENDREQUEST_HATSUTOMO" ) );
			}
			else
			{
				message.Append( StaticMessage.GetMessage( "$_MISSION_RESULT_FRIENDREQUEST_COMMON" ) );
			}
			string friendRequestMessage = message.ToString();
			
			// Yes goes to OnFriendRequestYesButton, and No simply continues with OpenNextDialog.
			QueueResultDialog( new ResultDialog( MessageCacheData.Helper, new ModalDialog.ResponseParameter(
				ModalDialog.Button.YesNo,
				friendRequestMessage,
				StaticMessage.GetMessage( "$_FRIEND_REQUEST" ),
				StaticMessage.GetMessage( "$_CANCEL" ),
				OnFriendRequestYesButton,
				OpenNextDialog
				) ) );
		}

		//ランキング
		QueueRankingDialog(GetRankingInfoFromResponse());
		
		// By this point a response is stored, so Setup takes its animation branch.
		Setup ();
	}

	/// <summary>
	/// アクティブ状態を全て無効化する
	/// </summary>
	private void DeactivateAllObjects()
	{
		// Every slot is hidden, not only the ones this mission will use.
		foreach(GameObject go in GetJewel)
			go.SetActive(false);
		
		Button.SetActive(false);
		ConfirmButton.SetActive(false);
		breakButton.SetActive(false);
		compBreakButton.SetActive(false);

		ClearIcon.SetActive(false);
		
		// Both jewel panels are parked at the standby position and hidden; ViewGetJewel and
		// ViewYellowJewel move them to the origin when they are needed.
		JewelCompBonusPanel.transform.localPosition = MenuVector.standbyPos;
		JewelCompBonusPanel.SetActive(false);
		JewelBonusPanel.transform.localPosition = MenuVector.standbyPos;
		JewelBonusPanel.SetActive(false);
		
		NewRecordCoin.SetActive(false);
		NewRecordTime.SetActive(false);
		FeverUp.SetActive(false);
	}
	
	/// <summary>
	/// ミッションリザルトデータから、リザルト通信のためのリソース情報へ変換
	/// </summary>
	private List<MessageResourceInfo> GetResourceInfo( MissionResultInfo result )
	{
		// Example: GoldCoin 30, PurpleCoin 0 and PvpCoin 5 give two entries, (101, 30) and (106,
		// 5); zero or negative counts are left out.
		List<MessageResourceInfo> resources = new List<MessageResourceInfo>();
		
		if ( result.GoldCoin > 0 )
		{
			resources.Add( new MessageResourceInfo( 101, result.GoldCoin ) );	// ゴールドミッション
		}
		if ( result.PurpleCoin > 0 )
		{
			resources.Add( new MessageResourceInfo( 102, result.PurpleCoin ) );	// パープルミッション
		}
		if ( result.PvpCoin > 0 )
		{
			resources.Add( new MessageResourceInfo( 106, result.PvpCoin ) );	// バトルコイン
		}
		
		return resources;
	}
	
	/// <summary>
	/// ミッションリザルトデータから、リザルト通信のためのアイテム情報へ変換
	/// </summary>
	private List<MessageMissionItemInfo> GetMissionItemInfo( MissionResultInfo result )
	{
		// Example: BlueJewel 2 and RedJewel 0 give a single entry, (1, 2).
		List<MessageMissionItemInfo> items = new List<MessageMissionItemInfo>();
		
		if ( result.BlueJewel > 0 )
		{
			items.Add( new MessageMissionItemInfo( 1, result.BlueJewel ) );	// 青ジュエル
		}
		if ( result.RedJewel > 0 )
		{
			items.Add( new MessageMissionItemInfo( 2, result.RedJewel ) );	// 赤ジュエル
		}
		
		return items;
	}

	/// <summary>
	/// 仕上げ
	/// </summary>
	private void Setup()
	{
		// 画面を初期化する
		if ( missionData != null && IsReceivedResponse() )
		{
			MissionResultInfo result = missionData.Result;

			PlayerParameter param = PlayerDataUtility.PlayerParameter;
			// Update is called on the player parameters before the name, timer and experience bar
			// read them.
			param.Update();

			SetMissionName( missionData.MissionInfo.ViewName );
			if ( result.MissionAccomplished == true )
			{
				// For cleared missions the timer text starts at 0; AnimateTime later shows the
				// clear time.
				SetTimerText( 0, false );
			}
			
			// 演出を開始
			ExpBar.open = RankUpDialogOpen;
			StartCoroutine( UpdateStatusDirection() );
		}
		else
		{
			// ここに来たら問題。でも怖いのでトップメニューに戻しておく。
			SceneLoader.Instance.RequestInitialMenu = HomeMenuController.MenuType.Home;
			SceneLoader.Instance.RequestLoadLevel( "Home", true, 4 );
		}
	}

	/// <summary>
	/// ミッションリザルトの演出イテレータ
	/// </summary>
	/// <returns>イテレータ。</returns>
	private IEnumerator UpdateStatusDirection()
	{
		// スキップを許可する
		SetSkipEnabled( true );
		
		MissionResultInfo result = missionData.Result;

		PlayerParameter param = PlayerDataUtility.PlayerParameter;
		// Animates from the DoStart snapshot (oldRank, oldExp) to the current rank and CurrentExp.
		yield return StartCoroutine( ExpBar.ExpBarMove(param.Rank, param.CurrentExp, oldRank, oldExp ) );

		if ( goldCoinInfo != null )
		{
			// Skipped when the response had no gold coin entry.
			yield return StartCoroutine( AnimateCoinsCollected( goldCoinInfo, IsNewRecordCoin() ) );
		}

		if ( result.MissionAccomplished )
		{
			yield return StartCoroutine( AnimateTime( result.ElapsedTimeToMilliseconds, IsNewRecordClearTime() ) );
			yield return StartCoroutine( ResultCountup.CountUpDirection( RedJewelText, result.RedJewel, string.Empty ) );
			yield return StartCoroutine( ResultCountup.CountUpDirection( BlueJewelText, result.BlueJewel, string.Empty ) );

			// フィーバータイム・チェック
			if( isFeverEvent )
			{
				// Example: with isFeverEvent set, isFever true and isFeverStart false, FeverUp
				// stays hidden; if isFeverStart is true, it shows as long as any jewel was
				// collected.
				if( (!isFever || isFeverStart) && (result.RedJewel + result.BlueJewel > 0) )
				{
						FeverUp.SetActive( true );
					// The sound effect plays only when the result was not skipped; FeverUp is
					// shown in both cases.
					if ( skip == false )
					{
						SeHandler.Instance.Play(9);
					}
				}
			}
		}
		
		if ( skip == false )
		{
			// The 0.5 s pause happens only when not skipping.
			yield return new WaitForSeconds( 0.5f );
		}
		
		// Skipping is switched off before any dialog opens.
		SetSkipEnabled( false );
		
		// A cleared party mission shows the panel dialog first; otherwise the queued dialogs open,
		// and their completion callback re-enables taps unless a friend request is still pending.
		if( partymissionClear )
		{
			PartyMissionPanelDialogOpen();
		}
		else
		{
			OpenDialogs(delegate(){
				if(friendRequest == false)
				{
					buttonEnable = true;
				}
			});
		}

		// ボタン有効化
		yield return StartCoroutine( "WaitActiveButton" );
	}
	
	/// <summary>
	/// 次のメニューへ進める処理
	/// </summary>
	/// <remarks>
	/// ミッション結果の処理遷移用処理化。
	/// 特にパーティーミッションで分岐となるのもココ。
	/// </remarks>
	private void ProceedToMenu( bool goHome )
	{
		// Guards against a second run: buttonEnable is cleared here and never restored in this
		// method, so later taps are ignored while the next scene loads.
		if( ! buttonEnable )
		{
			return;
		}
		buttonEnable = false;
		
		bool isAccomplished = missionData.Result.MissionAccomplished;
		
		//パーティミッションだったら
		if( MessageCacheData.IsPlayPartyMission )
		{
			// Party missions pick between two tips values by success and always return here,
			// before the tutorial, raid or area checks.
			int tipsType = isAccomplished ? 14 : 15;
			if(goHome)
			{
				SceneLoader.Instance.RequestLoadLevel( "Home", true, tipsType );
				return;
			}
			
			SceneLoader.Instance.RequestLoadLevel( HomeMenuController.MenuType.PartyMission, tipsType );
			return;
		}
		
		// 初めてのPvPポイント獲得ミッションだったら
		if( TutorialPvp.ShouldSeeTutorial )
		{
			// The PvP tutorial takes precedence over the raid and attribute-tutorial paths.
			TutorialPvp.StartTeamTutorial();
			return;
		}
		
		//レイドを発見してたら
		if(foundRaid)
		{
			// A raid wins over the attribute tutorial; if this was also the first area clear, the
			// DescribeAttribute entry is put in ParamBank before the raid scene loads.
			if( IsFirstAreaCompleted() )
			{
				ParamBank.Put( ParamBank.Key.DescribeAttribute, new object() );	// 属性説明を表示
			}
			
			SceneLoader.Instance.LoadLevelAsync( "RaidBossEvent" );
			return;
		}
		
		//初めて属性理解ミッションであったか
		if( IsFirstAreaCompleted() )
		{
			// Reached only without a raid, so the attribute tutorial scene replaces the normal
			// return to Home.
			SceneLoader.Instance.RequestLoadLevel( "TutorialAttribute", false, 1 );
			return;
		}
		
		//普通にミッション完了
		int num = 1;
		// num is the tips value passed to RequestLoadLevel: 12 during a fever event, 4 for other
		// cleared missions, and 5 for failures, so the initial 1 is always replaced.
		if( isAccomplished )
		{
			if( PlayerDataUtility.PlayerParameter.IsFeverEvent ) //フィーバーイベント中のミッション完了ならフィーバー発見メッセージ
			{
				num = 12;
			}
			else //それ以外は普通にミッション完了メッセージ
			{
				num = 4;
			}
			
			// Only cleared missions are counted toward the rating prompt.
			UniRateObserver.Instance.IncrementMissionCount();
		}
		else
		{
			num = 5;
		}
		
		Action afterAdCallback = () =>
		{
			HomeMenuController.MenuType menu;
			// goHome sends the player to Home; otherwise an empty nextAreaName selects
			// MissionSelect, and any other name selects Mission.
			if ( goHome == true )
			{
				menu = HomeMenuController.MenuType.Home;
			}
			else if( nextAreaName.Equals (string.Empty) )
			{
				//次のマップが無かったとき
				menu = HomeMenuController.MenuType.MissionSelect;
			}
			else
			{
				menu = HomeMenuController.MenuType.Mission;
				if ( missionData.Result.MissionAccomplished == true )
				{
					// For cleared missions on the Mission path, the ClearLatestNormalMission key
					// is also set in ParamBank.
					ParamBank.Put( ParamBank.Key.ClearLatestNormalMission, new object() );	// ミッション結果に遷移する前の、plのクリア済みミッションを参照するようにする。
				}
			}
			
			SceneLoader.Instance.RequestInitialMenu = menu;
			SceneLoader.Instance.RequestLoadLevel( "Home", true, num );
		};
		
		// UniRate審査をアクティブ状態なら採用する。
		Action uniRateCallback = () =>
		{
			if ( isAccomplished == true )
			{
				Observer.Instance.ShowMandatoryAd( "level_complete", afterAdCallback );
			}
			else
			{
				afterAdCallback.Invoke();
			}
		};
		// Cleared missions run the rating prompt, then the mandatory ad, then afterAdCallback;
		// failed missions run afterAdCallback directly.
		if ( isAccomplished == true )
		{
			UniRateObserver.Instance.PromptForRating( uniRateCallback );
		}
		else
		{
			uniRateCallback.Invoke();
		}
	}
	
	/// <summary>
	/// モンスター出現
	/// </summary>
	private void OnButton()
	{
		// Taps are ignored while dialogs or a friend request hold buttonEnable false.
		if(buttonEnable == false)
		{
			return;
		}
		// Each tap handles one stage: with Jewels and BonusJewel both queued, the first tap shows
		// the jewels, the second the yellow jewel, and the third leaves for Home.
		if( sequence.Count > 0 )
		{
			// state keeps the stage just taken, which OnJewelBreakButton uses to decide what to
			// break.
			state = sequence.Dequeue();
			
			switch( state )
			{
			case State.Jewels:
				ViewGetJewel();
				break;
			case State.BonusJewel:
				ViewYellowJewel();
				break;
			default:
				break;
			}
		}
		else
		{
			ProceedToMenu( true );
		}
	}

	/// <summary>
	/// ミッション選択へ
	/// </summary>
	private void OnMissionButton()
	{
		// Same exit as the last step of OnButton, but goHome is false, so the Mission or
		// MissionSelect menu is chosen.
		ProceedToMenu( false );
	}
	
	/// <summary>
	/// 初めてエリアクリアしたかどうか
	/// </summary>
	private bool IsFirstAreaCompleted()
	{
		// A null SelectedArea does not make this check fail; only a known area whose AreaId is not
		// 2 does.
		if( MessageCacheData.SelectedArea != null && MessageCacheData.SelectedArea.AreaId != 2 ) // エリア２のマップで無かったら無い。
		{
			return false;
		}
		if(!missionData.Result.MissionAccomplished) //ミッションクリアしてなかったら無い。
		{
			return false;
		}
		// An empty next area name counts as no new area unlocked, even for a cleared area 2
		// mission.
		if( nextAreaName.Equals(string.Empty) ) //次がエリア２から無かったら無い。
		{
			return false;
		}

		return true;
	}
	
	/// <summary>
	/// 演出　経験値
	/// </summary>
	private void RankUpDialogOpen()
	{
		// Called through the ExpBar.open hook; nothing happens unless the bar reports DialogOpen.
		if(ExpBar.DialogOpen ==false)
		{
			return;
		}
	
		PlayerParameter param = PlayerDataUtility.PlayerParameter;
		int friendMaxNum = GetAddFriendMaxNum();
		
		StringBuilder message = new StringBuilder();
		// The rank line always appears; each cap line below is added only if that cap changed
		// between the DoStart snapshot and the refreshed values.
		message.Append(string.Format( StaticMessage.GetMessage("$_MISSION_RESULT_RANKUP"),param.Rank )); // ランクが上がった！
		message.Append("\n\n");
		
		if( oldCostMax < param.CostMax )
		{
			message.Append(string.Format( StaticMessage.GetMessage("$_MISSION_RESULT_RANKUP_TEAMCOST_UP"),oldCostMax,param.CostMax )); // チームコスト上がった！
			message.Append("\n");
		}
			
		if ( oldStaminaMax < param.StaminaMax )
		{
			message.Append(string.Format( StaticMessage.GetMessage("$_MISSION_RESULT_RANKUP_STAMINA_UP"),oldStaminaMax,param.StaminaMax )); // 最大スタミナ上がった！
			message.Append("\n");
		}
		
		if(friendMaxNum > 0)
		{
			DataPlayerRankRow rankData = DataTableUtility.GetPlayerRankData( oldRank );
			// The old limit is max_friend from the old rank's row, and the new limit adds the
			// server's AddFriendMax; for example, 20 and 5 display as 20 and 25.
			message.Append(string.Format( StaticMessage.GetMessage("$_MISSION_RESULT_RANKUP_FRIEND_UP"), rankData.max_friend, rankData.max_friend + friendMaxNum)); // フレンド上限数上がった！
			message.Append("\n");
		}
		
		if(oldPvpCost < param.MaxPvpCost)
		{
			// An old PvP cost of 0 shows the unlock text instead of an old-to-new cost line.
			if(oldPvpCost >  0)
			{
				message.Append(string.Format( StaticMessage.GetMessage("$_MISSION_RESULT_RANKUP_PVPCOST_UP"),oldPvpCost,param.MaxPvpCost));
			}
			else
			{
				message.Append( StaticMessage.GetMessage("$_MISSION_RESULT_RANKUP_PVPUNLOCKED"));
			}
			
			message.Append("\n");
		}
		
		// The rounds line appears only if PvP was already unlocked before this rank-up.
		if(oldPvpRounds < param.MaxPvpRounds && oldPvpCost > 0)
		{
			message.Append(string.Format( StaticMessage.GetMessage("$_MISSION_RESULT_RANKUP_PVPROUND_UP"),oldPvpRounds,param.MaxPvpRounds));
			
			message.Append("\n");
		}

		message.Append(StaticMessage.GetMessage("$_MISSION_RESULT_RANKUP_STAMINA_FULL")); // スタミナが全回復した！
		
		ResultDialog result = new ResultDialog(
									ModalDialogResult.logoType.rankup,
									new ModalDialog.ResponseParameter( message.ToString(), delegate()
									{
										// Clears ExpBar.dialogWaiting; only when skipping does
										// closing this dialog also continue to the party panel or
										// to the next queued dialog.
										ExpBar.dialogWaiting = false;
										if(skip == true)
										{
											//パーティミッションの時はその処理のを
											if( partymissionClear)
											{
												PartyMissionPanelDialogOpen();
											}
											else
											{
												OpenNextDialog();
											}
										}
									}),
									true,
									23
								);
		
		// Opened directly through ModalDialog.Result instead of being queued with the other result
		// dialogs.
		ModalDialog.Result.Open( result );
	}
	
	/// <summary>
	/// パーティーミッションパネルダイアログの表示あれこれ
	/// </summary>
	private void PartyMissionPanelDialogOpen()
	{
		// Reads messagePartyResponse, so it only acts when a cleared party mission has stored a
		// party response.
		if( missionData.MissionInfo.IsPartyEvent && missionData.Result.MissionAccomplished )
		{
			//パーティミッションアイテム獲得ダイアログ
			MessageCacheData.OpenTileNo = messagePartyResponse.PanelNo;
			//ステータスに合わせてメッセージ表現はここで書く。
			string message = string.Empty;
			// Treasure, cure lake and clear-or-downstairs statuses each get their own text; any
			// other status leaves the message empty.
			if( messagePartyResponse.PanelStatus == ConstPartyMission.PANEL_TREASURE_CLOSE ) //アイテム
			{
				message = string.Format( StaticMessage.GetMessage("$_PARTYMISSION_FIND_TREASURE"),messagePartyResponse.PanelNo );
			}
			else if( messagePartyResponse.PanelStatus == ConstPartyMission.PANEL_CURELAKE ) //回復
			{
				message = string.Format( StaticMessage.GetMessage("$_PARTYMISSION_FIND_CURELAKE"),messagePartyResponse.PanelNo );
			}
			else if( messagePartyResponse.PanelStatus == ConstPartyMission.PANEL_CLEAR || messagePartyResponse.PanelStatus == ConstPartyMission.PANEL_DOWNSTAIRS ) //踏破or階段
			{
				message = string.Format( StaticMessage.GetMessage("$_PARTYMISSION_FIND_STAIRS"),messagePartyResponse.PanelNo );
			}
			
			ModalDialog.ResponseParameter param = new ModalDialog.ResponseParameter(message ,delegate()
			{
				OpenNextDialog();
			});
			// The panel status is passed to the party dialog, and closing it continues with
			// OpenNextDialog.
			ModalDialog.Party.Open(param , messagePartyResponse.PanelStatus);
		}
	}

	/// <summary>
	/// フィーバータイムの挨拶モーダル
	/// </summary>
	private void GreetingDialog()
	{
		// フィーバー中の挨拶メッセージ
		string message = (isBonus ? StaticMessage.GetMessage("$_FEVERGREETING_GOT_BONUS") : StaticMessage.GetMessage("$_FEVERGREETING_RESULT_OK"));
		
		// Reached from the fever dialog; the text depends on isBonus, and closing continues with
		// OpenNextDialog.
		ModalDialogSNS.ResponseParameterSNS param = new ModalDialogSNS.ResponseParameterSNS();
		param.title    = "";
		param.text     = message;
		param.yesButtonText = StaticMessage.GetMessage("$_CLOSE");
		param.yesButtonCallback = OpenNextDialog;
		param.alignmentType = SpriteText.Alignment_Type.Center;
		ModalDialog.SNS.Open( param );
	}
	
	/// <summary>
	/// 演出　ジュエル出現
	/// </summary>
	private void ViewGetJewel()
	{	
		// Starts the blinking of bonusText, which runs until OnJewelBreakButton clears
		// turnOnOffFlag.
		StartCoroutine(textTurnOnOff(bonusText));
		
		// The status panel and menu base are hidden for the reveal and are not shown again in this
		// class.
		StatusPanel.Instance.gameObject.SetActive(false);
		MenuBase.SetActive(false);
		
		Button.SetActive(false);
		ConfirmButton.SetActive(false);
		breakButton.SetActive(true);
		
		
		JewelBonusPanel.transform.localPosition = Vector3.zero;
		JewelBonusPanel.SetActive(true);
		
		// Hidden right after the blink starts; the coroutine shows it again after about 0.1 s.
		bonusText.SetActive(false);
		
		// 10-(10-n) reduces to n, the jewel total, so with n = 3 this hides slots 9 down to 3.
		for(int i = 9; i >= 10-(10 - (missionData.Result.BlueJewel + missionData.Result.RedJewel));i--)
		{
			GetJewel[i].SetActive(false);
		}
		
		// Blue jewels fill the first slots and red jewels the rest; with BlueJewel 2 and RedJewel
		// 1, slots 0 and 1 are blue and slot 2 is red.
		for(int i = 0; i < missionData.Result.BlueJewel + missionData.Result.RedJewel ; i++)
		{
			GetJewel[i].SetActive(true);
			// Needs at least as many GetMonsters entries as jewels, because the same index is used
			// for both.
			GetMonsters[i].gameObject.SetActive(false);
			
			MissionResultGetJewel jewel = GetJewel[i].GetComponent<MissionResultGetJewel>();
			DropObjectType type = (( i < missionData.Result.BlueJewel ) ? DropObjectType.SphereBlue : DropObjectType.SphereRed);
			jewel.SetIconType( type );
			
			// The entry animation plays once, and the loop animation is queued to follow it.
			jewel.animationObject.animation.Play("jewel_bonus_entry");
			jewel.animationObject.animation.PlayQueued("jewel_bonus_loop");
		}
	}
	
	/// <summary>
	/// クリアボーナスジュエル出現演出
	/// </summary>
	private void ViewYellowJewel()
	{
		// Turns blinking on for the yellow jewel text; turnOnOffFlag is shared, so
		// OnJewelBreakButton stops it as well.
		StartCoroutine(textTurnOnOff(completebonusText));
		
		Button.SetActive(false);
		compBreakButton.SetActive(true);
		GetYellowJewel.SetActive( true );
		
		SeHandler.Instance.Play(11);
		
		// GetMonsters is null when the jewel stage was never queued.
		if(GetMonsters != null)
		{
			foreach(MonsterIconButton mi in GetMonsters)
			{
				mi.gameObject.SetActive(false);
			}
		}
		
		// Swaps panels: the ordinary jewel panel goes back to standby, and the bonus panel moves
		// to the origin.
		JewelBonusPanel.transform.localPosition = MenuVector.standbyPos;
		JewelBonusPanel.SetActive(false);
		
		JewelCompBonusPanel.transform.localPosition = Vector3.zero;
		JewelCompBonusPanel.SetActive(true);
		
		//大宝玉が点滅してるのをとめる
		completebonusText.SetActive(false);
		GetBonusMonster.gameObject.SetActive(false);
		MissionResultGetJewel jewel = GetYellowJewel.GetComponent<MissionResultGetJewel>();
		jewel.SetIconType();
		
		jewel.animationObject.animation.Play("jewel_compbonus_entry");
		jewel.animationObject.animation.PlayQueued("jewel_compbonus_loop");
	}
	
	/// <summary>
	/// ボーナスモンスター出現演出
	/// </summary>
	private void OnJewelBreakButton()
	{
		SeHandler.Instance.Play(17);
		// Clearing the shared flag ends whichever textTurnOnOff loop is running, and that loop
		// hides its text.
		turnOnOffFlag = false;
		
		// Acts on the stage last taken by OnButton.
		switch(state)
		{
		case State.Jewels:
			{
				breakButton.SetActive(false);
				// Each jewel's animation object is hidden, a break effect is spawned on its slot,
				// and its monster icon is shown.
				for(int i = 0;i < missionData.Result.BlueJewel + missionData.Result.RedJewel ;i++)
				{
					GetJewel[i].transform.FindChild("AnimationObject").gameObject.SetActive(false);
					
					EffectJewelBreak eff = Instantiate(effectjewelbreak) as EffectJewelBreak;
					EffectJewelBreak.BreakJewelType type = ((i < missionData.Result.BlueJewel) ? EffectJewelBreak.BreakJewelType.Blue : EffectJewelBreak.BreakJewelType.Red);
					eff.ShowBreakJewelEffect(type, GetJewel[i].transform);
					
					
					GetMonsters[i].gameObject.SetActive(true);
					// Rarity 5 or more adds the rare-monster effect on top of the icon.
					if(GetMonsters[i].MyMonsterInfo.Rarity >= 5)
					{
						GetRareMonster eff02 = Instantiate(getRareMonster) as GetRareMonster;
						eff02.Setup (GetMonsters[i].transform, GetMonsters[i].MyMonsterInfo.Rarity);
					}
				}
			}
			break;
		case State.BonusJewel:
			{
				compBreakButton.SetActive(false);
				GetYellowJewel.transform.FindChild("AnimationObject").gameObject.SetActive(false);
				EffectJewelBreak eff = Instantiate(effectjewelbreak) as EffectJewelBreak;
				eff.ShowBreakJewelEffect( GetYellowJewel.transform );
				
				GetBonusMonster.gameObject.SetActive(true);
				if(GetBonusMonster.MyMonsterInfo.Rarity >= 5)
				{
					GetRareMonster eff02 = Instantiate(getRareMonster) as GetRareMonster;
					eff02.Setup (GetBonusMonster.transform, GetBonusMonster.MyMonsterInfo.Rarity);
				}
				
				// モンスターコンプリート報酬
				if ( messageResponse != null && messageResponse.GetMonsterCompleteResources.Count > 0 )
				{
					StartCoroutine( MonsterCompleteDirection() );
				}
			}
			break;
		}

		// After one second the buttons are chosen again from the queue, which OnButton has already
		// shortened.
		StartCoroutine( "WaitActiveButton" );
	}
	
	/// <summary>
	/// モンスターコンプリート演出
	/// </summary>
	private IEnumerator MonsterCompleteDirection()
	{
		yield return new WaitForSeconds( 1f );
		StringBuilder message = new StringBuilder();
		message.Append(StaticMessage.GetMessage("$_MISSION_RESULT_MONSTER_COMP"));
		message.Append("\n\n");
		foreach( MessageResourceInfo res in messageResponse.GetMonsterCompleteResources )
		{
			message.Append(string.Format( StaticMessage.GetMessage("$_MISSION_RESULT_AREACOMPLETE_REWARD"), CommonUtils.FormatPrice(res.Num, res.ResType)) );
			message.Append("\n\n");
		}
		message.Append(StaticMessage.GetMessage("$_MISSION_RESULT_MONSTER_COMP_FOOTER"));
		
		// 玉→モンスターへのエフェクトを見せてから出す必要があるのでダイアログを遅らせる
		ResultDialog monsterCompleteDialog = new ResultDialog(
			ModalDialogResult.logoType.monstercomplete,
			new ModalDialog.ResponseParameter(
				message.ToString()
			),
			true,
			24);
		ModalDialog.Result.Open( monsterCompleteDialog );
	}
	
	/// <summary>
	/// タップ出現待ち
	/// </summary>
	private IEnumerator WaitActiveButton()
	{
		// Gives the reveal effects a second before any button is shown.
		yield return new WaitForSeconds(1.0f);
		
		// Shows Button while stages remain and ConfirmButton once none do, so only one of the two
		// is active.
		if ( sequence.Count > 0 )
		{
			Button.SetActive(true);
			ConfirmButton.SetActive(false);
		}
		else
		{
			Button.SetActive(false);
			ConfirmButton.SetActive(true);
		}
	}
	
	/// <summary>
	/// ビカビカさせたかった
	/// </summary>
	private IEnumerator textTurnOnOff(GameObject text)
	{
		// Runs until turnOnOffFlag is cleared, toggling the text each time the timer passes the
		// limit for the current phase.
		turnOnOffFlag = true;
		
		float timer = 0.0f;
		bool active = true;
		
		while(turnOnOffFlag)
		{

			timer += Time.deltaTime;
			
			//状態ごとに違う
			if ( ! active && timer > 0.9f || active && timer > 0.1f )
			{
				active = text.activeSelf;
				text.SetActive(! active);
				timer = 0;
			}
			yield return null;
		}
		
		// Ends hidden, whatever phase the blink was in.
		text.SetActive(false);
		
		yield return null;
	}
	
	/// <summary>
	/// おいでよメッセージYES
	/// </summary>
	private void OnFriendRequestYesButton()
	{
		// Stops the OpenDialogs completion callback from re-enabling taps; the request callbacks
		// below restore buttonEnable instead.
		friendRequest = true;
		FriendUtils.SendRequest( 1, "$_FRIEND_REQUEST_SEND", "$_FRIEND_REQUEST_SENDED", MessageCacheData.Helper.Name, MessageCacheData.Helper.HelperIdentifier, OnRequestResponse, OnRequestCancel, 1 );
	}
	
	/// <summary>
	/// フレンド申請完了
	/// </summary>
	private void OnRequestResponse( MessageRequestFriendResponse response )
	{
		if ( response.Result == ResultCode.SUCCESS )
		{
			// Success only requests the Friend menu; buttonEnable is restored whatever the result.
			HomeMenuObserver.RequestMenu( HomeMenuController.MenuType.Friend );
		}
		
		buttonEnable = true;
	}
	
	/// <summary>
	/// フレンド申請キャンセル
	/// </summary>
	private void OnRequestCancel()
	{
		// A cancelled request also re-enables taps.
		buttonEnable = true;
	}
}
