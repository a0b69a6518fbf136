using UnityEngine;
using System.Collections;
using Dorbetor.PELRILIO.DragonFever.Protocol;

/// <summary>
/// フレンド一覧で使うリストアイテムの親クラス.
/// </summary>
public abstract class BasePlayerListItem : MonoBehaviour
{
	/// <summary>
	/// 入力ロックに使う識別子.
	/// </summary>
	protected static readonly string inputLockKey = "FriendListItem";
	
	/// <summary>
	/// プレイヤー名表示用のテキストオブジェクト.
	/// </summary>
	public SpriteText playerName;
	
	/// <summary>
	/// ランク表示用のテキストオブジェクト.
	/// </summary>
	public SpriteText rank;

	/// <summary>
	/// モンスターレベル表示用のテキストオブジェクト.
	/// </summary>
	public SpriteText monsterLevelText;

	/// <summary>
	/// 選択用ボタンのオブジェクト.
	/// </summary>
	public UIButton3D selectButton;
	
	/// <summary>
	/// モンスター画像タップで詳細表示用ボタンのオブジェクト.
	/// </summary>
	public UIButton3D imageButton;

	/// <summary>
	/// ボタンアニメーションのオブジェクト.
	/// </summary>
	public Animation buttonAnimation;
	
	/// <summary>
	/// モンスター画像.
	/// </summary>
	public SimpleSprite monsterImage;
	
	/// <summary>
	/// UIListItemContainer.
	/// </summary>
	public UIListItemContainer itemContainer;

	/// <summary>
	/// 確定ボタンが押されたときのコールバック
	/// </summary>
	protected System.Action callbackConfirm;

	/// <summary>
	/// モンスター詳細用の情報.
	/// </summary>
	private MessageMonsterInfo monsterInfo;

	/// <summary>
	/// Start() から呼ばれます.
	/// </summary>
	protected virtual void OnStart()
	{
		// 何もしません。 このメソッドはサブクラスでオーバーライドして使用します。
	}

	/// <summary>
	/// ゲーム開始前に呼ばれる.
	/// </summary>
	private void Start()
	{
		// 選択ボタンの設定
		if (this.selectButton != null)
		{
			// Both buttons are optional. A prefab without one simply never receives that tap.
			this.selectButton.AddInputDelegate(this.InputDelegate);
		}

		// モンスター画像ボタンの設定
		if (this.imageButton != null)
		{
			this.imageButton.AddInputDelegate(this.InputDelegateImage);
		}

		// サブクラス固有の処理
		this.OnStart();
	}

	/// <summary>
	/// 選択用ボタンのコールバック
	/// </summary>
	/// <param name="ptr">UI入力イベント情報</param>
	private void InputDelegate(ref POINTER_INFO ptr)
	{
		// Taps are ignored while any collider lock is held or a monster detail dialog is open.
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && this.IsInputEnabled())
		{
			if (this.itemContainer != null)
			{
				UIScrollList list = this.itemContainer.GetScrollList();
				if (list != null && list.isScrolling == true)
				{
					// 縦スクロールしてる慣性があれば止める
					list.ScrollListTo(list.ScrollPosition);
				}
			}

			// SE再生
			SeHandler.Instance.Play(SeID.Decide);
			// 画面ロック開始
			InputBlocker.Instance.ColliderLock(inputLockKey);
			// ボタンアニメーション
			this.buttonAnimation.Play();
			// ボタンアニメーションの完了待ち
			this.StartCoroutine(this.WaitAnimAndInvoke());
		}
	}

	/// <summary>
	/// モンスター画像ボタンのコールバック
	/// </summary>
	/// <param name="ptr">UI入力イベント情報</param>
	private void InputDelegateImage(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && this.IsInputEnabled())
		{
			this.OpenMonsterDetailDialog();
		}
	}

	/// <summary>
	/// 入力が有効か.
	/// </summary>
	/// <returns>true:できる false:できない</returns>
	private bool IsInputEnabled()
	{
		// 画面がロックされてる?
		if (InputBlocker.Instance.ColliderLocked == true)
		{
			return false;
		}

		// モンスター詳細ダイアログが開いてる?
		MonsterDetailDialog monsterDetailDialog = MonsterDetailDialog.Instance;
		if (monsterDetailDialog != null && monsterDetailDialog.Opened)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// モンスター詳細ダイアログを開く.
	/// </summary>
	private void OpenMonsterDetailDialog()
	{
		// Does nothing until SetupMonsterIcon has stored a monster.
		if (this.monsterInfo != null)
		{
			// モンスター詳細ダイアログ
			var prms = new MonsterDetailDialog.ResponseParameter();
			prms.Button = MonsterDetailDialog.ButtonType.Close;
			prms.Dialog = MonsterDetailDialog.DialogType.Monster;
			prms.MyMonsterInfo = new MonsterInfo(this.monsterInfo);
			prms.MyMonsterInfo.Update(); // 元が古い情報だと正しく表示されない

			MonsterDetailDialog.Instance.ShowDialog(prms);

			// SE再生
			SeHandler.Instance.Play(SeID.Decide);
		}
	}

	/// <summary>
	/// モンスター画像のセットアップを行う
	/// </summary>
	/// <param name="monster">モンスター情報</param>
	protected void SetupMonsterIcon(MessageMonsterInfo monster)
	{
		// monsterInfo is stored even without monsterImage, so the image button can still open the
		// detail dialog. The level text uses the current culture's group separator, e.g. 1234
		// shows as "Lv:1,234" with a comma separator.
		this.monsterInfo = monster;
		
		if (this.monsterImage != null)
		{
			// モンスターのアイコン画像のセットアップ
			DataMonsterRow data = DataTableUtility.GetMonsterData(monster.MonsterId);
			this.monsterImage.SetMaterial(ResidentModule.Instance.MaterialBank.GetMonsterIconMaterial(data.icon_no));
			this.monsterImage.SetLowerLeftPixel(MonsterMenuUtility.LowerLeftPixel(data.icon_no));
			
			// モンスターレベル文字列
			this.monsterLevelText.Text = monster.Level.ToString("Lv:#,0");
		}
	}

	/// <summary>
	/// ボタンアニメーション完了を待ってコールバック呼び出し.
	/// </summary>
	/// <returns>The animation and invoke.</returns>
	private IEnumerator WaitAnimAndInvoke()
	{
		// The do-while always waits at least one frame before checking isPlaying.
		do
		{
			yield return null;
		} while (this.buttonAnimation.isPlaying);
		
		// サブクラスで設定されたコールバック関数が呼ばれているか
		if (this.callbackConfirm != null)
		{
			// サブクラス固有のコールバック呼び出し
			this.callbackConfirm();
		}
		else
		{
			// 画面ロック解除
			InputBlocker.Instance.ColliderUnlock(inputLockKey);
		}
	}
}
