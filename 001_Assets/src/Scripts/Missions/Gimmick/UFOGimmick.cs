/*
 * Schedules UFO appearances per round from Params, and turns a broken UFO into a bonus skill cast
 * by LuckyDaemon. Round 0 starts at OnRoundStart and later rounds at OnRoundDropBonusGem. StartUFO
 * hands the stage UFO controller a Param carrying the current HP and this callback. UFOCallBack
 * keeps HP in sync on hits, starts the skill and refills HP on a break, clears CurrentParam on
 * exit, and tries the next entry when the UFO hides.
 */
using System.Collections.Generic;
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever;

public class UFOGimmick : AbstractGimmick
{
	public const int LuckyDaemonMonsterId = 99013;

	public int HPMax;
	public int HP;
	public List<UFOGimmickParam> Params = new List<UFOGimmickParam>();
	public UFOGimmickParam CurrentParam;
	public MonsterInfo LuckyDaemon;
	public bool IsSkillStarted = false;

	/// <summary>
	/// Kept so the GUI can be given the skill to show its remaining time once the cut-in ends.
	/// </summary>
	private DummyMonsterSkillInfo si;

	public UFOGimmick()
	{
		GimmickId = 1;
	}

	public void ResetHP()
	{
		HP = HPMax;
	}

	public override void OnMessage(MissionMessage type, object msg)
	{
		switch (type) {
		case MissionMessage.OnRoundStart:

			if (MissionGlobal.Mission.CurrentRoundId == 0) {
				this.StartUFO();
			}
			break;

		case MissionMessage.OnRoundDropBonusGem:

			if (MissionGlobal.Mission.CurrentRoundId != 0) {
				this.StartUFO();
			}
			break;

		case MissionMessage.OnCleanUp:
			MissionGlobal.Stage.Stage3D.UFO.SetVisible(false);
			MissionGlobal.Stage.Stage3D.UFO.SetVisible2D(false);
			break;
		}
	}

	public override void SetPause(bool pause)
	{
		MissionGlobal.Stage.Stage3D.UFO.Pause = pause;
	}

	private void StartUFO()
	{
		if (MissionGlobal.Controller.IsEndPhaseState())
			return;

		// Only one UFO at a time, and none while IsSkillStarted is set.
		if (CurrentParam != null)
			return;

		if (IsSkillStarted)
			return;

		// UFO出現ラウンドは1オリジン
		int round = MissionGlobal.Mission.CurrentRoundId + 1;

		for (int i = 0; i < Params.Count; i++) {
			UFOGimmickParam p = Params [i];

			if (p.IsStarted)
				continue;
			
			if (p.AnimationId <= 0)
				continue;

			// Example: CurrentRoundId 2 matches entries with RoundNo 3. IsStarted limits each
			// entry to one appearance. Several entries for the same round appear one after
			// another, because each Hide event calls StartUFO again.
			if (p.RoundNo == round) {
				this.CurrentParam = p;
				p.IsStarted = true;

				UFOController.Param param = new UFOController.Param();
				param.Listener = new UFOController.StateChangeCallBack(this.UFOCallBack);
				// HP carries over between appearances: a UFO that exits damaged comes back with
				// the same lowered HP, and only a break resets it to HPMax.
				param.HP = this.HP;
				param.AnimationFileMove = this.GetMoveAnimationFile(p.AnimationId);
				param.AnimationFileState = "luckydemon_anm_01";
				MissionGlobal.Stage.Stage3D.UFO.StartUFO(param);
				break;
			}
		}
	}

	public void UFOCallBack(UFOController.State state, UFOController.Param param)
	{
		switch (state) {
		case UFOController.State.Hit:
			this.HP = param.HP;
			break;

		case UFOController.State.Break:
			// StartBounusSkill reads CurrentParam for the skill id, so it must run before
			// CurrentParam is cleared.
			this.StartBounusSkill();
			this.ResetHP();
			this.CurrentParam = null;
			break;

		case UFOController.State.Exit:
			this.CurrentParam = null;
			break;

		case UFOController.State.Hide:
			this.StartUFO();
			break;

		}
	}

	private void StartBounusSkill()
	{
		// With no LuckyDaemon or no skill row, no skill starts and IsSkillStarted stays false, so
		// later UFOs can still appear.
		if (this.CurrentParam == null || this.LuckyDaemon == null)
			return;

		DataSkillRow skillData = DataTableUtility.GetSkillData(this.CurrentParam.SkillId);
		if (skillData == null)
			return;

		this.IsSkillStarted = true;

		si = new DummyMonsterSkillInfo(this.LuckyDaemon, skillData, this.CurrentParam.SkillLevel);
		si.CutInTime = SkillCutInParam.CutInTimeDefine.Long;
		si.EndCallBack = new SkillCutInParam.SkillCutInCallBack(this.SkillCutInEndCallBack);

		MissionGlobal.Skill.StartSkill(si);
	}

	public void SkillCutInEndCallBack()
	{
		MissionGlobal.Stage.GUI2D.UFOGimmick.Skill = si;
	}

	public string GetMoveAnimationFile(int id)
	{
		// Ids 1 to 10 map to their own move file; any other id uses the first one.
		switch (id) {
		case 1:
			return "UFOMove01";

		case 2:
			return "UFOMove02";

		case 3:
			return "UFOMove03";

		case 4:
			return "UFOMove04";

		case 5:
			return "UFOMove05";

		case 6:
			return "UFOMove06";

		case 7:
			return "UFOMove07";

		case 8:
			return "UFOMove08";

		case 9:
			return "UFOMove09";

		case 10:
			return "UFOMove10";

		default:
			return "UFOMove01";
		}
	}
}
