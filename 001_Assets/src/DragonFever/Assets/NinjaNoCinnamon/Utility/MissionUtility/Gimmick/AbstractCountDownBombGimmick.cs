/*
 * Base class for countdown gimmicks that supplies helpers to drop bombs from the 3D drop object
 * pool. Each helper asks the pool for an object of one drop type at the pool's coin drop position,
 * passes true and a source name, casts the result to the matching bomb class, resets its rotation
 * and sets its parameters. Subclasses choose the helper and the values.
 */
using UnityEngine;

/// <summary>
/// カウントダウンで攻撃するギミック基底クラス
/// </summary>
public abstract class AbstractCountDownBombGimmick : AbstractGimmick
{
	/// <summary>
	/// ボムを投下する
	/// </summary>
	/// <param name="damage">ダメージ</param>
	protected void DropBomb(int damage)
	{
		// The cast uses as, so the drop type must yield a Bomb component for the next lines to
		// run.
		Bomb bomb = MissionGlobal.Stage.Stage3D.DropObjectPool.DropObject(
			DropObjectType.Bomb,
			MissionGlobal.Stage.Stage3D.DropObjectPool.GetDropCoinPosition(),
			true, "CountDownBombGimmick") as Bomb;
		// Damage is set right after the drop, before the rotation is reset.
		bomb.Damage = damage;
		bomb.transform.rotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
	}

	/// <summary>
	/// ポイズンボムを投下する
	/// </summary>
	/// <param name="damage">ダメージ</param>
	/// <param name="time">持続時間</param>
	protected void DropPoison(int damage, int time)
	{
		PoisonBomb bomb = MissionGlobal.Stage.Stage3D.DropObjectPool.DropObject(
			DropObjectType.PoisonBomb, 
			MissionGlobal.Stage.Stage3D.DropObjectPool.GetDropCoinPosition(),
			true, "CountDownBombGimmick") as PoisonBomb;
		bomb.transform.rotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
		bomb.Damage = damage;
		// The time argument is stored in Range.
		bomb.Range = time;
	}

	/// <summary>
	/// ポイズンボムビッグを投下する
	/// </summary>
	/// <param name="damage">ダメージ</param>
	/// <param name="time">持続時間</param>
	protected void DropPoisonBig(int damage, int time)
	{
		PoisonBombBig bomb = MissionGlobal.Stage.Stage3D.DropObjectPool.DropObject(
			DropObjectType.PoisonBombBig, 
			MissionGlobal.Stage.Stage3D.DropObjectPool.GetDropCoinPosition(),
			true, "CountDownBombGimmick") as PoisonBombBig;
		bomb.transform.rotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
		bomb.Damage = damage;
		bomb.Range = time;
	}

	/// <summary>
	/// 睡眠ボムを投下する
	/// </summary>
	/// <param name="time">睡眠時間</param>
	protected void DropSleep(int time)
	{
		SleepBomb bomb = MissionGlobal.Stage.Stage3D.DropObjectPool.DropObject(
			DropObjectType.SleepBomb, 
			MissionGlobal.Stage.Stage3D.DropObjectPool.GetDropCoinPosition(),
			true, "CountDownBombGimmick") as SleepBomb;
		bomb.transform.rotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
		bomb.SleepTime = time;
	}
	
	/// <summary>
	/// 混乱ボムを投下する
	/// </summary>
	/// <param name="ratio">混乱割合</param>
	protected void DropConfusion(int ratio)
	{
		// ratio is passed through unchanged as the bomb's Ratio.
		ConfusionBomb bomb = MissionGlobal.Stage.Stage3D.DropObjectPool.DropObject(
			DropObjectType.ConfusionBomb, 
			MissionGlobal.Stage.Stage3D.DropObjectPool.GetDropCoinPosition(),
			true, "CountDownBombGimmick") as ConfusionBomb;
		bomb.transform.rotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
		bomb.Ratio = ratio;
	}

	/// <summary>
	/// 死のゲージボムを投下する
	/// </summary>
	protected void DropBombHalf()
	{
		Bomb bomb = MissionGlobal.Stage.Stage3D.DropObjectPool.DropObject(
			DropObjectType.Bomb,
			MissionGlobal.Stage.Stage3D.DropObjectPool.GetDropCoinPosition(),
			true, "CountDownBombGimmick") as Bomb;
		// No damage is set; the bomb is switched to HalfDeath.
		bomb.SetBombType(Bomb.BombTypeEnum.HalfDeath);
		bomb.transform.rotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
	}
}
