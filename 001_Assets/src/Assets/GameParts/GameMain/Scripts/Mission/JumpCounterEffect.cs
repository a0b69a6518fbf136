/*
 * Shows a floating number as a pooled effect. Callers set the text with SetCount and either a
 * fixed colour with SetColor or a cycling one with SetMixColorMode. StartEffect then plays the
 * JumpCounter animation. Update adds up elapsed time and calls ReleaseInstance once it passes
 * destroyTime, which Start reads from that animation's length. SetColor switches mix mode off, so
 * SetMixColorMode(true) has to come after it.
 */
using UnityEngine;

/// <summary>
/// ジャンプカウンターエフェクトクラス
/// </summary>
public class JumpCounterEffect : AbstractEffectObject
{
	// テキストでカウンターを表示する
	public SpriteText text;
	// 大きくなってフェードアウトする演出のアニメーション
	public AnimationObject anim;
	
	bool start;
	float timer;
	float destroyTime;

    bool mixColorMode;
    int colorIndex;
    /// <summary>
    /// Shared by all instances; in mix mode the text steps through these six colours in this order,
    /// one per frame.
    /// </summary>
    static Color[] colors = 
    {
        FontDefines.DamageColorDark,
        FontDefines.DamageColorFire,
        FontDefines.DamageColorLight,
        FontDefines.DamageColorWater,
        FontDefines.DamageColorWood,
        FontDefines.DamageColorNothing
    };

    public override EffectObjectType GetEffectObjectType()
    {
        return EffectObjectType.JumpCounter;
    }

    public override void SetEffectObjectType(EffectObjectType type) { }

    public void SetCount(int c)
    {
        this.text.Text = c.ToString();
    }

    public void SetColor(Color c)
    {
        this.text.Color = c;
        mixColorMode = false;
    }

    public void SetMixColorMode(bool mix)
    {
        mixColorMode = mix;
    }
    
    public override void StartEffect()
    {
        this.gameObject.SetActive(true);
        this.anim.StartAnimation(AnimationObject.JumpCounter, false);
        start = true;
    }
    
    public override void ResetParams()
    {
        // colorIndex is not reset here, so a reused instance continues cycling from where it
        // stopped.
        start = false;
        timer = 0;
        anim.StopAnimation();
        this.gameObject.SetActive(false);
    }
    
	void Start ()
	{
        this.destroyTime = this.anim.GetAnimationLength(AnimationObject.JumpCounter);
	}
	
	void Update ()
	{
		if(!start)
		{
			return;
		}
		
		timer += Time.deltaTime;

        if (mixColorMode)
        {
            // The index moves forward before it is used, and after the last entry (index 5) it
            // wraps back to 0.
            colorIndex++;
            if (colorIndex >= colors.Length)
            {
                colorIndex = 0;
            }
            text.Color = colors[colorIndex];
        }

        if (timer > this.destroyTime)
        {
			ReleaseInstance();
		}
	}
}
