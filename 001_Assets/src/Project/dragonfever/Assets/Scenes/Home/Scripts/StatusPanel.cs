/*
 * Shows the player's home status: name, rank, an experience bar with points left to the next rank,
 * stamina and guts with counters, bars and full-recovery countdowns, both coin balances, and a
 * fever indicator. SetupPanel copies values from PlayerDataUtility.PlayerParameter and also runs
 * when the panel's Bring In Forward transition fires. It raises flags that Update acts on: one
 * turns on per-frame local recovery of stamina and guts from the full-recovery times, and the
 * other restarts the three bar animations toward their new ratios. The fever indicator is a
 * five-state machine built in Awake and ticked from Update. SetupFeverStatus picks the state to
 * enter, and the states return to FeverOff once IsFeverTimeOver reports true.
 */
using System;
using UnityEngine;

public class StatusPanel : MonoBehaviour
{
	// Inspector members
	public SpriteText playerNameText;		// プレイヤー名
	public SpriteText rankText;				// ランク
	public SpriteText staminaText;			// スタミナ
	public SpriteText gutsText;				// ガッツ
	public SpriteText rainbowCoinText;		// 虹コイン
	public SpriteText goldCoinText;			// ゴールドコイン
	public SpriteText gutsRecoverTimeText;	// ガッツ回復時間
	public SpriteText staminaRecoverTimeText;// スタミナ回復時間
	public UIProgressBar expBar;
	public UIProgressBar staminaBar;
	public UIProgressBar gutsBar;
	public UIPanel panel;

	// フィーバー関連
	public GameObject feverObj;
	public GameObject feverCoverObj;
	public SimSprite[] feverGauge;			// ゲージ
	public SpriteText feverText;			// パーセンテージや残り時間の文字列
	public SimSprite feverIcon;				// 点滅アイコン
	public SimSprite feverEffect;			// エフェクト
	public SpriteText restExpText;			// 次のランクまでの経験値

	// member
	private float expRatio;
	private bool recoverStaminaAndGutsEnabled;	// インスタンス生成直後のスタミナやガッツの回復処理問題対策用
	private bool updateProgressBarAnim;			// アニメーションで表示が遅いのを、一時停止して有効化する為のフラグ
	private int restExp;	// 次のランクまでの経験値

	/// <summary>
	/// インスタンス取得
	/// </summary>
	public static StatusPanel Instance
	{
		get
		{
			// The object is looked up by name on every access, so this returns null when no object
			// named StatusPanel exists or it lacks this component.
			GameObject go = GameObject.Find("StatusPanel");
			return (go != null) ? go.GetComponent<StatusPanel>() : null;
		}
	}

	/// <summary>
	/// 点滅等する為のステート
	/// </summary>
	private static class State
	{
		/// <summary>
		/// These integers are the keys under which the states are registered with the machine.
		/// </summary>
		public const int FeverOff    = 0;
		public const int FeverOn     = 1;
		public const int Fevering    = 2;
		public const int FeverEnding = 3;
		public const int FeverEnded  = 4;
	}
	TinyFsmController fsm;

	void Awake()
	{
		// Built in Awake, ahead of Start, and entered in FeverOff.
		fsm = new TinyFsmController(this);
		fsm.Add(State.FeverOff   , () => new StateFeverOff());
		fsm.Add(State.FeverOn    , () => new StateFeverOn());
		fsm.Add(State.Fevering   , () => new StateFevering());
		fsm.Add(State.FeverEnding, () => new StateFeverEnding());
		fsm.Add(State.FeverEnded , () => new StateFeverEnded());
		fsm.SetActivity(State.FeverOff);
	}

	// Use this for initialization
	void Start()
	{
		recoverStaminaAndGutsEnabled = false;
		updateProgressBarAnim = false;
		// The fever area stays hidden until a state shows it.
		feverObj.SetActive(false);
	}

	// Update is called once per frame
	void Update()
	{
		if (recoverStaminaAndGutsEnabled == true)
		{
			RecoverStamina();
			RecoverGuts();
		}

		if (updateProgressBarAnim == true)
		{
			// Stopping first keeps an older animation from running against the new one. Note that
			// this stops every coroutine on the component, not only the bar animations.
			StopAllCoroutines();
			PlayerParameter param = PlayerDataUtility.PlayerParameter;
			// Each bar animates from its current value to its target; for stamina and guts the
			// target is current over maximum.
			StartCoroutine(ProgressBarUtility.Animator(expBar, expBar.Value, expRatio));
			StartCoroutine(ProgressBarUtility.Animator(staminaBar, staminaBar.Value, (float)param.Stamina / (float)param.StaminaMax));
			StartCoroutine(ProgressBarUtility.Animator(gutsBar,  gutsBar.Value,  (float)param.Guts / (float)param.GutsMax));
			updateProgressBarAnim = false;
		}

		if (fsm != null)
		{
			fsm.Update();
		}
	}

	public void SetupPanel()
	{
		SetupPlayerStatus();
		SetupPlayerActionStatus();
		SetupResources();
		SetupFeverStatus();
	}

	public void SetupPlayerStatus()
	{
		PlayerParameter param = PlayerDataUtility.PlayerParameter;
		if (param != null)
		{
			playerNameText.Text = param.DisplayName;
			rankText.Text = param.Rank.ToString();
			// Stays at 1, a full bar, when there is no data row for the next rank.
			expRatio = 1;
			DataPlayerRankRow info		= DataTableUtility.GetPlayerRankData(param.Rank);
			DataPlayerRankRow nextInfo	= DataTableUtility.GetPlayerRankData(param.Rank +1);
			if (nextInfo != null)
			{
				int necessaryExp = nextInfo.next_exp - info.next_exp;				// 次のランクに上がるのに必要な経験値
				int rankUpExp    = Mathf.Max(0, param.Exp - info.next_exp);			// 次のランクアップまでの経験値
				// With next_exp 100 for this rank, 250 for the next rank and Exp 160: 150 are
				// needed, 60 are gained, the ratio is 0.4 and 90 are left.
				expRatio			= (float) rankUpExp / (float)necessaryExp;
				restExp				= necessaryExp - rankUpExp;						// 次のランクまでの必要経験値
				restExpText.Text	= string.Format(StaticMessage.GetMessage("$_VIEW_REST_EXP"), restExp);
			}
			updateProgressBarAnim = true;
		}
	}

	public void SetupPlayerActionStatus()
	{
		PlayerParameter param = PlayerDataUtility.PlayerParameter;
		if (param != null)
		{
			staminaText.Text = param.Stamina.ToString() + "/" + param.StaminaMax.ToString();
			if (param.StaminaAllRecoverySec > 0)
			{
				// Time left until the full-recovery time, measured against the local clock;
				// rebuilding it from its ticks gives the same span.
				TimeSpan timeSpan = param.FullStaminaLocalTime - DateTime.Now;
				TimeSpan restTimeSpan = TimeSpan.FromTicks(timeSpan.Ticks);

				staminaRecoverTimeText.Text = FormatRecoveryTime(restTimeSpan);
			}
			else
			{
				staminaRecoverTimeText.Text = string.Empty;
			}
			
			gutsText.Text = param.Guts.ToString() + "/" + param.GutsMax.ToString();
			if (param.GutsAllRecoverySec > 0)
			{
				TimeSpan timeSpan = param.FullGutsLocalTime - DateTime.Now;
				TimeSpan restTimeSpan = TimeSpan.FromTicks(timeSpan.Ticks);
				
				gutsRecoverTimeText.Text = FormatRecoveryTime(restTimeSpan);
			}
			else
			{
				gutsRecoverTimeText.Text = string.Empty;
			}

			// Local recovery starts only after a setup has loaded these values.
			recoverStaminaAndGutsEnabled = true;
			updateProgressBarAnim = true;
		}
	}

	public void SetupResources()
	{
		PlayerParameter param = PlayerDataUtility.PlayerParameter;
		if (param != null)
		{
			rainbowCoinText.Text = param.RainbowCoinString;
			goldCoinText.Text = param.GoldCoinString;
		}
	}
	
	public void SetupFeverStatus()
	{
		if (fsm == null)
		{
			return;
		}

		PlayerParameter param = PlayerDataUtility.PlayerParameter;
		// A fever event with an active fever starts the countdown, an event without one shows the
		// draining gauge, and no event hides the area.
		if (param.IsFeverEvent)
		{
			if (param.IsFever)
			{
				fsm.SetActivity(State.Fevering);
			}
			else
			{
				fsm.SetActivity(State.FeverOn);
			}
		}
		else
		{
			fsm.SetActivity(State.FeverOff);
		}
	}

	// トランジションのデリゲート
	void OnTransitionDelegate(EZTransition transition)
	{
		// Entering the panel refreshes all of it.
		if (transition.name.Equals("Bring In Forward"))
		{
			SetupPanel();
		}
	}	

	// 回復時間の文字列整形
	private string FormatRecoveryTime(TimeSpan restTimeSpan)
	{
		// Each unit is written once it, or any larger unit, is non-zero, giving "1h 0m 5s", "2m
		// 0s" or "42s". A zero or negative span gives an empty string. Only the Hours, Minutes and
		// Seconds components are read.
		string restTime = string.Empty;
		
		if (restTimeSpan.Hours > 0)
		{
			restTime += restTimeSpan.Hours + "h ";
		}
		
		if (restTimeSpan.Minutes > 0 || restTimeSpan.Hours > 0)
		{
			restTime += restTimeSpan.Minutes + "m ";
		}
		
		if (restTimeSpan.Seconds > 0 || restTimeSpan.Hours > 0 || restTimeSpan.Minutes > 0)
		{
			restTime += restTimeSpan.Seconds + "s";
		}
		
		return restTime;
	}

	// スタミナ回復
	private void RecoverStamina()
	{
		PlayerParameter param = PlayerDataUtility.PlayerParameter;

		// スタミナが満タンの場合
		if (param.Stamina >= param.StaminaMax)
		{
			return;
		}

		// サーバー側の回復処理と同様、スタミナ1ポイントが回復するまでの時間が0秒以下または、回復までの時間が0秒以下の場合、回復処理はしない
		if (param.StaminaOneRecoverySec <= 0 || param.StaminaAllRecoverySec <= 0)
		{
			return;
		}
		
		// ユーザーのローカル時間から、サーバー側での回復終了時間を引き残り時間を計算
		TimeSpan timeSpan = param.FullStaminaLocalTime - DateTime.Now;
		TimeSpan restTimeSpan = TimeSpan.FromTicks(timeSpan.Ticks);

		// スタミナが何ポイント回復するか（少数切り上げ）
		int restSec = (int)restTimeSpan.TotalSeconds + (param.StaminaOneRecoverySec -1);	// 回復処理（3.5秒毎に1回復なら、0, 3.5, 7, 10.5となるので、最後の10.5の0.5は阻止しないとスタミナが-1になる）
		// Together these two lines round the missing points up. With one point per 60 s, 125 s
		// left gives (125 + 59) / 60 = 3, so the result is Max − 3. 0 s left gives 0, a full bar.
		// An overdue span such as −120 s gives −61 / 60 = −1, so Max + 1, which the Min below
		// caps.
		int recoveryPoint		= param.StaminaMax - restSec / param.StaminaOneRecoverySec;	// ここが10/10に表示されないのは、3600/3.5=1028.5で小数点が切り捨てされる為、0.5の分1セコンド早くなっている
		
		// スタミナが回復済みの場合更新する
		if (param.Stamina != recoveryPoint)
		{
			// スタミナの最大値はマックスを超えてはならない
			param.Stamina = Mathf.Min(param.StaminaMax, recoveryPoint);
			staminaText.Text = param.Stamina.ToString() + "/" + param.StaminaMax.ToString();
			// This makes the next Update restart the bar animations.
			updateProgressBarAnim = true;
		}
		
		if (param.Stamina >= param.StaminaMax)
		{
			// The countdown is blanked once stamina is full.
			staminaRecoverTimeText.Text = string.Empty;
		}
		else
		{
			staminaRecoverTimeText.Text = FormatRecoveryTime(restTimeSpan);
		}
	}

	// ガッツ回復
	private void RecoverGuts()
	{
		PlayerParameter param = PlayerDataUtility.PlayerParameter;
		
		// ガッツが満タンの場合
		if (param.Guts >= param.GutsMax)
		{
			return;
		}
		
		// サーバー側の回復処理と同様、ガッツ1ポイントが回復するまでの時間が0秒以下または、回復までの時間が0秒以下の場合、回復処理はしない
		if (param.GutsOneRecoverySec <= 0 || param.GutsAllRecoverySec <= 0)
		{
			return;
		}
		
		// ユーザーのローカル時間から、サーバー側での回復終了時間を引き残り時間を計算
		TimeSpan timeSpan = param.FullGutsLocalTime - DateTime.Now;
		TimeSpan restTimeSpan = TimeSpan.FromTicks(timeSpan.Ticks);

		// Same rounding as for stamina: the remaining seconds divided by GutsOneRecoverySec,
		// rounded up, is the number of points still missing.
		int restSec = (int)restTimeSpan.TotalSeconds + (param.GutsOneRecoverySec -1);
		int recoveryPoint		= param.GutsMax - restSec / param.GutsOneRecoverySec;	// ここが10/10に表示されないのは、3600/3.5=1028.5で小数点が切り捨てされる為、0.5の分1セコンド早くなっている
		
		// ガッツが回復済みの場合更新する
		if (param.Guts != recoveryPoint)
		{
			// ガッツの最大値はマックスを超えてはならない
			param.Guts = Mathf.Min(param.GutsMax, recoveryPoint);
			gutsText.Text = param.Guts.ToString() + "/" + param.GutsMax.ToString();
			updateProgressBarAnim = true;
		}
		
		if (param.Guts >= param.GutsMax)
		{
			gutsRecoverTimeText.Text = string.Empty;	// ガッツ回復時間を表示しない
		}
		else
		{
			gutsRecoverTimeText.Text = FormatRecoveryTime(restTimeSpan);
		}
	}

	/// <summary>
	/// ステートフィーバーオフ
	/// </summary>
	class StateFeverOff : TinyFsmState
	{
		public override void Enter()
		{
			// Context is the StatusPanel that Awake passed to the controller.
			StatusPanel panel = this.Context as StatusPanel;
			panel.feverObj.SetActive(false);
			panel.feverCoverObj.SetActive(true);
			panel.feverEffect.Hide(true);
		}

		public override void Update(float deltaTime)
		{
		}

		public override void Leave()
		{
		}
	}

	/// <summary>
	/// ステートフィーバーオン
	/// </summary>
	class StateFeverOn : TinyFsmState
	{
		/// <summary>
		/// −1 matches no real percentage, so the first SetFeverGauge after Enter always redraws.
		/// </summary>
		int percentage_prev = -1;

		public override void Enter()
		{
			StatusPanel panel = this.Context as StatusPanel;
			panel.feverObj.SetActive(true);
			panel.feverCoverObj.SetActive(false);
			panel.feverIcon.Hide(true);
			panel.feverEffect.Hide(true);

			percentage_prev = -1;
			SetFeverGauge(panel);
		}

		public override void Update(float deltaTime)
		{
			StatusPanel panel = this.Context as StatusPanel;
			SetFeverGauge(panel);
		}

		public override void Leave()
		{
		}

		private void SetFeverGauge(StatusPanel status)
		{
			// パーセンテージを算出
			PlayerParameter playerParam = PlayerDataUtility.PlayerParameter;
			// Seconds since the fever data was received, by the local clock.
			TimeSpan ts = DateTime.Now - playerParam.FeverResponseLocalTime;
			long fever_past_sec	= (long)ts.TotalSeconds;
			if (playerParam.IsFeverTimeOver(fever_past_sec) == true)
			{
				// Once the fever time is over, the display switches to FeverOff.
				SetActivity(State.FeverOff);
				return;
			}

			// The share of FeverMaxSec still left in FeverSec, so the gauge drains over time:
			// FeverSec 600, 150 s passed and a maximum of 1000 give 450 × 100 / 1000 = 45%.
			int percentage = Mathf.Clamp((playerParam.FeverSec - (int)fever_past_sec) * 100 / playerParam.FeverMaxSec, 0, 100);
			if (percentage != percentage_prev)
			{
				// 表示に変更があるとき
				percentage_prev = percentage;
				status.feverText.Text = percentage.ToString() + "%";
				// Each of the ten segments stands for 10%: 45% shows four and 100% shows all ten.
				// Redrawing only on a change avoids touching the sprites every frame.
				int gaugenum = percentage / 10;
				int i = 0;
				for (; i < gaugenum; i++)
				{
					status.feverGauge[i].Hide(false);		// 有効なゲージ(OFF_で指定された下のレイヤーが見える)
				}
				for (; i < 10; i++)
				{
					status.feverGauge[i].Hide(true);		// 無効なゲージ
				}
			}
		}
	}

	/// <summary>
	/// ステートフィーバー中
	/// </summary>
	class StateFevering : TinyFsmState
	{
		/// <summary>
		/// The icon blinks, shown 1 s and hidden 0.4 s; the effect cycles through four frames, each
		/// held 0.1 s.
		/// </summary>
		bool  feverIconOn = true;
		float blinkSec;
		private const float EffectIntervalSec = 0.1f;
		private float effectSec;
		private int effectIndex;
		
		public override void Enter()
		{
			StatusPanel panel = this.Context as StatusPanel;
			panel.feverObj.SetActive(true);
			panel.feverCoverObj.SetActive(false);
			foreach (SimSprite gauge in panel.feverGauge)
			{
				gauge.Hide(true);
			}
			panel.feverIcon.Hide(false);
			panel.feverEffect.Hide(false);

			blinkSec = 1f;
			feverIconOn = true;
			effectSec = EffectIntervalSec;
			effectIndex = 0;
			panel.feverEffect.SetState(effectIndex);

			PlayerParameter playerParam = PlayerDataUtility.PlayerParameter;
			TimeSpan ts = DateTime.Now - playerParam.FeverResponseLocalTime;
			// Remaining seconds, clamped between 0 and FeverMaxSec.
			int fever_rest_sec = Mathf.Clamp(playerParam.FeverSec - (int)ts.TotalSeconds, 0, playerParam.FeverMaxSec);
			panel.feverText.Text = ToTimeString(fever_rest_sec);
		}
		
		public override void Update(float deltaTime)
		{
			StatusPanel panel = this.Context as StatusPanel;

			// フィーバー状態の更新
			PlayerParameter playerParam = PlayerDataUtility.PlayerParameter;
			TimeSpan ts = DateTime.Now - playerParam.FeverResponseLocalTime;
			long fever_past_sec = (long)ts.TotalSeconds;
			int fever_rest_sec = Mathf.Clamp(playerParam.FeverSec - (int)ts.TotalSeconds, 0, playerParam.FeverMaxSec);
			// When nothing is left and the time is over, the ending animation is skipped and the
			// display goes straight to FeverOff.
			if (fever_rest_sec <= 0 && playerParam.IsFeverTimeOver(fever_past_sec) == true)
			{
				SetActivity(State.FeverOff);
				return;
			}

			panel.feverText.Text = ToTimeString(fever_rest_sec);

			// フィーバーアイコンの点滅
			blinkSec -= deltaTime;
			if (blinkSec < 0)
			{
				// The next interval depends on the side being left: after 1 s shown, the icon
				// hides for 0.4 s, then shows again for 1 s.
				blinkSec = (feverIconOn == true) ? 0.4f : 1f;
				feverIconOn = !feverIconOn;
				panel.feverIcon.Hide(!feverIconOn);
			}

			// エフェクトの更新
			effectSec -= deltaTime;
			if (effectSec < 0)
			{
				effectSec = EffectIntervalSec;
				effectIndex++;
				// Effect frames cycle 0, 1, 2, 3, 0.
				if (effectIndex > 3)
				{
					effectIndex = 0;
				}
				panel.feverEffect.SetState(effectIndex);
			}

			// フィーバーの終了を監視
			if (fever_rest_sec <= 0)
			{
				// The countdown has reached zero but IsFeverTimeOver has not yet reported true, so
				// the ending animation plays.
				SetActivity(State.FeverEnding);
			}
		}
		
		public override void Leave()
		{
		}

		// 残り秒数を MM:SS 形式に変換
		private string ToTimeString(int totalSec)
		{
			// 125 s becomes "02:05"; minutes are not capped at 59.
			int m = totalSec / 60;
			int s = totalSec - m * 60;
			return string.Format("{0:D2}:{1:D2}", m, s);
		}
	}

	/// <summary>
	/// ステートフィーバー終了
	/// </summary>
	class StateFeverEnding : TinyFsmState
	{
		bool feverIconOn = true;
		float blinkSec;

		public override void Enter()
		{
			StatusPanel panel = this.Context as StatusPanel;
			panel.feverObj.SetActive(true);
			panel.feverCoverObj.SetActive(false);
			// All gauge segments start shown and then blink together.
			SetHide(false);
			panel.feverIcon.Hide(true);
			panel.feverEffect.Hide(true);
			panel.feverText.Text = StaticMessage.GetMessage("$_END");
			blinkSec = 0.75f;
			feverIconOn = true;
		}

		public override void Update(float deltaTime)
		{
			PlayerParameter playerParam = PlayerDataUtility.PlayerParameter;
			TimeSpan ts = DateTime.Now - playerParam.FeverResponseLocalTime;
			long feverPastSec = (long)ts.TotalSeconds;
			if (playerParam.IsFeverTimeOver(feverPastSec) == true)
			{
				SetActivity(State.FeverOff);
				return;
			}

			// ゲージの点滅
			blinkSec -= deltaTime;
			if (blinkSec < 0)
			{
				// Segments are shown for 0.75 s and hidden for 0.4 s.
				blinkSec = (feverIconOn == true) ? 0.4f : 0.75f;
				feverIconOn = !feverIconOn;
				SetHide(!feverIconOn);
			}

			// フィーバーの終了を監視
			if (ElapsedSeconds >= 5f)
			{
				// After 5 s in this state the fixed Ended display follows, unless the time-over
				// check has already switched to FeverOff.
				SetActivity(State.FeverEnded);
			}
		}
		
		public override void Leave()
		{
		}

		private void SetHide(bool hide)
		{
			StatusPanel panel = this.Context as StatusPanel;
			foreach (SimSprite gauge in panel.feverGauge)
			{
				gauge.Hide(hide);
			}
		}
	}
	
	/// <summary>
	/// ステートフィーバー終了済み
	/// </summary>
	class StateFeverEnded : TinyFsmState
	{
		public override void Enter()
		{
			StatusPanel panel = this.Context as StatusPanel;
			panel.feverObj.SetActive(true);
			panel.feverCoverObj.SetActive(false);
			foreach (SimSprite gauge in panel.feverGauge)
			{
				gauge.Hide(true);
			}
			panel.feverIcon.Hide(true);
			// Fixed text; nothing in this state redraws it.
			panel.feverText.Text = "0%";
		}

		public override void Update(float deltaTime)
		{
			PlayerParameter playerParam = PlayerDataUtility.PlayerParameter;
			TimeSpan ts = DateTime.Now - playerParam.FeverResponseLocalTime;
			long feverPastSec = (long)ts.TotalSeconds;
			if (playerParam.IsFeverTimeOver(feverPastSec) == true)
			{
				// This state only waits for the time-over check before returning to FeverOff.
				SetActivity(State.FeverOff);
				return;
			}
		}
		
		public override void Leave()
		{
		}
	}
}
