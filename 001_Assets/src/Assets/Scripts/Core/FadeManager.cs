using UnityEngine;

/// <summary>
/// 画面全体のフェード（シーン切り替え、スタッフクレジット）。
/// 最初のシーンに置かれる常駐マネージャ。フェード中は fence で入力を止める。
/// </summary>
public class FadeManager : MonoBehaviour
{
	public delegate void Callback();

	public SimpleSprite fadeSprite;
	public GameObject fence;
	public float fadeSpeed = 4f;

	private Color fadeColor = new Color(0f, 0f, 0f, 0f);
	private float targetAlpha = 0f;
	private Callback callback;

	public static FadeManager Instance { get; private set; }

	public bool IsTransitioning { get; private set; }

	void Awake()
	{
		DontDestroyOnLoad(this);
		Instance = this;
	}

	void Start()
	{
		fadeSprite.SetColor(fadeColor);
		fence.transform.localScale = Vector3.zero;
	}

	void Update()
	{
		if (!IsTransitioning)
		{
			return;
		}
		fadeColor.a = Mathf.MoveTowards(fadeColor.a, targetAlpha, fadeSpeed * Time.deltaTime);
		fadeSprite.SetColor(fadeColor);
		if (fadeColor.a == targetAlpha)
		{
			IsTransitioning = false;
			if (targetAlpha == 0f)
			{
				fence.transform.localScale = Vector3.zero;
			}
			Callback done = callback;
			callback = null;
			if (done != null)
			{
				done();
			}
		}
	}

	public void FadeIn()
	{
		FadeInWithCallback(null);
	}

	// フェードアウトした色のまま明ける
	public void FadeInWithCallback(Callback callback)
	{
		FadeInWithCallback(callback, fadeColor);
	}

	public void FadeInWithCallback(Callback callback, Color color)
	{
		StartFade(0f, callback, color);
	}

	public void FadeOutWithCallback(Callback callback)
	{
		FadeOutWithCallback(callback, Color.black);
	}

	public void FadeOutWithCallback(Callback callback, Color color)
	{
		StartFade(1f, callback, color);
	}

	private void StartFade(float alpha, Callback callback, Color color)
	{
		fadeColor = new Color(color.r, color.g, color.b, fadeColor.a);
		targetAlpha = alpha;
		this.callback = callback;
		IsTransitioning = true;
		fence.transform.localScale = Vector3.one;
	}
}
