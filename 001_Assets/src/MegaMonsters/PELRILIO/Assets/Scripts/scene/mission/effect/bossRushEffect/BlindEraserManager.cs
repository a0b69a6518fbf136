/*
 * While enabled and unpaused, checks the first taps reported by TapEffectManager each frame and
 * starts an idle BlindEraser at each pressed tap's world position. Enable chooses the overlay
 * material from the skill id, and Pause forwards to the overlay and every eraser.
 */
using UnityEngine;

// ボスラッシュ限定
public class BlindEraserManager : MonoBehaviour
{
	public float eraseSpeed = 0.1f;
	public BlindEraser[] erasers;
	public BlindEffect	 blindEffect;

	private bool blindEnabled;
	private bool pauseEnabled;
	
	//---------------------

	void Start()
	{
		blindEnabled = false;

		pauseEnabled = false;
	}
	
	void Update()
    {
		if ( blindEnabled == true && pauseEnabled == false )
		{
			Poll();
		}
	}

	private void Poll()
	{
		Camera camera = CameraUtility.GetMainCamera();
		if ( camera == null )
		{
			return;
		}

		// At most five tap slots are checked, fewer if there are fewer erasers; each pressed tap
		// takes the first ready eraser, and a tap that finds none is skipped.
		int count = Mathf.Min( erasers.Length, 5 );
		
		TapEffectManager taps = TapEffectManager.Instance;
		for ( int i = 0; i < count; ++i )
		{
			TapEffectManager.TapInfo info = taps.TapInfos[i];
			if ( info != null && info.enable == true && info.isDown == true )
			{
				for (int j = 0; j < erasers.Length; j++)
				{
					if( erasers[j].IsReady )
					{
						Vector3 clickPos = camera.ScreenToWorldPoint( new Vector3( info.pos.x, info.pos.y, 0f ));
						clickPos.z = 0;
						erasers[j].Play( clickPos, eraseSpeed );
						break;
					}	
				}
			}
		}
	}

	public void Enable( int skillId )
	{
		// Ids other than 138 and 145 enable erasing without switching the overlay on.
		blindEnabled = true;

		// 眼くらまし攻撃
		if ( skillId == 138 )
		{
			blindEffect.Enable( BlindEffect.MaterialType.Darkness );
		}
		// 毒霧攻撃
		else if ( skillId == 145 )
		{
			blindEffect.Enable( BlindEffect.MaterialType.Poison );
		}
	}
	
	public void Disable()
	{
		// Erasers already playing run to their end; only new ones stop starting.
		blindEnabled = false;

		blindEffect.Disable();
	}


	public void Pause( bool pause )
	{
		pauseEnabled = pause;

		blindEffect.Pause( pause );


		foreach ( BlindEraser eraser in erasers )
		{
			eraser.Pause( pause );
		}
	}
}
