/*
 * Shows a miracle gacha's monsters in pages of monsterImage.Length icons, each with a
 * remaining-count label, a grey-out when the count is 0, and a "page/max" label. Setup resets to
 * page 1, stores the info through UpdateView and configures the SNS post window. The next and
 * previous handlers wrap around the pages. A tap on imageButton is mapped to the nearest icon
 * within 50 units and opens a monster detail dialog; isBusy blocks further taps until that
 * dialog's close callback runs.
 */
using UnityEngine;

using Dorbetor.PELRILIO.DragonFever.Protocol;

/// <summary>
/// 奇跡のガチャ画面のモンスター一覧部分
/// </summary>
public class GachaMiracleMonsterList : MonoBehaviour
{
	/// <summary>
	/// タップ判定を行うモンスター画像の数
	/// </summary>
	const int MONSTER_IMAGE_NUM = 15;
	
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
	public UIButton[] pageButton;

	/// <summary>
	/// SNS投稿ウィンドウ
	/// </summary>
	public SNSPostWindow snsPostWindow = null;
	
	/// <summary>
	/// 召喚済み
	/// </summary>
	public GameObject[] grayOut;

	/// <summary>
	/// モンスター画像のボタン
	/// </summary>
	public UIButton imageButton;
	
	/// <summary>
	/// Stored by UpdateView only when the monster and count lists have the same length;
	/// SetupMonsterImages and ClickImageButton index both lists with the same position.
	/// </summary>
	MessageMiracleGachaInfo gachaInfo;
	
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
	/// Registers the tap handler once, when the component starts, if a button is assigned.
	/// </summary>
	void Start()
	{
		if (this.imageButton != null)
		{
			this.imageButton.AddInputDelegate(TouchButton);
		}
	}
	
	void Update()
	{
	}
	
	/// <summary>
	/// 渡される情報でモンスターリストを構築します。
	/// </summary>
	public void Setup(MessageMiracleGachaInfo info)
	{
		currentPage = 1;
		UpdateView(info);
		
		// ガチャID設定
		if(this.snsPostWindow != null)
		{
			// A flag of 0 enables posting to that service for this gacha; any other value disables
			// it.
			bool enableTwitter = info.UsedFlagTwitter == 0;
			bool enableFacebook = info.UsedFlagFacebook == 0;
			string message = StaticMessage.GetMessage( "$_SNSPOST_MIRACLE_GACHA" );
			this.snsPostWindow.Setup(enableTwitter, enableFacebook, message, ConstSns.POST_TYPE_MIRACLE_GACHA, info.GachaId);
		}
	}
	
	/// <summary>
	/// 渡される情報でモンスターリスト表示を更新します。
	/// </summary>
	public void UpdateView(MessageMiracleGachaInfo info)
	{
		// 件数が一致しないとき
		if (info.GachaMonsters.Count != info.MonsterCounts.Count)
		{
			// With mismatched lists nothing is stored or redrawn, but Setup has already reset
			// currentPage to 1.
			return;
		}
		
		// モンスターリストを保存する
		this.gachaInfo = info;
		// Ceiling division: 20 monsters with 15 sprites give 20/15 = 1 with remainder 5, so
		// maxPage becomes 2. With 0 monsters maxPage is 0 and the label reads "1/0".
		this.maxPage = this.gachaInfo.GachaMonsters.Count / this.monsterImage.Length;
		this.maxPage = 0 < this.gachaInfo.GachaMonsters.Count % this.monsterImage.Length? this.maxPage + 1: this.maxPage;
		
		// ページが複数あるかどうかでボタンの有効無効を設定
		bool visible = 1 < this.maxPage;
		// Paging stays disabled when everything fits on a single page.
		foreach (UIButton button in pageButton)
		{
			button.controlIsEnabled = visible;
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
		// Index of the first monster on the current page; with 15 sprites, page 2 starts at index
		// 15.
		int start = (currentPage - 1) * this.monsterImage.Length;
		int end = this.gachaInfo.GachaMonsters.Count;
		
		// 行数のぶんだけ
		int i;
		for (i = 0; i < monsterImage.Length; ++i)
		{
			// 現在のページの先頭から終了行数の範囲
			if (start < end)
			{
				// 表示するモンスターを得る
				DataMonsterRow monsterRow = DataTableUtility.GetMonsterData( this.gachaInfo.GachaMonsters[start].MonsterId );
				
				// 表示するモンスターがあった
				if( monsterRow != null )
				{
					// 画像を変更
					monsterImage[i].gameObject.transform.localScale = Vector3.one;
					// A slot is redrawn only when the data table has a row for the id; start still
					// moves forward either way.
					SetMonsterImage(i, monsterRow);
					
					// ∞の場合
					if( this.gachaInfo.MonsterCounts[start] == -1 )
					{
						
						// A count of -1 marks an unlimited entry, so the infinity text is shown
						// and it is never greyed out.
						this.monsterNum[i].Text = StaticMessage.GetMessage("$_MIRACLEGACHA_INFINITY");
						grayOut[i].transform.localScale = Vector3.zero;
					}
					else
					{
						// ０枚の場合はグレーアウト表示
						if( this.gachaInfo.MonsterCounts[start] == 0 )
						{
							grayOut[i].transform.localScale = Vector3.one;
							
						}
						else
						{
							grayOut[i].transform.localScale = Vector3.zero;
							
						}
						// The count is formatted into the localized count message, including when
						// it is 0.
						this.monsterNum[i].Text = string.Format(StaticMessage.GetMessage("$_MIRACLEGACHA_NUM"), this.gachaInfo.MonsterCounts[start]);
					}
				}
				// 次の行へ
				start++;
			}
			// 終了行数に達したのでfor文を抜ける
			else
			{
				break;
			}
		}
		// 余ったスプライトを非表示
		for (; i < monsterImage.Length; ++i)
		{
			// Slots past the last monster are shrunk to zero rather than deactivated; their count
			// text is left unchanged.
			monsterImage[i].gameObject.transform.localScale = Vector3.zero;
			grayOut[i].transform.localScale = Vector3.zero;
			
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
		// The squared 50-unit radius is compared with squared distances, so no square root is
		// needed.
		float MONSTERIMAGE_RADIUS_SQUARED = 50.0f * 50.0f;
		
		if (this.isBusy)
		{
			return;
		}
		
		// Scans a fixed 15 sprites, which assumes monsterImage holds at least that many.
		for (int i = 0; i < MONSTER_IMAGE_NUM; ++i)
		{
			// 当たり地点とモンスターの画像座標の差
			Vector3 diff = (this.monsterImage[i].transform.position - hitPos);
			float dist = (diff.x * diff.x) + (diff.y * diff.y);
			// Keeps the closest icon that lies within the radius; only x and y count, so depth is
			// ignored.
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
		// The page size here is MONSTER_IMAGE_NUM, which lines up with the paging in
		// SetupMonsterImages when monsterImage holds 15 sprites.
		int index = (currentPage - 1) * MONSTER_IMAGE_NUM + findMonster;
		
		if (index < this.gachaInfo.GachaMonsters.Count)
		{
			int monsterId = this.gachaInfo.GachaMonsters[index].MonsterId;
			int monsterLevel = this.gachaInfo.GachaMonsters[index].MonsterLv;
			int monsterSkillLevel = this.gachaInfo.GachaMonsters[index].MonsterSkillLv;
			int monsterExp = this.gachaInfo.GachaMonsters[index].MonsterExp;
			// An id of -1 opens no dialog.
			if (monsterId != -1)
			{
				this.isBusy = true;
				
				var response = new MonsterDetailDialog.ResponseParameter();
	            response.Button = MonsterDetailDialog.ButtonType.Close;
	            response.Dialog = MonsterDetailDialog.DialogType.Monster;
				
				// リーダースキルを取得する
				int leaderSkillId = 0;
				DataMonsterRow monsterRow = DataTableUtility.GetMonsterData( monsterId );
				if (monsterRow != null)
				{
					leaderSkillId = monsterRow.leader_skill_id;
				}
				
				// Builds a temporary monster from the gacha entry's id, level, exp and skill
				// level, plus the leader skill from the data table (0 if the id has no row), so
				// the dialog can show its stats.
				MessageMonsterInfo messageInfo = new MessageMonsterInfo(0, monsterId, monsterLevel, monsterExp, monsterSkillLevel, 0, leaderSkillId, 0, 0);
				MonsterInfo info = new MonsterInfo(messageInfo);
				info.Update();
				response.MyMonsterInfo = info;
				
	            response.CloseButtonCallback = delegate()
	            {
					// Taps are accepted again only after the dialog is closed.
					this.isBusy = false;
	            };
	            MonsterDetailDialog.Instance.ShowDialog(response);
			}
		}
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
