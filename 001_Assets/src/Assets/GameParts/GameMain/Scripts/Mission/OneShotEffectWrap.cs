/*
 * Parents an effect under the anim object through WrapEffect and destroys the whole GameObject
 * once the elapsed time exceeds destroyTime. Without WrapEffect, destroyTime stays 0 and the
 * object is removed on its first frame with a positive deltaTime.
 */
using UnityEngine;

/// <summary>
/// エフェクト１回出たら消える用のクラス
/// </summary>
public class OneShotEffectWrap : MonoBehaviour
{	
	float timer;
	float destroyTime;
    public AnimationObject anim;

    /// <summary>
    /// The effect is placed under anim's object, so it is destroyed along with this wrapper.
    /// </summary>
    public void WrapEffect(GameObject effect, float destroyTime)
    {
        UnityUtil.addChildGameObject(this.anim.gameObject, effect);
        this.destroyTime = destroyTime;
    }

    public AnimationObject GetAnimation()
    {
        return this.anim;
    }
    
	void Start ()
    {
		this.timer = 0;
	}
	
	void Update ()
	{	
        timer += Time.deltaTime;
        if (this.timer > this.destroyTime)
        {
			Destroy(this.gameObject);
		}
	}
}
