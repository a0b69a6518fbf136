using UnityEngine;

/// <summary>
/// Base for a monster skill's data and its countdown. Subclasses give the id, display text, base
/// and level-boosted value and time, and levelup settings. The base class keeps remainingTime,
/// which ResetReminingTime fills from the boosted GetTime, MinusReminingTime lowers without going
/// below zero, and SetRemainingTime overwrites. It also exposes cut-in timing and start and end
/// callback fields for other code to set.
/// </summary>
public abstract class MonsterSkillInfo {
	
	//残り時間保存用
	protected float remainingTime;
	
	public SkillCutInParam.CutInTimeDefine CutInTime;
	public SkillCutInParam.SkillCutInCallBack StartCallBack;
	public SkillCutInParam.SkillCutInCallBack EndCallBack;
	
	public abstract MonsterInfo GetOwner();
	public abstract int GetId();
	public abstract string GetViewName();
	public abstract string GetDetail();
	public abstract float GetTime();
	public abstract int GetSkillValue();
	public abstract string GetCutInImage();

	public abstract int GetBaseSkillValue();
	public abstract float GetBaseTime();
	public abstract int GetSkillLevel();
	public abstract int GetLevelupValue();
	public abstract int GetLevelupTarget();
	
	public float GetReminingTime() {
		return remainingTime;
	}
	/// <summary>
	/// Subtracting past zero clamps to exactly 0, e.g. 0.3 minus 0.5 leaves 0, never a negative
	/// time.
	/// </summary>
	public void MinusReminingTime(float time) {
		remainingTime -= time;
		if (remainingTime <= 0f) {
			remainingTime = 0f;
		}
	}
	/// <summary>
	/// Uses GetTime, so the restored time includes any level boost when the levelup target is time.
	/// </summary>
	public void ResetReminingTime() {
		remainingTime = GetTime();
	}
	public void SetRemainingTime(float t) {
		remainingTime = t;
	}
}
