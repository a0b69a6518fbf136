/*
 * Adapts the normal mission flow for PvP. It shows PvpCoin in a PvP-coloured counter, skips chance
 * boxes and gimmicks, and never holds a bonus gem. It also turns an own-team death into an
 * immediate game over and flushes PlayerPvpInfo after the base finalize.
 */
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class MissionControllerPvp : MissionControllerNormal
{
	// タイム制限
	private const float TIME_LIMIT = 3 * 60f;

	protected override int CoinsCollected { get { return MissionGlobal.Mission.Result.PvpCoin; } }

	public override void OnInit()
	{
		base.OnInit();

		MissionGlobal.Stage.GUI2D.GoldCoinCounter.SetCoinColor(GoldCoinCounter.CoinColor.Pvp);
	}

	public override void OnFinalize()
	{
		base.OnFinalize();

		// スキル数などをクライアントに反映させる
		PlayerPvpInfo.FlushMissions();
	}

	protected override void CheckChanceBox() { }

	protected override bool CheckDeadEnemiesAndSelectGem()
	{
		return MissionGlobal.Mission.CurrentEnemies.GetHP() <= 0;
	}

	/// <summary>
	/// モンスターが死んでいたらフェーズを更新
	/// </summary>
	/// <returns>死んでいたらtrue</returns>
	protected override bool CheckDeadMyMonsters(bool continueable = true)
	{
		// The base check always runs with continueable false; on a death the state machine is
		// forced to GameOver and the game unpaused.
		bool died = base.CheckDeadMyMonsters(continueable: false);

		if (died) {
			MissionGlobal.Controller.ForceToGameOver();
			MissionGlobal.Main.PauseGame(false);
		}

		return died;
	}

	protected override void SetUpGimmicks() {}
}
