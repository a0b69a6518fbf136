using UnityEngine;

/// <summary>
/// カウントダウンギミックのGUI
/// </summary>
public class CountDownBombGimmickGUI : MonoBehaviour
{
	/// <summary>
	/// アイコン
	/// </summary>
	public SimSprite CountDownBombIcon;
	
	/// <summary>
	/// テキスト
	/// </summary>
	public SpriteText CountDownBombText;
	
	/// <summary>
	/// アイコンアニメーション
	/// </summary>
	public AnimationObject CountDownIconAnimation;
	
	/// <summary>
	/// テキストアニメーション
	/// </summary>
	public AnimationObject CountDownTextAnimation;

	/// <summary>
	/// 初期化
	/// </summary>
	private void Awake()
	{
		// The GUI stays hidden until OnRoundStart shows it.
		this.SetVisible (false);
	}

	/// <summary>
	/// 表示状態を設定する
	/// </summary>
	/// <param name="visible">表示するか</param>
	public void SetVisible(bool visible)
	{
		// Icon and text are null-checked here, but SetCount does not check them.
		if (this.CountDownBombIcon != null) {
			this.CountDownBombIcon.gameObject.SetActive (visible);
		}
		if (this.CountDownBombText != null) {
			this.CountDownBombText.gameObject.SetActive (visible);
		}
	}

	/// <summary>
	/// カウント設定
	/// </summary>
	/// <param name="n">カウント</param>
	public void SetCount(int n)
	{
		// The icon animation replays on every count update.
		this.CountDownBombText.Text = n.ToString ();
		this.CountDownIconAnimation.StartAnimation (AnimationObject.SimpleBig);
	}
}
