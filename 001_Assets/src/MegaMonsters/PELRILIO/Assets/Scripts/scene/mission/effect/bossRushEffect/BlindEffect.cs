/*
 * Shows a full-screen darkness or poison overlay and gently pulses its scale while enabled; when
 * off, it is parked far above the scene instead of being deactivated.
 */
using UnityEngine;

// ボスラッシュ限定
public class BlindEffect : MonoBehaviour
{
	//---------------------
	// パブリック
	public enum MaterialType : int
	{
		Darkness,	// 暗闇 = Hit
		Poison,		// 毒 = 紫
	}
	public Material[]   effectMaterial;
	public SimpleSprite blindEffect;
	
	//---------------------
	public	float defaultAnimSpeed	= 120.0f;
	public	float defaultScale		= 0.01f;
	private float animSpeed;
	
	private Vector3 effectScale		= Vector3.one;

	private bool effectEnabled;
	private bool pauseEnabled;

	private Vector3 standByLocation = new Vector3(0f, 10000f, 0f);


	void Start()
	{
		this.transform.localPosition	= standByLocation;
		this.transform.localScale		= effectScale;
		
		effectEnabled = false;
	}

		
	void Update()
	{
		// animSpeed is a phase in degrees that advances defaultAnimSpeed per second and wraps at
		// 360; x and y scale become 1 plus defaultScale times its sine, so 120 and 0.01 give a
		// 3-second swing between 0.99 and 1.01.
		if ( effectEnabled == true && pauseEnabled == false )
		{
			// 波のように大きくなる / 小さくなる
			animSpeed		+= defaultAnimSpeed * Time.deltaTime;
			if ( animSpeed > 360 )
			{
				animSpeed	-= 360;
			}
			float size		= defaultScale * Mathf.Sin( animSpeed * Mathf.Deg2Rad );
			effectScale.x	= 1.0f + size;
			effectScale.y	= 1.0f + size;
			this.transform.localScale = effectScale;
        }	
    }
		
	public void Enable( MaterialType materialType )
	{
		// effectMaterial needs Darkness at index 0 and Poison at index 1; Disable keeps the phase,
		// so a later Enable resumes the pulse where it stopped.
		if ( materialType == MaterialType.Darkness )
		{
			blindEffect.renderer.material = effectMaterial[0];
		}
		else if ( materialType == MaterialType.Poison )
		{
			blindEffect.renderer.material = effectMaterial[1];
		}
		else
		{
			Debug.LogError("not found material");
		}
		effectEnabled = true;
		this.transform.localPosition = Vector3.zero;
	}

	public void Disable()
	{
		effectEnabled = false;
		this.transform.localPosition = standByLocation;
	}

	public void Pause( bool pause )
	{
		pauseEnabled = pause;
	}
}
