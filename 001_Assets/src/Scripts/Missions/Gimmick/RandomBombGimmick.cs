/*
 * Counts user coin drops down from MaxCount. Each time the count reaches zero, it fires one
 * randomly chosen bomb effect and refills the counter. The count is shown in the countdown bomb
 * GUI, and the drop helpers come from AbstractCountDownBombGimmick.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever;

public class RandomBombGimmick : AbstractCountDownBombGimmick
{
	public int MaxCount;
	public int Count;
	public List<RandomBombGimmickParam> Params = new List<RandomBombGimmickParam>();

	public RandomBombGimmick()
	{
		GimmickId = 3;
	}

	public override void OnMessage(MissionMessage type, object msg)
	{
		switch (type) {
		case MissionMessage.OnRoundStart:
			{
				MissionGlobal.Stage.GUI2D.CountDownBombGimmick.SetVisible(true);
				MissionGlobal.Stage.GUI2D.CountDownBombGimmick.SetCount(Count);
				break;
			}

		case MissionMessage.OnDropUserCoin:
			{
				// Example: with MaxCount 5, the GUI shows 5 at round start; the fifth user coin
				// takes Count to 0, fires a bomb, and the GUI shows 5 again.
				Count--;

				if (Count <= 0) {
					this.dropRandom();
					Count = MaxCount;
				}

				MissionGlobal.Stage.GUI2D.CountDownBombGimmick.SetCount(Count);
				break;
			}
		}
	}

	public override void SetPause(bool pause)
	{
	}

	private void dropRandom()
	{
		if (Params.Count <= 0)
			return;

		// Random.Range with int bounds excludes the upper bound, so every entry has an equal
		// chance.
		RandomBombGimmickParam p = Params[UnityEngine.Random.Range(0, Params.Count)];

		switch (p.BombType) {
		case 1:// 大小珠
			DropBomb(p.BombValue);
			break;

		case 6:// より大小珠
			DropBombHalf();
			break;

		case 2:// 毒泡
			DropPoison(p.BombValue, p.BombValueSub);
			break;

		case 3:// 大毒泡
			DropPoisonBig(p.BombValue, p.BombValueSub);
			break;

		case 4:// 混乱
			DropConfusion(p.BombValue);
			break;

		case 5:// 睡眠
			// Sleep uses only the sub value, and type 6 above uses neither value.
			DropSleep(p.BombValueSub);
			break;

		// Unknown bomb types fall back to the same drop as type 1.
		default:// 大小珠
			DropBomb(p.BombValue);
			break;
		}
	}
}
