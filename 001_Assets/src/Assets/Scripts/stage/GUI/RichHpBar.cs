/*
 * Drives a team HP bar from a game parameter object. Each frame it polls current and maximum HP,
 * snaps the main bar to the new ratio and, when HP falls, lets a second delayed bar slide down to
 * it after a pause. SetGameParam must be called first, because Update does nothing until a
 * parameter is set. Below 30% HP the bar can blink, and entering or leaving that state is
 * broadcast as a status-change message.
 */
using UnityEngine;


public class RichHpBar : MonoBehaviour
{
	//HP変更アニメーションの待機時間
	public const float ANIMATION_WAIT = 1.0f;

	//HP変更アニメーションの時間
	public const float ANIMATION_TIME = 1.9f;

	//フレーム
	public GameObject frame;

	//HPバー
	public UIProgressBar hp;

	//遅れて現在HPを示すバー
	public UIProgressBar hpDelayBlue;

	//HP ラベル
	public SpriteText label;

	private AbstractBasicGameParam gameParam;
	private int oldHP;
	private int oldHPMax;
	private int nowHP;
	private int maxHP;

	//差分の長さ計算用
	private float blueLength;

	//アニメーション開始までの時間
	private float animationWait;

	//ダメージを受けている時に点滅を入れるかどうか
	private bool lowHpFlush;

	//点滅のタイマー
	private float timerFlush;

	//ピンチ状態
	private bool pinch;



	public void SetGameParam(AbstractBasicGameParam param)
	{
		gameParam = param;

		if (hp != null)
		{
			// The delayed bar copies this value so both bars start level and no slide runs on the
			// first frame.
			hp.Value = GetRate(gameParam.GetHP(), gameParam.GetHPMax());
		}

		if (hpDelayBlue != null)
		{
			hpDelayBlue.Value = hp.Value;
		}


		oldHP = gameParam.GetHP();
		nowHP = oldHP;
		maxHP = gameParam.GetHPMax();

		SyncLabel();
	}

	public void SetLowHPFlush(bool flush)
	{
		lowHpFlush = flush;
	}

	public bool IsPinch()
	{
		if (gameParam == null)
		{
			return false;
		}

		if (maxHP <= 0)
		{
			return false;
		}

		// Reads oldHP, which Update refreshes before calling this. For example, 29 of 100 gives
		// 0.29 and counts as a pinch, while 30 of 100 does not.
		if (GetRate(oldHP, maxHP) < 0.3f)
		{
			return true;
		}

		return false;
	}


	void Update()
	{
		if (!MissionGlobal.IsEnable)
		{
			return;
		}

		if (gameParam == null)
		{
			return;
		}

		//HP変更
		nowHP = gameParam.GetHP();
		maxHP = gameParam.GetHPMax();

		// Checking the maximum too keeps the bar ratio and the label right when only max HP
		// changes.
		if (oldHP != nowHP || oldHPMax != maxHP)
		{
			animationWait = ANIMATION_WAIT;
			hp.Value = GetRate(nowHP, maxHP);
			SyncLabel();

			//HPが変わった場合は差分計測
			blueLength = Mathf.Abs(hpDelayBlue.Value - hp.Value);

			//HP回復なら青いのもすぐさま変更
			if (oldHP < nowHP)
			{
				// On a heal the delayed bar jumps straight to the new ratio, so the slide below
				// only runs after damage.
				hpDelayBlue.Value = hp.Value;
			}

			oldHP = nowHP;
			oldHPMax = maxHP;
		}

		//遅延と現在が違えばアニメーション
		if (hp.Value < hpDelayBlue.Value)
		{
			animationWait -= Time.deltaTime;

			if (animationWait < 0.0f)
			{
				hpDelayBlue.Value -= blueLength / ANIMATION_TIME * Time.deltaTime;
			}
		}


		//危険度
		bool pinchNow = IsPinch();

		if (lowHpFlush && pinchNow)
		{
			timerFlush -= Time.deltaTime;
			if (timerFlush < 0.0f)
			{
				// Toggles the frame, both bars and the label together, flipping every 0.2 s for as
				// long as the pinch lasts.
				SetVisibleHPBar(!hp.gameObject.activeSelf);
				timerFlush = 0.2f;
			}
		}
		else
		{
			if (!hp.gameObject.activeSelf)
			{
				// Once the pinch or flashing ends, this puts back a bar that was left hidden
				// mid-blink.
				SetVisibleHPBar(true);
			}
		}

		// The message goes out only on the frame the pinch state flips, not on every frame of a
		// pinch.
		if (pinch != pinchNow)
		{
			pinch = pinchNow;
			MissionMessageProxy.SendToAll(MissionMessage.OnStatusChanged, null);
		}
	}

	void SyncLabel()
	{
		if (label != null)
		{
			label.Text = string.Format("{0} / {1}", nowHP, maxHP);
		}
	}



	private float GetRate(int p, int max)
	{
		if (max == 0)
		{
			return 0.0f;
		}

		// Out-of-range HP is clamped, so 150 of 100 gives 1.0. The zero check above returns 0
		// instead of dividing by zero.
		return Mathf.Clamp((float)p / (float)max, 0.0f, 1.0f);
	}

	private void SetVisibleHPBar(bool visible)
	{
		if (frame != null)
		{
			frame.gameObject.SetActive(visible);
		}

		if (hp != null)
		{
			hp.gameObject.SetActive(visible);
		}

		if (hpDelayBlue != null)
		{
			hpDelayBlue.gameObject.SetActive(visible);
		}

		if (label != null)
		{
			label.gameObject.SetActive(visible);
		}
	}
}
