/*
 * Title screen. Start loads the resident scenes additively, shows the version and waits for the
 * loader, then reveals the start button through RevertStartButton. A tap plays a short squash
 * animation, then ProcessService runs the login chain: asset install if needed, DownloadChecker,
 * profile load, NetworkService, then TitleLoginSequence. Every failure calls RevertStartButton,
 * which restores the button and clears isBusy so the player can retry. For each callback-based
 * step, the coroutine calls Pause, lets the callback call Resume, and waits on Wait.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using E = Dorbetor.PELRILIO.DragonFever.Protocol;

/// <summary>
/// タイトルメニューです。
/// </summary>
public class TitleMenu : MonoBehaviour
{
	public UIButton button;				//タイトルボタン
	public UIProgressBar progressBar;	//進捗
	public SpriteText progressText;		//進捗
	public SpriteText gameIdText;		//ゲームID
	public SpriteText[] versionText;	//ゲームバージョン
	public SpriteText[] checkingText;	//チェック中メッセージ
	/// <summary>
	/// True from Start until setup finishes, and from a tap until a failure reverts it;
	/// OnStartButton ignores taps while it is set.
	/// </summary>
	private bool isBusy;
	private LoginSequentialControl mySequentialControl;

	/// <summary>
	/// 初回起動時に呼ばれます.
	/// </summary>
	IEnumerator Start()
	{
		this.isBusy = true;
		SceneLoader.Instance.RequestLoadLevelAdditive( "ResidentModule", typeof( ResidentModule ) );
		SceneLoader.Instance.RequestLoadLevelAdditive( "Tips", typeof( Tips ) );
		SceneLoader.Instance.RequestLoadLevelAdditive( "ModalDialog", typeof( ModalDialog ) );

		this.mySequentialControl = new LoginSequentialControl();

		var version = GameContext.Instance.VersionString;
		foreach( var uitext in versionText )
		{
			uitext.Text = version;
		}

		NetworkManager.Instance.ServiceResponse = null;

		// 初期シーンのロードが終わるまで待機
		yield return StartCoroutine( SceneLoader.Instance.WaitForReady() );

		// ボタンの初期化
		//画面タップ前ボタンを非表示にしとく
		button.animation.Stop();
		// The button stays hidden at zero scale until RevertStartButton sets scale one and replays
		// its animation.
		button.renderer.enabled = false;
		button.transform.localScale = Vector3.zero;

		// シーンの準備完了を通知
		SceneLoader.Instance.RequestActiveLevel();

		RevertStartButton();
		this.isBusy = false;
	}

	private void OnStartButton()
	{
		if( this.isBusy ) return;
		this.isBusy = true;

		this.StartCoroutine( ProcessOnButton() );
	}

	private void OnTosButton()
	{
		Application.OpenURL( GameContext.Instance.TOSUrl );
	}

	IEnumerator ProcessOnButton()
	{
		yield return this.StartCoroutine( this.StartButtonAnim() );
		yield return this.StartCoroutine( this.ProcessService() );
	}

	private IEnumerator StartButtonAnim()
	{
		// SE
		SeHandler.Instance.Play( SeID.Decide );

		//初回ログイン情報取得処理を開始しきるまで、少し回転させる
		float buttonAnimSpd = 0;
		button.animation.Stop();
		if( !button.renderer.enabled ) button.renderer.enabled = true;

		do
		{
			yield return null;

			// The angle grows at 720 degrees per second and the loop stops at 90, so the animation
			// lasts about 0.125 s. At 45 degrees sin is about 0.707 and the scale is about (1.707,
			// 0.293).
			buttonAnimSpd += 360f * Time.deltaTime * 2;
			var buttonScale = Mathf.Sin( buttonAnimSpd * Mathf.Deg2Rad );
			button.transform.localScale = new Vector3( 1f + buttonScale, 1f - buttonScale, 1f );

		} while( buttonAnimSpd < 90 );

		// The button is hidden at zero scale while the service runs; a failure restores it.
		button.transform.localScale = Vector3.zero;
	}

	private void RevertStartButton()
	{
		button.transform.localScale = Vector3.one;
		button.animation.Play();
		this.isBusy = false;
		this.hideCheckingText( true );
	}

	private void setCheckingText( string key )
	{
		foreach( var uitext in checkingText )
		{
			uitext.Text = key;
		}
	}

	private void hideCheckingText( bool hide )
	{
		foreach( var uitext in checkingText )
		{
			uitext.Hide( hide );
		}

		// Hiding also hides the progress bar. Showing leaves the bar alone, because only the
		// install path needs it.
		if( hide ) this.progressBar.Hide( true );
	}

	private void updateProgress( float progress )
	{
		// The value is padded to width 3 and truncated: 0.5 gives " 50%" and 0.999 gives " 99%".
		this.progressText.Text = string.Format( "{0, 3}%", (int)( progress * 100 ) );
		this.progressBar.Value = progress;
	}

	private class LoginSequentialControl : SequentialControl
	{
		public bool ServiceError { get; set; }
		public bool Logined { get; set; }
	}

	private IEnumerator ProcessService()
	{
		this.setCheckingText( "$_TITLE_DATA_CHECKING" );
		this.hideCheckingText( false );

		var loader = AssetLoader.Create();
		// If assets are not ready, the cache is cleared and an install runs. If they are still not
		// ready afterwards, the out-of-space message is shown and the button restored.
		if( !loader.isReady() )
		{
			this.setCheckingText( "$_TITLE_DATA_INSTALLING" );
			this.progressBar.Hide( false );
			this.updateProgress( 0 );
			AssetBundleUtility.CleanCache();

			yield return this.StartCoroutine( loader.Setup( ( progress ) =>
			{
				this.updateProgress( progress );
			} ) );

			if( !loader.isReady() )
			{
				ModalDialog.Small.Open( new ModalDialog.ResponseParameter( StaticMessage.GetMessage( "$_SYSTEM_ERROR_OUT_OF_SPACE" ) ) );
				this.RevertStartButton();
				yield break;
			}
		}

		// Starts as Error, so anything other than an Ok from the checker counts as failure.
		DownloadChecker.Result resultCode = DownloadChecker.Result.Error;
		this.mySequentialControl.Pause();

		var download = GameObjectUtility.CreateWithComponent<DownloadChecker>( this.gameObject );
		download.Callback += ( result ) =>
		{
			resultCode = result;
			this.mySequentialControl.Resume();
		};
		yield return this.StartCoroutine( this.mySequentialControl.Wait() );

		this.hideCheckingText( true );
		if( resultCode != DownloadChecker.Result.Ok )
		{
			// On a failed check, both the asset cache and the stored service response are cleared
			// before retrying.
			AssetBundleUtility.CleanCache();
			NetworkManager.Instance.ServiceResponse = null;
			this.RevertStartButton();
			yield break;
		}

		// UserProfile の load
		Observer.UserProfile.Load();

		// ログイン情報取得
		this.mySequentialControl.Pause();

		var service = GameObjectUtility.CreateWithComponent<NetworkService>( this.gameObject );
		service.OnReceiveResponse += ( success ) =>
		{
			// A false result from NetworkService becomes ServiceError, which ends the chain below.
			this.mySequentialControl.ServiceError = !success;
			this.mySequentialControl.Resume();
		};
		yield return this.StartCoroutine( this.mySequentialControl.Wait() );

		if( this.mySequentialControl.ServiceError )
		{
			this.RevertStartButton();
			yield break;
		}

		// 正常時はシーケンスに従って進む
		var _ = GameObjectUtility.CreateWithComponent<TitleLoginSequence>( this.gameObject );
		// Only errors are handled here; on success TitleLoginSequence carries on and the button
		// stays busy.
		_.ErrorCallback += () =>
		{
			this.RevertStartButton();
		};
	}
}
