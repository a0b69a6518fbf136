/*
 * Shows the monsters of a gacha passed in through ParamBank, in pages of monsterImage.Length
 * icons. RequestMenuOpen chooses a loader by GachaType: 1–4 and 6 are normal gachas, 7 is the
 * magical gacha, and 8 and 9 are box gachas. Each loader uses the MessageCacheData copy unless it
 * has expired, in which case it asks the server and caches the result, then calls Setup and
 * OpenMenu. For the magical gacha, UpdateView sorts the ids and moves material ids to the end,
 * where they fall outside the displayed range. Box gachas also show remaining counts, and the
 * special box type has a supply button that sends a refill request and updates the cached box
 * list. The back button returns to the gacha panel or to the magical gacha menu depending on the
 * type.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;

/// <summary>
/// ガチャのモンスター一覧メニュー
/// </summary>
public class GachaMonsterListMenu : MenuBase
{
	/// <summary>
	/// タップ判定を行うモンスター画像の数
	/// </summary>
	const int MONSTER_IMAGE_NUM = 20;
	
	/// <summary>
	/// モンスターの残数を表示するテキスト
	/// </summary>
	public SpriteText[] monsterNum;

	/// <summary>
	/// モンスターの画像を表示するスプライト
	/// </summary>
	public SimpleSprite[] monsterImage;

	/// <summary>
	/// ページ数を表示するテキスト
	/// </summary>
	public SpriteText pageNum;
	
	/// <summary>
	/// ページ切り替えボタン
	/// </summary>
	public UIButton3D[] pageButton;
	
	/// <summary>
	/// ページ切り替えボタンの画像
	/// </summary>
	public SimpleAtlasSprite[] pageButtonImage;

	/// <summary>
	/// モンスター召喚済み
	/// </summary>
	public GameObject[] grayOut;

	/// <summary>
	/// モンスター画像のボタン
	/// </summary>
	public UIButton imageButton;
	
	/// <summary>
	/// モンスター補充ボタン
	/// </summary>
	public GameObject monsterSupplyButton;

	/// <summary>
	/// モンスターのリスト
	/// </summary>
	List<int> monsterIdList = new List<int>();
	
	/// <summary>
	/// モンスターの数のリスト
	/// </summary>
	List<int> monsterCounts = new List<int>();
	
	/// <summary>
	/// ガチャ一覧Paramater
	/// </summary>
	GachaMonsterListParameter GachaInfo;
	
	/// <summary>
	/// 現在のページ
	/// </summary>
	int currentPage;
	
	/// <summary>
	/// ページ数の最大値
	/// </summary>
	int maxPage;
	
	/// <summary>
	/// モンスター画像がタップされた後、ダイアログがまだ開いている状態かどうか
	/// </summary>
	bool isBusy = false;

	/// <summary>
	/// Registers the tap handler once the menu has started, if a button is assigned.
	/// </summary>
	public override void CallbackAfterStart()
	{
		if (this.imageButton != null)
		{
			this.imageButton.AddInputDelegate(TouchButton);
		}
	}
	
	/// <summary>
	/// メニューを開くリクエストの処理を行います。
	/// </summary>
	public override void RequestMenuOpen()
	{
		// Without a parameter the method returns early, so the menu never opens.
		GachaInfo = ParamBank.Retrieve<GachaMonsterListParameter>(ParamBank.Key.GachaMonsterListInfo);
		if (GachaInfo == null)
		{
			return;
		}

		// モンスター補充ボタンを非表示
		monsterSupplyButton.SetActive(false);

		// Any type not listed here loads nothing and leaves the menu closed.
		switch (GachaInfo.GachaType)
		{
		// 通常ガチャ
		case 1:
		case 2:
		case 3:
		case 4:
		case 6:
			GetNormalGachaMonsterList();
			break;

		// 魔法石ガチャ
		case 7:
			GetMagicalGachaMonsterList();
			break;

		// ボックスガチャ
		case 8:
		case 9:
			GetBoxGachaMonsterList();
			break;
		}
	}
	
	/// <summary>
	/// モンスター補充ボタンの表示切替
	/// </summary>
	/// <param name="type">有効フラグ(1:有効 それ以外:無効)</param>
	private void UpdateSupplyMonsterButton(int type)
	{
		// 1 shows the enabled sprite state 0 and makes the button clickable; any other value shows
		// state 1 and disables it.
		if (type == 1)
		{
			monsterSupplyButton.GetComponent<SimpleAtlasSprite>().SetState(0);
			monsterSupplyButton.GetComponent<UIButton3D>().controlIsEnabled = true;
		}
		else
		{
			monsterSupplyButton.GetComponent<SimpleAtlasSprite>().SetState(1);
			monsterSupplyButton.GetComponent<UIButton3D>().controlIsEnabled = false;
		}
	}

	/// <summary>
	/// 通常ガチャのモンスターリストを取得します。
	/// </summary>
	private void GetNormalGachaMonsterList()
	{
		// キャッシュデータとガチャHIDを確認
		bool validate = MessageCacheData.ExpiredGachaMonsterInfo(GachaInfo.GachaId);
		// True means the cached id list for this gacha has expired, so it is fetched again;
		// otherwise the cached list is used.
		if (validate)
		{
			// リクエストを送る
			var request = new MessageGetNormalGachaMonsterListRequest(GachaInfo.GachaId);
			NetworkManager.Controller.AddRequest(request, delegate(BaseMessage _response)
			{
				MessageGetNormalGachaMonsterListResponse response = _response as MessageGetNormalGachaMonsterListResponse;
				if (response.Result == ResultCode.SUCCESS)
				{
					// モンスター情報を保存
					monsterIdList = response.MonsterInfos;
					// Stored under GachaId so that later opens within the cache lifetime skip the
					// request.
					MessageCacheData.SetGachaMonsterInfo(GachaInfo.GachaId, monsterIdList);
					
					// モンスターリストを作る
					Setup();

					// メニューを開く
					OpenMenu(HomeMenuController.MenuType.GachaMonsterList);
				}
				else
				{
					// On a failed response the menu does not open and Home is requested instead.
					HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.Home);
				}
			});
			NetworkManager.Controller.PostRequest();
		}
		else
		{
			// モンスター情報を取得
			this.monsterIdList = MessageCacheData.GetGachaMonsterInfo(GachaInfo.GachaId);

			// モンスターリストを作る
			Setup();

			// メニューを開く
			OpenMenu(HomeMenuController.MenuType.GachaMonsterList);
		}
	}
	
	/// <summary>
	/// 魔法石ガチャのモンスターリストを取得します。
	/// </summary>
	private void GetMagicalGachaMonsterList()
	{
		// キャッシュデータとガチャHIDを確認
		int gachaHid = GachaInfo.GachaId *10 + GachaInfo.MagicalGachaType;
		// The cache key puts the magical type in the last decimal digit, so each type gets its own
		// list: id 12 with type 3 gives 123. The keys stay distinct only while MagicalGachaType is
		// 0–9.
		bool validate = MessageCacheData.ExpiredGachaMonsterInfo(gachaHid);
		if (validate)
		{
			// リクエストを送る
			var request = new MessageGetMagicalGachaMonsterListRequest(GachaInfo.GachaId, GachaInfo.MagicalGachaType);
			NetworkManager.Controller.AddRequest(request, delegate(BaseMessage _response)
			{
				MessageGetMagicalGachaMonsterListResponse response = _response as MessageGetMagicalGachaMonsterListResponse;
				if (response.Result == ResultCode.SUCCESS)
				{
					// モンスター情報を保存
					monsterIdList = response.MonsterInfos;
					MessageCacheData.SetGachaMonsterInfo(gachaHid, monsterIdList);
					
					// モンスターリストを作る
					Setup();

					// メニューを開く
					OpenMenu(HomeMenuController.MenuType.GachaMonsterList);
				}
				else
				{
					HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.Home);
				}
			});
			NetworkManager.Controller.PostRequest();
		}
		else
		{
			// モンスター情報を取得
			this.monsterIdList = MessageCacheData.GetGachaMonsterInfo(gachaHid);

			// モンスターリストを作る
			Setup();

			// メニューを開く
			OpenMenu(HomeMenuController.MenuType.GachaMonsterList);
		}
	}
	
	/// <summary>
	/// ボックスガチャのモンスターリストを取得します。
	/// </summary>
	private void GetBoxGachaMonsterList()
	{
		// A refetch happens when either the cached ids or the cached counts for this gacha have
		// expired.
		bool validate = 
			(MessageCacheData.ExpiredGachaMonsterInfo(GachaInfo.GachaId) ||
			MessageCacheData.ExpiredGachaMonsterCount(GachaInfo.GachaId));
		if (validate)
		{
			// リクエストを送る
			var request = new MessageGetBoxGachaListRequest();
			// The request returns every box gacha; SetBoxGacahInfo picks out the one whose type
			// matches and caches the whole response under the BoxGacha key.
			NetworkManager.Controller.AddRequest(request, delegate(BaseMessage _response)
			{
				MessageGetBoxGachaListResponse response = _response as MessageGetBoxGachaListResponse;
				if (response.Result == ResultCode.SUCCESS)
				{
					// ボックスガチャ情報を更新する
					MessageCacheData.Add(MessageCacheData.Key.BoxGacha, response);
					
					// ボックスガチャのモンスター情報を設定する
					SetBoxGacahInfo(response);
					
					// モンスターリストを作る
					Setup();

					// メニューを開く
					OpenMenu(HomeMenuController.MenuType.GachaMonsterList);
				}
				else
				{
					HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.Home);
				}
			});
			NetworkManager.Controller.PostRequest();
		}
		else
		{
			// モンスター情報
			monsterIdList = MessageCacheData.GetGachaMonsterInfo(GachaInfo.GachaId);
			
			// モンスター数
			monsterCounts = MessageCacheData.GetGachaMonsterCount(GachaInfo.GachaId);
			
			// デモンボックスの時はモンスター補充ボタンを表示する
			if (GachaInfo.GachaType == ConstGacha.TYPE_BOX_SPECIAL)
			{
				// The cached path shows the supply button but takes its enabled state from
				// GachaInfo.SupplyButtonEnable as it was passed in.
				monsterSupplyButton.SetActive(true);
			}

			// モンスターリストを作る
			Setup();

			// メニューを開く
			OpenMenu(HomeMenuController.MenuType.GachaMonsterList);
		}
	}
	
	/// <summary>
	/// ボックスガチャのモンスター情報を設定します。
	/// </summary>
	private void SetBoxGacahInfo(MessageGetBoxGachaListResponse response)
	{
		// All boxes are scanned, so a later box of the same type would overwrite the ids and
		// counts taken from an earlier one.
		foreach (MessageBoxGachaInfo box in response.BoxGachas)
		{
			if (box.GachaType == GachaInfo.GachaType)
			{
				// モンスターデータを取得
				monsterIdList = box.GachaMonsters.ConvertAll<int>(delegate(MessageGachaMonsterInfo x)
				{
					return x.MonsterId;
				});
				monsterCounts = box.MonsterCounts;
				
				// Ids and counts are cached separately under the same GachaId; the next open
				// reuses them until either one expires.
				MessageCacheData.SetGachaMonsterInfo(GachaInfo.GachaId, monsterIdList);
				MessageCacheData.SetGachaMonsterCount(GachaInfo.GachaId, monsterCounts);
			}
			
			// デモンボックス
			if (box.GachaType == ConstGacha.TYPE_BOX_SPECIAL && GachaInfo.GachaType == ConstGacha.TYPE_BOX_SPECIAL)
			{
				// モンスター補充ボタンを表示する
				monsterSupplyButton.SetActive(true);

				// 補充ボタン表示フラグをセットする
				GachaInfo.SupplyButtonEnable = box.SupplyButtonEnable;
			}
		}
	}
	
	/// <summary>
	/// モンスターリストを構築します。
	/// </summary>
	private void Setup()
	{
		// デモンボックスの時は補充ボタンを更新する
		if (GachaInfo.GachaType == ConstGacha.TYPE_BOX_SPECIAL)
		{
			// Only the special box type shows the supply button, so only that type needs its state
			// refreshed.
			UpdateSupplyMonsterButton(GachaInfo.SupplyButtonEnable);
		}
		
		currentPage = 1;
		UpdateView();
	}
	
	/// <summary>
	/// モンスター一覧表示を更新します。
	/// </summary>
	public void UpdateView()
	{
		// リストがないとき
		if (monsterIdList == null)
		{
			return;
		}
		
		// Material ids are excluded from the page count. Example: 25 ids with 2 materials and 20
		// sprites give 23, which is 1 page plus a remainder of 3, so maxPage is 2.
		int listCount = this.monsterIdList.Count - GachaInfo.MagicalGachaMaterials.Count;
		this.maxPage = listCount / monsterImage.Length;
		this.maxPage = 0 < listCount % monsterImage.Length? this.maxPage + 1: this.maxPage;
		
		// ページが複数あるかどうかでボタンの有効無効を設定
		bool visible = 1 < this.maxPage;
		foreach (UIButton3D button in pageButton)
		{
			button.controlIsEnabled = visible;
		}
		// Page button sprites show state 0 when paging is possible and state 1 otherwise.
		foreach (SimpleAtlasSprite sprite in  pageButtonImage)
		{
			if( visible == true )
			{
				sprite.SetState(0);
			}
			else
			{
				sprite.SetState(1);
			}
		}

		if (GachaInfo.GachaType == ConstGacha.TYPE_MAGICAL)
		{
			// Ascending id order; this runs on every UpdateView call, so repeated calls sort the
			// list again.
			monsterIdList.Sort(delegate(int x, int y)
			{
				return x - y;
			});
			// The list keeps its length because each move removes one id and adds one, and size
			// bounds the scan.
			int size = monsterIdList.Count;
			foreach(int id in GachaInfo.MagicalGachaMaterials)
			{
				// The last occurrence of each material id is moved to the end, so the last
				// MagicalGachaMaterials.Count entries are the materials in material order.
				// Example: [3, 5, 7, 9] with material 5 becomes [3, 7, 9, 5], and only the first 3
				// are shown.
				for (int i = size -1; i >= 0; i--)
				{
					if (monsterIdList[i] == id)
					{
						monsterIdList.RemoveAt(i);
						monsterIdList.Add(id);
						break;
					}
				}
			}
		}
		// 画像を更新する
		SetupMonsterImages();
	}
	
	/// <summary>
	/// ページアップボタンが呼ばれた時の処理を行います。
	/// </summary>
	void OnNextButton()
	{
		
		// Going past the last page wraps around to page 1.
		currentPage++;
		if (this.maxPage < currentPage)
		{
			currentPage = 1;
		}
		
		SetupMonsterImages();
	}
	
	/// <summary>
	/// ページダウンボタンが呼ばれた時の処理を行います。
	/// </summary>
	void OnPrevButton()
	{
		// Going before page 1 wraps around to the last page.
		currentPage--;
		if (currentPage < 1)
		{
			currentPage = this.maxPage;
		}
		
		SetupMonsterImages();
	}
	
	/// <summary>
	/// 現在のページに応じて、アイコンやナンバリング文字を設定し直します。
	/// </summary>
	void SetupMonsterImages()
	{
		if (monsterIdList == null)
		{
			return;
		}
		
		// Index of the first id on the current page; with 20 sprites, page 2 starts at index 20.
		int start = (currentPage - 1) * monsterImage.Length;
		// Stops before the trailing material ids that UpdateView moved to the end.
		int end = this.monsterIdList.Count - GachaInfo.MagicalGachaMaterials.Count;

		// 行数のぶんだけ
		for (int i = 0; i < monsterImage.Length; ++i)
		{
			// 現在のページの先頭から終了行数の範囲
			if (start < end)
			{
				// 表示するモンスターを得る
				DataMonsterRow monsterRow = DataTableUtility.GetMonsterData( this.monsterIdList[start] );
				
				// 表示するモンスターがあった
				if( monsterRow != null )
				{
					// 画像を変更
					monsterImage[i].gameObject.transform.localScale = Vector3.one;
					SetMonsterImage(i, monsterRow);
					// start is the position in monsterIdList, and for box gachas monsterCounts is
					// indexed the same way.
					SetupMonsterNumText(i, start);
				}
			}
			// 範囲外のスプライトを非表示
			else
			{
				// Slots past the end are shrunk to zero; unlike the miracle list, the loop keeps
				// going instead of breaking out.
				monsterImage[i].gameObject.transform.localScale = Vector3.zero;
				grayOut[i].transform.localScale = Vector3.zero;
			}
			// 次の行へ
			start++;
		}
		
		// ページ数設定
		SetupPageText();
	}
	
	/// <summary>
	/// 指定位置に表示されている画像を切り替えます
	/// </summary>
	void SetMonsterImage(int index, DataMonsterRow row)
	{
		monsterImage[index].SetMaterial( ResidentModule.Instance.MaterialBank.GetMonsterIconMaterial(row.icon_no) );
		monsterImage[ index ].SetLowerLeftPixel( MonsterMenuUtility.LowerLeftPixel( row.icon_no ) );
	}
	
	/// <summary>
	/// モンスター数を設定する
	/// </summary>
	void SetupMonsterNumText(int pos, int index)
	{
		// For the normal and magical types, counts and grey-out are hidden because only box gachas
		// track remaining numbers.
		switch (this.GachaInfo.GachaType)
		{
		case 1:
		case 2:
		case 3:
		case 4:
		case 6:
		case 7:
			grayOut[pos].transform.localScale = Vector3.zero;
			monsterNum[pos].transform.localScale = Vector3.zero;
			break;

		case 8:
		case 9:
			// With missing or misaligned counts the slot keeps its earlier count text and grey-out
			// state.
			if (monsterCounts == null ||
				monsterIdList.Count != monsterCounts.Count)
			{
				return;
			}

			monsterNum[pos].transform.localScale = Vector3.one;
			
			// ∞の場合
			if( this.monsterCounts[index] == -1 )
			{
				
				this.monsterNum[pos].Text = StaticMessage.GetMessage("$_BOXGACHA_INFINITY");
				grayOut[pos].transform.localScale = Vector3.zero;
			}
			else
			{
				// ０枚の場合はグレーアウト表示
				if( this.monsterCounts[index] == 0 )
				{
					grayOut[pos].transform.localScale = Vector3.one;
					
				}
				else
				{
					grayOut[pos].transform.localScale = Vector3.zero;
					
				}
				this.monsterNum[pos].Text = string.Format(StaticMessage.GetMessage("$_BOXGACHA_NUM"), this.monsterCounts[index]);
			}
			break;
		}
	}
	
	/// <summary>
	/// ページ数の表示を現在の情報に合わせて更新します。
	/// </summary>
	void SetupPageText()
	{
		pageNum.Text = string.Format("{0}/{1}", currentPage, this.maxPage);
	}
	
	/// <summary>
	/// 指定された座標に近いモンスター画像の処理を行います。
	/// </summary>
	void ClickImageButton(Vector3 hitPos)
	{
		// モンスターの画像と当選座標はx,yの2次元なので
		// モンスター: m(mx,my) 当たり地点: p(px,py)
		// モンスターごとの当たり地点の距離: dist = ( mx - px )^2 + ( my - py )^2
		// ほんとはsqrt(√)で平方根を求めてcolliderのradiusとくらべたいですが、
		// sqrtは時間がかかるので、それぞれ2乗して比較します
		int findMonster = -1;
		float distance = float.MaxValue;
		// The squared 50-unit radius is compared with squared x/y distances, so no square root is
		// needed.
		float MONSTERIMAGE_RADIUS_SQUARED = 50.0f * 50.0f;
		
		if (this.isBusy)
		{
			return;
		}
		if (monsterIdList == null)
		{
			return;
		}
		
		// Scans a fixed 20 sprites, which assumes monsterImage holds at least that many.
		for (int i = 0; i < MONSTER_IMAGE_NUM; ++i)
		{
			// 当たり地点とモンスターの画像座標の差
			Vector3 diff = (this.monsterImage[i].transform.position - hitPos);
			float dist = (diff.x * diff.x) + (diff.y * diff.y);
			if (MONSTERIMAGE_RADIUS_SQUARED > dist && distance > dist)
			{
				findMonster = i;
				distance = dist;
			}
		}
		
		if (findMonster < 0)
		{
			return;
		}
		// The page size here is MONSTER_IMAGE_NUM, which lines up with the paging when
		// monsterImage holds 20 sprites.
		int index = (currentPage - 1) * MONSTER_IMAGE_NUM + findMonster;
		// Taps that land on a material id's position past the displayed range are ignored.
		int size = this.monsterIdList.Count - GachaInfo.MagicalGachaMaterials.Count;
		if (index < size)
		{
			int monsterId = this.monsterIdList[index];
			if (monsterId != -1)
			{
				this.isBusy = true;
				
				var response = new MonsterDetailDialog.ResponseParameter();
	            response.Button = MonsterDetailDialog.ButtonType.Close;
	            // The book-style dialog gets the raw data table row for the id, not a built
	            // monster instance.
	            response.Dialog = MonsterDetailDialog.DialogType.Book;
				response.RawData = DataTableUtility.GetMonsterData(monsterId);
	            response.CloseButtonCallback = delegate()
	            {
					this.isBusy = false;
	            };
	            MonsterDetailDialog.Instance.ShowDialog(response);
			}
		}
	}
	
	public override void OnBackButton()
	{
		// Types 1–4, 6 and 9 go straight back to the gacha panel; any other type not listed does
		// nothing.
		switch (GachaInfo.GachaType)
		{
		case 1:
		case 2:
		case 3:
		case 4:
		case 6:
		case 9:
			HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.GachaPanel);
			break;

		case 8:
			// 補充ボタン表示フラグをキャッシュに反映する
			if (!MessageCacheData.Expired(MessageCacheData.Key.BoxGacha))
			{
				MessageGetBoxGachaListResponse boxList = MessageCacheData.Get<MessageGetBoxGachaListResponse>(MessageCacheData.Key.BoxGacha);
				foreach (MessageBoxGachaInfo box in boxList.BoxGachas)
				{
					if (box.GachaType == GachaInfo.GachaType)
					{
						box.SupplyButtonEnable = GachaInfo.SupplyButtonEnable;
					}
				}
			}
			HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.GachaPanel);
			break;

		case 7:
			// Stores false under MagicalGachaReset before stepping back to the magical gacha menu.
			ParamBank.Put(ParamBank.Key.MagicalGachaReset, false);
			HomeMenuObserver.RequestMenuBack(HomeMenuController.MenuType.GachaMagical);
			break;
		}
	}

	/// <summary>
	/// Asks for confirmation first; only the Yes callback sends the refill request, and No does
	/// nothing.
	/// </summary>
	private void OnMonsterSupplyButton()
	{
		ModalDialog.ResponseParameter param = new ModalDialog.ResponseParameter(
			ModalDialog.Button.YesNo,
			StaticMessage.GetMessage("$_GACHA_MONSTER_SUPPLY_CONFIRM"),
			StaticMessage.GetMessage("$_MODALDIALOG_YES"),
			StaticMessage.GetMessage("$_MODALDIALOG_NO"),
			delegate()
			{
				// リクエストを送る
				var request = new MessageSupplyBoxGachaMonsterRequest(GachaInfo.GachaId);
				// A failed response is ignored here, so the list and the button stay as they were.
				NetworkManager.Controller.AddRequest(request, delegate(BaseMessage _response)
				{
					MessageSupplyBoxGachaMonsterResponse response = _response as MessageSupplyBoxGachaMonsterResponse;
					if (response.Result == ResultCode.SUCCESS)
					{
						// ボタンを無効にする
						GachaInfo.SupplyButtonEnable = 0;
						// After a successful refill the button is turned off both in the view and
						// on GachaInfo, which OnBackButton later copies to the cache.
						UpdateSupplyMonsterButton(GachaInfo.SupplyButtonEnable);
						
						// モンスター情報を更新
						monsterIdList = response.GachaMonsters.ConvertAll<int>(delegate(MessageGachaMonsterInfo x)
						{
							return x.MonsterId;
						});
						// The new ids and counts come from the same response, so they line up with
						// each other; SetupMonsterNumText checks that their lengths match.
						monsterCounts = response.MonsterCounts;
						// SetupMonsterImages then redraws the current page without recomputing
						// maxPage.
						UpdateBoxGachaCacheData(response);

						// 画像更新
						SetupMonsterImages();
					}
				});
				NetworkManager.Controller.PostRequest();
			},
			delegate()
			{
				return;
			});
		ModalDialog.Small.Open(param);
	}

	/// <summary>
	/// ボックスガチャのキャッシュデータを更新する
	/// </summary>
	void UpdateBoxGachaCacheData(MessageSupplyBoxGachaMonsterResponse response)
	{
		// Only the BoxGacha cache entry is patched, in place, on the matching type; the
		// per-GachaId id and count caches are not touched here.
		MessageGetBoxGachaListResponse box = MessageCacheData.Get<MessageGetBoxGachaListResponse>(MessageCacheData.Key.BoxGacha);
		if (box != null)
		{
			foreach (MessageBoxGachaInfo data in box.BoxGachas)
			{
				if (data.GachaType == GachaInfo.GachaType)
				{
					data.GachaMonsters = response.GachaMonsters;
					data.MonsterCounts = response.MonsterCounts;
				}
			}
		}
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
	/// イベントデリゲート
	/// </summary>
	void TouchButton(ref POINTER_INFO ptr)
	{
		// Only taps are handled, and only when no detail dialog is open.
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && isBusy == false)
		{
			ClickImageButton(ptr.hitInfo.point);
		}
	}
}
