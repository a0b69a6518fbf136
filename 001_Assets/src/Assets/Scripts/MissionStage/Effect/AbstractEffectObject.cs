/*
 * Base for pooled effect objects: SetEffectObjectPool binds the owning EffectObjectPool, and
 * ReleaseInstance resets the effect and hands it back, doing nothing when no pool is bound,
 * including after OnDestroy clears it.
 */
using UnityEngine;

public abstract class AbstractEffectObject : MonoBehaviour
{
	protected EffectObjectPool pool;
	
	public abstract EffectObjectType GetEffectObjectType();
	
	public abstract void SetEffectObjectType(EffectObjectType type);
	public abstract void StartEffect();
	public abstract void ResetParams();
	
	void OnDestroy()
	{
		this.pool = null;
	}

	/**
	 * エフェクトテーブルのインスタンスを設定します
	 */
	public void SetEffectObjectPool(EffectObjectPool pool)
	{
		this.pool = pool;
	}
	
	/**
	 * このエフェクトオブジェクトをプールに戻します
	 */
	public void ReleaseInstance()
	{
		if(pool != null)
		{
			ResetParams();
			pool.ReleaseObject(this);
		}
	}
}
