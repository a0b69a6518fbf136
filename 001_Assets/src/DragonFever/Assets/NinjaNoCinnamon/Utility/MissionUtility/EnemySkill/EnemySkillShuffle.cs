/*
 * Implements a one-shot enemy skill that shuffles the five monster panels and their attack areas.
 * At round init it records their local positions; at round start it plays a cut-in, whose end
 * builds a random permutation of 0 to 4 and moves monster panel i and attack area i to recorded
 * slot idx. The recorded positions are put back by ForceCancel at round end or continue. Both the
 * recording and the cut-in must happen in that order, and at least five entries must exist in each
 * list.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 攻撃エリアとモンスターの並びをシャッフルする
/// </summary>
public class EnemySkillShuffle : AbstractEnemySkill
{
	/// <summary>
	/// 元の場所情報
	/// </summary>
	private List<Vector3> posAreas = new List<Vector3>(
	);
	
	/// <summary>
	/// 元の場所情報
	/// </summary>
	private List<Vector3> posPanels = new List<Vector3>(
	);

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public EnemySkillShuffle()
	{
	}

	/// <summary>
	/// メッセージを受け取った
	/// </summary>
	/// <param name="type">メッセージ種類</param>
	/// <param name="msg">メッセージ</param>
	public override void OnMessage(MissionMessage type, object msg)
	{
		switch (type) {
		case MissionMessage.OnRoundInit:
			// Positions are appended without clearing, and both the shuffle and the restore read
			// indexes 0 to 4 of these lists.
			for (int i = 0; i < MissionGlobal.Stage.Stage3D.AttackAreas.Length; i++) {
				Vector3 pos = new Vector3 ();
				Vector3 apos = MissionGlobal.Stage.Stage3D.AttackAreas [i].gameObject.transform.localPosition;
				pos.Set (apos.x, apos.y, apos.z);
				this.posAreas.Add (pos);
			}
			for (int i = 0; i < MissionGlobal.Stage.GUI2D.MonsterPanels.Count; i++) {
				Vector3 pos = new Vector3 ();
				Vector3 apos = MissionGlobal.Stage.GUI2D.MonsterPanels [i].gameObject.transform.localPosition;
				pos.Set (apos.x, apos.y, apos.z);
				this.posPanels.Add (pos);
			}
			break;
		case MissionMessage.OnRoundStart:
			if (MissionGlobal.Skill.State.IsStopEnemySkill ()) {
				break;
			}
			// Fires only once; the owner's HP is not checked, unlike the attack-start skills.
			if (!this.IsEndSkill && !this.IsEnable) {
				this.IsEnable = true;
				this.IsEndSkill = true;
				StartCutInAnimation (null, this.EndCutInAnimation);
			}
			break;
		case MissionMessage.OnRoundEnd:
		case MissionMessage.OnContinue:
			this.ForceCancel ();
			break;
		}
	}

	/// <summary>
	/// スキルを無理やり終了する
	/// </summary>
	public override void ForceCancel()
	{
		if (this.IsEnable) {
			this.IsEnable = false;
			// While Parent.HasEnableSkill(131) is true, positions stay where they are.
			if (!this.Parent.HasEnableSkill (131)) {
				AttackArea[] areas = MissionGlobal.Stage.Stage3D.AttackAreas;
				List<MonsterPanel2D> mons = MissionGlobal.Stage.GUI2D.MonsterPanels;
				// Restores the first five recorded entries, so a panel and its area go back to
				// their own slot.
				for (int i = 0; i < 5; i++) {
					mons [i].gameObject.transform.localPosition = this.posPanels [i];
					areas [i].gameObject.transform.localPosition = this.posAreas [i];
				}
			}
		}
	}
	
	/// <summary>
	/// スキルを無理やり終了する
	/// </summary>
	/// <param name="target">対象のモンスターパネル2D</param>
	public override void ForceCancel(MonsterPanel2D target)
	{
	}
	
	/// <summary>
	/// 指定されたモンスターがターゲットかどうか
	/// </summary>
	/// <param name="mi">対象のモンスター</param>
	/// <returns>ターゲットかどうか</returns>
	public override bool IsTarget(MonsterInfo mi)
	{
		return false;
	}
	
	/// <summary>
	/// カットインアニメーション終了
	/// </summary>
	public void EndCutInAnimation()
	{
		// 入れ替えコードを作る
		List<int> choices = new List<int> ();
		// Each i is inserted at Random.Range(0, Count), an index below the current count (0 when
		// empty): i=0 gives [0], i=1 gives [1,0], i=2 may give [1,2,0], and so on up to a
		// permutation of 0 to 4.
		for (int i = 0; i < 5; i++) {
			choices.Insert (UnityEngine.Random.Range (0, choices.Count), i);
		}

		AttackArea[] areas = MissionGlobal.Stage.Stage3D.AttackAreas;
		List<MonsterPanel2D> mons = MissionGlobal.Stage.GUI2D.MonsterPanels;
		// Panel i and area i share the same idx, so each monster stays paired with its attack area
		// after the move.
		for (int i = 0; i < 5; i++) {
			int idx = choices [i];
			mons [i].gameObject.transform.localPosition = this.posPanels [idx];
			areas [i].gameObject.transform.localPosition = this.posAreas [idx];
		}
	}
}
