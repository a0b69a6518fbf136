/*
 * Drives the GameObject's legacy Animation component by clip name and tracks which clips were
 * started, so they can be paused by setting their speed. StartAnimation either queues a clip, or
 * stops and resets everything before playing it. Each started name is recorded so that SetPause
 * can reach it later. animationEndFlag is a one-shot end flag: it is cleared on start and set by
 * StopAnimation or by an outside call to SetEndOneShotAnimation. The static strings are clip names
 * that callers pass in.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimationObject : MonoBehaviour {
	private bool animationEndFlag = false;
	/// <summary>
	/// Clip names started since the last StopAnimation; only these have their speed changed by
	/// SetPause.
	/// </summary>
	private List<string> names = new List<string>();

	/// <summary>
	/// Values must match clip names in the Animation component and can differ from the field names;
	/// for example, JumpCounter plays MonsterDamageCountUp.
	/// </summary>
	public static string SimpleSmall = "SimpleSmall";
	public static string SimpleBig = "SimpleBig";
	public static string SimpleVibeHorizon = "SimpleVibeHorizon";
	public static string SimpleVibeVertical = "SimpleVibeVertical";

	public static string DigitWave = "DigitWave";
	public static string ChanceBoxCutIn = "chancebox_frame";

	public static string JumpCounter = "MonsterDamageCountUp";
	public static string SkillTimer = "SimpleBig_ST";
	public static string AttackTurn = "SimpleBig_AT";

	public static string MonsterAttackUp = "MonsterAttackUp";
	public static string MonsterAttackFailed = "MonsterAttackFailed";
	public static string EnemyAttackDown = "EnemyAttackDown";
	public static string MonsterDamageVibe = "MonsterDamageVibe";
	public static string EnemyDamageVibe = "EnemyDamageVibe";

	public static string MonsterConfusion = "MonsterPanic";
	public static string EnemyConfusion = "EnemyPanic";

	public static string MonsterEjectOut = "MonsterBlownAway";
	public static string MonsterEjectIn = "MonsterIn";

	public static string ComboCounterCutIn = "ComboCounterCutIn";
	public static string ComboCounterFadeOut = "ComboCounterFadeOut";

	public static string EnemyEntry = "enemy_entry";
	public static string EnemyDead = "enemy_dead";

	public static string EnemyBarrierBump = "Enemy_BarrierBump";

	public static string BossEntry = "boss_entry";
	public static string BossBreak = "boss_break";
	public static string BossEscape = "boss_escape";

	public static string AdvantageIconScale = "AdvantageIconScale";

	public static string ef_attack_02 = "ef_attack_02";

	public static string ComboFrame = "combo_frame";

	public static string PusherShakeEnemy = "PusherShakeEnemy";
	public static string PusherShakeEnemySmall = "PusherShakeEnemySmall";
	public static string PusherShakePlayer = "PusherShakePlayer";
	
	public void StartAnimation(string name) {
		StartAnimation(name, false);
	}

	public void StartAnimation(string name, bool queue) {
		if (queue) {
			// Queued play does not stop or reset the current clip, so the transform keeps its
			// animated pose until the queue reaches this clip.
			animation.PlayQueued(name);
		} else {
			// Stopping first also resets the transform and clears names, so a direct play starts
			// from the identity transform with only this clip tracked.
			StopAnimation();
			animation.Play(name);
		}

		animationEndFlag = false;

		if (!names.Contains(name)) {
			names.Add(name);
		}

		// Sets speed 1 on every tracked clip, so a pause from earlier does not carry over into the
		// new play.
		SetPause(false);
	}
	
	public void StopAnimation() {
		if (animation.isPlaying) {
			animation.Stop();
			// Rewind puts clip time back to the start, so the next Play begins at frame zero.
			animation.Rewind();
		}

		// The transform is reset even when nothing was playing, which undoes any pose a finished
		// clip left behind.
		transform.localPosition = Vector3.zero;
		transform.localScale = Vector3.one;
		transform.localRotation = Quaternion.identity;

		animationEndFlag = true;

		// Must run before names.Clear, so that the stopped clips get speed 1 back; after clearing,
		// SetPause could no longer reach them.
		SetPause(false);

		names.Clear();
	}

	public void SetWrapMode(WrapMode mode) {
		animation.wrapMode = mode;
	}

	public void SetEndOneShotAnimation() {
		animationEndFlag = true;
	}

	public bool IsEndOneShotAnimation() {
		return animationEndFlag;
	}

	public void SetPause(bool pause) {
		float speed = 1f;
		if (pause) {
			// Speed 0 freezes each tracked clip at its current time; 1 resumes normal playback.
			speed = 0f;
		}
		
		for(int i = 0; i < names.Count; i++) {
			animation[names[i]].speed = speed;
		}
	}

	public float GetAnimationLength(string name) {
		return animation[name].length;
	}

	/// <summary>
	/// Unlike StopAnimation, this leaves rotation, playback and the end flag untouched.
	/// </summary>
	public void ForceResetTransform() {
		transform.localScale = Vector3.one;
		transform.localPosition = Vector3.zero;
	}

	public bool IsPlaying() {
		return animation.isPlaying;
	}
}
