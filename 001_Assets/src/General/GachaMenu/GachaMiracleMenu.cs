/*
 * Runs the miracle gacha screen. On open it asks the server for the miracle gacha list, builds the
 * gacha panel and monster list into the scroll list once, and fills both from the first gacha
 * returned. A roll starts from the public SendRollGachaRequest overload, which saves the request
 * and gacha and then runs the base RollGacha coroutine; that coroutine prepares the demo before
 * calling the protected overload. The protected overload queues the roll request and a monster
 * status update. The status callback reads the saved roll response, refreshes the panel, then
 * either starts the demo and lowers the remaining counts or returns to Home.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;

/// <summary>
/// ガチャ（奇跡のガチャ画面）を実行するメニュークラスです。
/// </summary>
public class GachaMiracleMenu : GachaMenuBase
{
	/// <summary>スクロールリスト</summary>
	public UIScrollList scrollList;
	
	/// <summary>
	/// 演出
	/// </summary>
	public GachaEvent gachaEvent;
	
	/// <summary>
	/// ガチャパネルのプレハブ
	/// </summary>
	public UnityEngine.Object gachaPanelPrefab;
	
	/// <summary>
	/// モンスターリストのプレハブ
	/// </summary>
	public UnityEngine.Object monsterListPrefab;
	
	/// <summary>
	/// Set by InitializeLists from the instantiated panel prefab; Setup and UpdatePanelView check
	/// it for null because it stays null if the prefab has no GachaPanelMiracle.
	/// </summary>
	GachaPanelMiracle gachaPanel;

	GachaMiracleMonsterList monsterList;
	
	/// <summary>
	/// The first gacha from the last successful list response; UpdateMonsterList lowers its
	/// MonsterCounts in place, so the shown counts carry over between rolls until the list is
	/// fetched again.
	/// </summary>
	MessageMiracleGachaInfo gachaInfo;

	/// <summary>ガチャパネルとモンスターリストが初期化済みかどうか</summary>
	bool panelInitialized = false;
	
	/// <summary>
	/// Written by the roll response callback and read in the monster status callback, which relies
	/// on the roll response having already been stored when it runs.
	/// </summary>
	MessageRollMiracleGachaResponse responseBak;
	MessageMiracleGachaInfo         gachaBak;
	
	/// <summary>奇跡のガチャのリクエストが送信中かどうか</summary>
	public bool isBusy = false;
	
	/// <summary>
	/// 奇跡ガチャに入れる回数が残っているかどうか
	/// </summary>
	public bool canRollMiracleGacha = true;
	
	/// <summary>
	/// メニューを開くリクエストの処理を行います。
	/// </summary>
	public override void RequestMenuOpen()
	{
		// 奇跡のガチャリストの取得リクエストを送る
		var request = new MessageGetMiracleGachaListRequest();
		// The callback casts the base message to the list response type before checking its result
		// code.
		NetworkManager.Controller.AddRequest(request, delegate(BaseMessage _response)
		{
			MessageGetMiracleGachaListResponse response = _response as MessageGetMiracleGachaListResponse;
			if (response.Result == ResultCode.SUCCESS)
			{
				// ガチャリストケースを初期化
				if (response.Gachas.Count > 0)
				{
					// Panel and list are built only on the first successful open; later opens
					// reuse them and re-run Setup with the new first gacha. If the list is empty,
					// the menu still opens without touching them.
					InitializeLists();
					gachaInfo = response.Gachas[0];
					Setup(gachaInfo);
				}
				
				// メニューを開く
				OpenMenu(HomeMenuController.MenuType.GachaMiracle);
			}
			else
			{
				// ガチャリストを破棄
				FinalizeLists();
				// Clearing the lists on failure resets panelInitialized, so the next successful
				// open instantiates fresh prefabs before leaving for Home.
				SceneLoader.Instance.RequestLoadLevel("Home", true, Tips.TipsType.Menu);
			}
		});
		NetworkManager.Controller.PostRequest();
		
		// Cleared as soon as the request is posted, not when its callback runs.
		isBusy = false;
	}

	/// <summary>
	/// メニューを閉じるリクエストの処理を行います。
	/// </summary>
	public override void RequestMenuClose(HomeMenuController.ResponseParameter param)
	{
		// 成功時のコールバックを呼び出す
		param.Callback(HomeMenuController.Result.Ok, param.NextMenu);
	}
	
	/// <summary>
	/// ガチャとモンスターリストを初期化します。
	/// </summary>
	void InitializeLists()
	{
		// Guard against adding a second panel and list to the scroll list on a repeated open.
		if (panelInitialized)
		{
			return;
		}
		
		// ガチャパネルを作る
		GameObject obj = Instantiate(gachaPanelPrefab) as GameObject;
		scrollList.AddItem(obj);
		this.gachaPanel = obj.GetComponentInChildren(typeof(GachaPanelMiracle)) as GachaPanelMiracle;

		// モンスターリストを作る
		GameObject obj2 = Instantiate(monsterListPrefab) as GameObject;
		scrollList.AddItem(obj2);
		this.monsterList = obj2.GetComponentInChildren(typeof(GachaMiracleMonsterList)) as GachaMiracleMonsterList;
		
		panelInitialized = true;
	}

	/// <summary>
	/// ガチャとモンスターリストを終了処理を行います。
	/// </summary>
	void FinalizeLists()
	{
		if (!panelInitialized)
		{
			return;
		}

		// gachaPanel and monsterList keep their old references here; InitializeLists replaces them
		// the next time it runs, because panelInitialized becomes false.
		scrollList.ClearList(true);

		panelInitialized = false;
	}

	/// <summary>
	/// ガチャ画面を構築します。
	/// </summary>
	void Setup(MessageMiracleGachaInfo gacha)
	{
		if (this.gachaPanel != null)
		{
			this.gachaPanel.Setup(this, gacha);
		}
		if (this.monsterList != null)
		{
			this.monsterList.Setup(gacha);
		}
	}
	
	/// <summary>リソースの種類</summary>
	public override int ResourceType
	{
		// RequestBak stays null until SendRollGachaRequest(request, gacha) has run, so
		// ResourceType and Price are usable only after a roll has begun.
		get { return this.RequestBak.ResourceType; }
	}	
	
	/// <summary>価格</summary>
	public override int Price
	{
		get { return this.RequestBak.Price; }
	}
	
	/// <summary>最後に送ったリクエスト</summary>
	public MessageRollMiracleGachaRequest RequestBak
	{
		get; private set;
	}
	
	/// <summary>
	/// 召喚リクエストを送信する準備をします。
	/// </summary>
	public void SendRollGachaRequest(MessageRollMiracleGachaRequest request, MessageMiracleGachaInfo gacha)
	{
		// Both values are stored before the coroutine starts because the protected
		// SendRollGachaRequest reads RequestBak and the status callback reads gachaBak.
		this.RequestBak = request;
		this.gachaBak = gacha;
		StartCoroutine(RollGacha());
	}
	
	/// <summary>
	/// 召喚リクエストを送信します。
	/// </summary>
	protected override IEnumerator SendRollGachaRequest()
	{
		InputBlocker.Instance.TimerLock(1.0f);
		// Stays true until the monster status callback finishes, on success and on failure alike.
		isBusy = true;
		
		NetworkManager.Controller.AddRequest(this.RequestBak, delegate(BaseMessage _response)
		{
			MessageRollMiracleGachaResponse response = _response as MessageRollMiracleGachaResponse;
			this.responseBak = response;
		});
		
		PlayerUpdater.AddRequestMonsterStatus(delegate(bool success)
		{
			bool deducted = this.RequestBak.ServiceType == ConstGacha.SERVICE_NONE
							&& !(this.RequestBak.Price > PlayerDataUtility.PlayerParameter.GetNumResources(this.RequestBak.ResourceType));
			
			// パネルビューの更新
			UpdatePanelView();
			// On success the demo gets the gacha type and the drawn monsters; on failure the
			// camera is put back before Home is loaded.
			if (responseBak.Result == ResultCode.SUCCESS)
			{
				// ガチャ演出を開始する
				gachaEvent.Setup(gachaBak.GachaType, responseBak.Monsters, null, false);
				
				// リストを更新する
				UpdateMonsterList(responseBak);
			}
			else
			{
				gachaEvent.ReturnCameraPos();
				SceneLoader.Instance.RequestLoadLevel("Home", true, Tips.TipsType.Menu);
			}
			
			isBusy = false;
		});
		
		yield return StartCoroutine( ServerConnection.PostRequest() );
	}
	
	void UpdatePanelView()
	{
		if (this.gachaPanel != null)
		{
			this.gachaPanel.UpdateView();
		}
	}
	
	void UpdateMonsterList(MessageRollMiracleGachaResponse response)
	{
		// 残数を減らす
		foreach (MessageMonsterInfo monster in response.Monsters)
		{
			// For each drawn monster, only the first matching entry in GachaMonsters is changed,
			// and -1 counts are left alone. Example: counts [2, -1, 0] and one draw of each entry
			// give [1, -1, 0]; the Max clamp keeps 0 from going to -1.
			for (int i = 0, count = gachaInfo.GachaMonsters.Count; i < count; i++)
			{
				// レスポンスのモンスターIDと同じものがあった
				if (gachaInfo.GachaMonsters[i].MonsterId == monster.MonsterId)
				{
					// ∞の場合は減らさない
					if( gachaInfo.MonsterCounts[i] != -1 )
					{
						// 残数を減らす
						gachaInfo.MonsterCounts[i]--;
						gachaInfo.MonsterCounts[i] = Mathf.Max(0, gachaInfo.MonsterCounts[i]);
					}
					break;
				}
			}
		}
		
		// モンスターリストをセットアップし直す
		if (this.monsterList != null)
		{
			// Re-running Setup redraws the list from page 1 with the lowered counts.
			this.monsterList.Setup(gachaInfo);
		}
	}
}
