/*
 * Cycles a banner through a list of guide image entries, fading each new image in and sending a
 * tap on the banner to BannerUtility.Guide with the current entry. A small state machine drives
 * it. Start creates the machine in NowLoading, an empty state, and nothing shows until Setup
 * supplies the list and switches to Fade. Fade makes the sprite transparent, calls SetImage and
 * brings alpha up to 1, then hands over to Idle, which after three seconds advances imageIndex and
 * returns to Fade. The states, the tap handler and NotifyImageLoaded all read the shared
 * imageIndex.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using E = Dorbetor.PELRILIO.DragonFever.Protocol;

public class BannerAutoImage : MonoBehaviour
{
	#region 定数
	/// <summary>
	/// Integer keys for the states: fsm.Add registers each state under one of these keys, and
	/// SetActivity switches to a state by its key.
	/// </summary>
	public class State
	{
		public const int Idle = 0;
		public const int Fade = 1;
		public const int NowLoading = 2;
	}
	#endregion

	#region public変数
	public UIButton3D button;
	public SimpleSprite image;
	public Material blankMaterial;
	#endregion

	#region private変数
	private TinyFsmController fsm;
	/// <summary>
	/// Entries in display order. The field stays null until Setup, and every method that reads it
	/// returns early while it is null.
	/// </summary>
	private List< E.MessageGuideImageInfo > gachaImageInfos;
	private int imageIndex;
	/// <summary>
	/// Material built once in Start and reused; SetImage only swaps its mainTexture.
	/// </summary>
	private Material imageMaterial;
	#endregion

	/// <summary>
	/// 待機.
	/// </summary>
	class Idle:TinyFsmState
	{
		/// <summary>
		/// 開始.
		/// </summary>
		public override void Enter()
		{
		}

		/// <summary>
		/// 更新.
		/// </summary>
		public override void Update( float deltaTime )
		{
			// 一定時間たったらバナー変更
			if( this.ElapsedSeconds > 3 )
			{
				// Context is the controller passed to TinyFsmController in Start. After more than
				// 3 seconds in Idle the index advances and Fade shows the new entry, then returns
				// here, so the cycle repeats.
				BannerAutoImage controller = this.Context as BannerAutoImage;
				controller.NextImage();
				this.SetActivity( State.Fade );
			}
		}

		/// <summary>
		/// 終了.
		/// </summary>
		public override void Leave()
		{
		}
	}

	/// <summary>
	/// フェードイン.
	/// </summary>
	class Fade:TinyFsmState
	{
		SimpleSprite targetImage;

		/// <summary>
		/// Only alpha changes; the colour stays white so the texture is shown unchanged.
		/// </summary>
		Color newColor = new Color( 1, 1, 1, 1 );

		/// <summary>
		/// 開始.
		/// </summary>
		public override void Enter()
		{
			// Alpha is reset on every Enter, so each fade starts from fully transparent, even if
			// the previous fade was cut off.
			newColor.a = 0;

			BannerAutoImage controller = this.Context as BannerAutoImage;
			this.targetImage = controller.image;
			this.targetImage.SetColor( newColor );

			// The texture is swapped only after the sprite is transparent, so the new image never
			// flashes at full opacity.
			controller.SetImage();
		}

		/// <summary>
		/// 更新.
		/// </summary>
		public override void Update( float deltaTime )
		{
			// Alpha grows by deltaTime, so a fade lasts about one second: at 60 fps it rises by
			// about 0.0167 per frame and needs about 60 frames.
			newColor.a += deltaTime;
			if( newColor.a >= 1 )
			{
				// Clamped because the last step can overshoot, for example 0.99 + 0.03 = 1.02.
				newColor.a = 1;
				this.targetImage.SetColor( newColor );

				this.SetActivity( State.Idle );
			}
			else
			{
				this.targetImage.SetColor( newColor );
			}
		}

		/// <summary>
		/// 終了.
		/// </summary>
		public override void Leave()
		{
			this.targetImage = null;
		}
	}

	/// <summary>
	/// ロード中.
	/// </summary>
	class NowLoading:TinyFsmState
	{
		/// <summary>
		/// 開始.
		/// </summary>
		public override void Enter()
		{
		}

		/// <summary>
		/// 更新.
		/// </summary>
		public override void Update( float deltaTime )
		{
		}

		/// <summary>
		/// 終了.
		/// </summary>
		public override void Leave()
		{
		}
	}

	/// <summary>
	/// Start.
	/// </summary>
	private void Start()
	{
		this.button.AddInputDelegate( this.InputCallback );

		// FSM初期化
		this.fsm = new TinyFsmController( this );
		fsm.Add( State.Idle, () => { return new Idle(); } );
		fsm.Add( State.Fade, () => { return new Fade(); } );
		fsm.Add( State.NowLoading, () => { return new NowLoading(); } );
		// The first state does nothing, so the banner stays idle until Setup starts the cycle.
		fsm.SetActivity( State.NowLoading );

		Shader spriteVetexColor = Shader.Find( "Sprite/Vertex Colored, Fast" );
		this.imageMaterial = new Material( spriteVetexColor );
	}

	/// <summary>
	/// Update.
	/// </summary>
	private void Update()
	{
		if( this.fsm != null )
		{
			this.fsm.Update();
		}
	}

	/// <summary>
	/// 次のボタンコールバック.
	/// </summary>
	private void OnNextButton()
	{
		if( this.gachaImageInfos == null )
		{
			return;
		}

		// Wraps forward: with 3 entries, index 2 becomes 3, which is greater than 2, so it resets
		// to 0.
		this.imageIndex += 1;

		if( this.imageIndex > this.gachaImageInfos.Count - 1 )
		{
			this.imageIndex = 0;
		}

		if( this.fsm != null )
		{
			this.fsm.SetActivity( State.Fade );
		}
	}

	/// <summary>
	/// 前へのボタンコールバック.
	/// </summary>
	private void OnPrevButton()
	{
		if( this.gachaImageInfos == null )
		{
			return;
		}

		this.imageIndex -= 1;
		
		// Wraps backward: index 0 becomes -1 and resets to Count - 1.
		if( this.imageIndex < 0 )
		{
			this.imageIndex = this.gachaImageInfos.Count - 1;
		}

		if( this.fsm != null )
		{
			this.fsm.SetActivity( State.Fade );
		}
	}

	/// <summary>
	/// ホームメニューからバナーのセットアップ.
	/// </summary>
	/// <param name="infos">バナー情報一覧.</param>
	public void Setup( List< E.MessageGuideImageInfo > infos )
	{
		// imageIndex is not reset here, so a new list is shown from the index left over from the
		// previous list.
		this.gachaImageInfos = infos;

		// Switching to Fade shows the entry at imageIndex right away, without waiting for Idle's
		// three seconds.
		if( this.fsm != null )
		{
			this.fsm.SetActivity( State.Fade );
		}
	}

	/// <summary>
	/// 次へ.
	/// </summary>
	private void NextImage()
	{
		if( this.gachaImageInfos == null )
		{
			return;
		}

		// Changes only the index; the caller switches state so that Fade displays it.
		this.imageIndex += 1;
		
		if( this.imageIndex > this.gachaImageInfos.Count - 1 )
		{
			this.imageIndex = 0;
		}
	}

	/// <summary>
	/// 画像設定.
	/// </summary>
	private void SetImage()
	{
		if( this.gachaImageInfos == null )
		{
			return;
		}

		E.MessageGuideImageInfo info = this.gachaImageInfos[ this.imageIndex ];
		// A null texture means the image has not loaded yet. The blank material is shown until
		// NotifyImageLoaded calls this method again.
		Texture2D texture = GuideImageManager.Instance.GetTexture( info.Id );
		if( texture != null )
		{
			this.imageMaterial.mainTexture = texture;
			this.image.renderer.material = this.imageMaterial;
		}
		else
		{
			this.image.renderer.material = this.blankMaterial;
		}
	}

	/// <summary>
	/// ロード完了通知.
	/// </summary>
	public void NotifyImageLoaded( E.MessageGuideImageInfo info )
	{
		if( this.gachaImageInfos == null )
		{
			return;
		}

		// Only a load for the entry on screen, matched by ImgUrl, refreshes the sprite. Other
		// entries pick up their texture when SetImage next reaches them.
		E.MessageGuideImageInfo target = this.gachaImageInfos[ this.imageIndex ];
		if( target.ImgUrl.Equals( info.ImgUrl ) )
		{
			this.SetImage();
		}
	}

	/// <summary>
	/// 入力コールバック.
	/// </summary>
	private void InputCallback( ref POINTER_INFO ptr )
	{
		// Taps act only when the list exists and has at least one entry.
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && this.gachaImageInfos != null && this.gachaImageInfos.Count > 0 )
		{
			BannerUtility.Guide( this.gachaImageInfos[ this.imageIndex ] );
		}
	}
}
