/*
 * Shows a number as a pooled effect. Callers set its text, color or size, then StartEffect
 * activates the object, starts the DigitWave animation and begins timing. Update releases it back
 * to the pool once more than one second has passed. In mix-color mode the digits step through the
 * six damage colors, one per frame, and SetColor fixes a single color and turns that mode off.
 */
using UnityEngine;

/// <summary>
/// 数字をアニメーション表示し、一定時間後にプールへ戻すエフェクトクラス
/// </summary>
public class CounterEffect : AbstractEffectObject
{
  private static Color[] colors =
	{
		FontDefines.DamageColorDark,
		FontDefines.DamageColorFire,
		FontDefines.DamageColorLight,
		FontDefines.DamageColorWater,
		FontDefines.DamageColorWood,
		FontDefines.DamageColorNothing,
	};

	public SpriteText digit; 
	public AnimationObject anim;
	private float timer = 0f;
	private bool doanim = false;
	
	private bool mixColorMode = false;
	private int colorIndex;
	
	public override EffectObjectType GetEffectObjectType()
	{
		return EffectObjectType.Counter;
	}
	
	public override void SetEffectObjectType(EffectObjectType type)
	{
		
	}
	
	public void SetCount(int c)
	{
		this.digit.Text = c.ToString();
	}
	
	public void SetColor(Color c)
	{
		this.digit.Color = c;
		this.mixColorMode = false;
	}
	
	public void SetMixColorMode(bool mix)
	{
		this.mixColorMode = mix;
	}

	/// <summary>
	/// デフォルトを1.0とした拡大率を適用
	/// </summary>
	public void SetFontSizeScale(float ratio)
	{
		this.digit.SetCharacterSize(FontDefines.CounterFontSize * ratio);
	}

	public override void StartEffect()
	{
		this.gameObject.SetActive(true);
		this.anim.StartAnimation(AnimationObject.DigitWave);
		this.timer = 0.0f;
		this.doanim = true;
	}
	
	public override void ResetParams()
	{
		
	}
	
	void Start()
	{
		this.ResetParams();
	}
	
	void Update()
	{
		if (this.doanim)
		{
			this.timer += Time.deltaTime;
			
			// colorIndex is not reset between uses, so a reused counter continues the cycle where
			// it stopped, wrapping after the sixth color.
			if (this.mixColorMode)
			{
				colorIndex++;
				if (colorIndex >= colors.Length)
					colorIndex = 0;
				
				this.digit.Color = colors[colorIndex];
			}
			
			if (this.timer > 1.0f)
			{
				this.doanim = false;
				this.ReleaseInstance();
			}
		}
	}
}
