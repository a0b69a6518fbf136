using UnityEngine;
using E = Dorbetor.PELRILIO.DragonFever.Protocol;

/// <summary>
/// バナー基底クラス
/// </summary>
public class BannerBase : MonoBehaviour
{
	/// <summary>
	/// 入力ブロック状態を取得もしくは設定します.
	/// </summary>
	/// <value>入力ブロック状態.</value>
	public static bool InputBlock { get; set; }
	
	/// <summary>
	/// Runs on tap only while the static InputBlock is false.
	/// </summary>
	public System.Action OnButtonClick;

	public UIButton button;
	public SpriteText title;		//バナータイトル

	// Use this for initialization
	void Start ()
	{
		this.button.AddInputDelegate( inputFunc );
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void inputFunc( ref POINTER_INFO ptr )
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP )
		{
			// InputBlock is static, so it blocks every banner at once.
			if( !InputBlock && this.OnButtonClick!= null)
			{
				// The Decide sound plays only when a handler actually runs.
				SeHandler.Instance.Play( SeID.Decide );
				OnButtonClick();
			}
		}
	}
}
