/*
 * Static helpers that fan a mission message out to listeners. Every method returns at once unless
 * MissionGlobal.IsEnable is true, so messages sent outside Initialize and Play are dropped.
 * SendToAll delivers to the player's monster panels, then to the enemies, then to the gimmick
 * manager, and last to the skill manager.
 */
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;

/// <summary>
/// 送信クラス
/// </summary>
public class MissionMessageProxy
{
	/// <summary>
	/// 全員に送信
	/// </summary>
	public static void SendToAll(MissionMessage type, object msg)
	{
		if (!MissionGlobal.IsEnable) return;

		SendToMonsters(type, msg);
		SendToEnemies (type, msg);
		MissionGlobal.Gimmick.OnMessage(type, msg);
		MissionGlobal.Skill.OnMessage(type, msg);
	}

	/// <summary>
	/// 自分のモンスター全員に送信
	/// </summary>
	public static void SendToMonsters(MissionMessage type, object msg)
	{
		if (!MissionGlobal.IsEnable) return;

		var panels = MissionGlobal.Stage.GUI2D.MonsterPanels;
		for (int i = 0; i < panels.Count; i++)
		{
			panels[i].StateMachine.OnMessage(type, msg);
		}
	}

	/// <summary>
	/// エネミー全員に送信
	/// </summary>
	public static void SendToEnemies(MissionMessage type, object msg)
	{
		if (!MissionGlobal.IsEnable) return;

		var panels = MissionGlobal.Stage.GUI2D.AllEnemyPanels;
		foreach (var kv in panels)
		{
			// Only enemies currently in the round receive the message. The enemy skill manager is
			// told about the round enemies afterwards either way.
			if (kv.Value.IsRoundIn)
			{
				kv.Value.StateMachine.OnMessage(type, msg);
			}
		}

		MissionGlobal.EnemySkill.OnMessageRoundEnemies(type, msg);
	}

	/// <summary>
	/// 味方が受け取るモンスターを決めて送信
	/// </summary>
	public static void SendToMonster(MissionMessage type, object msg, MonsterPanel2D to)
	{
		if (!MissionGlobal.IsEnable) return;

		if (to != null)
		{
			to.StateMachine.OnMessage(type, msg);
		}
	}

	/// <summary>
	/// 敵が受け取るモンスターを決めて送信
	/// </summary>
	public static void SendToEnemy(MissionMessage type, object msg, EnemyPanel2D to)
	{
		if (!MissionGlobal.IsEnable) return;

		if (to != null)
		{
			to.StateMachine.OnMessage(type, msg);
		}
		// The enemy skill manager is notified even when the target panel is null.
		MissionGlobal.EnemySkill.OnMessageEnemy(type, msg, to);
	}
}
