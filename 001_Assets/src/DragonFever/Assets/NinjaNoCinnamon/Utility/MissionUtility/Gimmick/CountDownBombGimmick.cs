/*
 * Implements a gimmick that drops a bomb each time MaxCount user coins have been dropped, showing
 * the remaining count in the GUI from round start. BombType chooses the bomb helper, and BombValue
 * and BombValueSub supply its parameters.
 */
using System;
using UnityEngine;

/// <summary>
/// カウントダウンでボムを降らせる
/// </summary>
public class CountDownBombGimmick : AbstractCountDownBombGimmick
{
	/// <summary>
	/// ボム種類
	/// </summary>
	public int BombType;
	
	/// <summary>
	/// ボム効果値
	/// </summary>
	public int BombValue;
	
	/// <summary>
	/// ボム効果値サブ
	/// </summary>
	public int BombValueSub;
	
	/// <summary>
	/// ボムを投下する最大カウント
	/// </summary>
	public int MaxCount;

	/// <summary>
	/// ボムを投下するカウント
	/// </summary>
	public int Count;
	
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public CountDownBombGimmick()
	{
		// GimmickId is fixed to 2 for this gimmick.
		this.GimmickId = 2;
	}

	/// <summary>
	/// メッセージを受け取った
	/// </summary>
	/// <param name="type">メッセージ種類</param>
	/// <param name="msg">メッセージ</param>
	public override void OnMessage(MissionMessage type, object msg)
	{
		switch (type) {
		case MissionMessage.OnRoundStart:
			MissionGlobal.Stage.GUI2D.CountDownBombGimmick.SetVisible(true);
			MissionGlobal.Stage.GUI2D.CountDownBombGimmick.SetCount(this.Count);
			break;
		case MissionMessage.OnDropUserCoin:
			// With MaxCount 3, the third coin brings Count to 0 and drops a bomb.
			this.Count--;
			if (this.Count <= 0) {
				// 1 plain bomb, 6 half-death bomb, 2 poison, 3 big poison, 4 confusion with
				// BombValue as ratio, 5 sleep with BombValueSub as time; any other value drops a
				// plain bomb.
				switch (this.BombType) {
				case 1:
					this.DropBomb (this.BombValue);
					break;
				case 6:
					this.DropBombHalf();
					break;
				case 2:
					this.DropPoison (this.BombValue, this.BombValueSub);
					break;
				case 3:
					this.DropPoisonBig (this.BombValue, this.BombValueSub);
					break;
				case 4:
					this.DropConfusion (this.BombValue);
					break;
				case 5:
					this.DropSleep (this.BombValueSub);
					break;
				default:
					this.DropBomb (this.BombValue);
					break;
				}
				// The count resets after the drop; with MaxCount 0 or less, Count stays at or
				// below 0, so every coin drops a bomb.
				this.Count = this.MaxCount;
			}
			MissionGlobal.Stage.GUI2D.CountDownBombGimmick.SetCount(this.Count);
			break;
		}
	}

	/// <summary>
	/// ポーズ中かどうか
	/// </summary>
	/// <param name="pause">ポーズ中かどうか</param>
	public override void SetPause(bool pause)
	{
	}
}
