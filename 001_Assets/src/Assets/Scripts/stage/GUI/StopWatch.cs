/*
 * Counts elapsed mission time in seconds and shows it as minutes and seconds. It adds time only
 * while started, not paused and while MissionGlobal.IsEnable is true. StopTimer shows hundredths
 * and returns the total.
 */
using UnityEngine;

public class StopWatch : MonoBehaviour 
{
	public SimSprite logo;
	public SpriteText timerText;

	/// <summary>
	/// Accumulates only while running and is cleared only by ResetTimer.
	/// </summary>
	public float ElapsedTime;

	bool enableFlag;

	//時刻表示の頻度調整用
	float viewTime;
	
	//ポーズフラグ
	bool pause;

	public void SetVisible(bool visible)
	{
		timerText.gameObject.SetActive(visible);
		logo.gameObject.SetActive(visible);
	}

	public void StartTimer()
	{
		enableFlag = true;
		SyncText();
	}

	//ポーズ
	public void PauseTimer(bool pause)
	{
		this.pause = pause;
	}

	public float StopTimer()
	{
		enableFlag = false;
		SyncText(true);
		return ElapsedTime;
	}

	//タイマーをリセット
	public void ResetTimer()
	{
		ElapsedTime = 0;
		viewTime = 0;
		SyncText();
	}		

	void Start()
	{
		SetVisible(false);
		enableFlag = false;
		ResetTimer();
	}

	void Update() 
	{
		//ポーズ再生時は、自分もストップ
		if (!MissionGlobal.IsEnable)
		{
			return;
		}

		//ポーズ中は止める
		if (pause)
		{
			return;
		}

		if (!enableFlag)
		{
			return;
		}

		ElapsedTime += Time.deltaTime;

		//１秒毎に時刻を表示で十分
		if (ElapsedTime - viewTime >= 1.0f)
		{
			// Redraws only when the text is shown, but viewTime still advances so a hidden timer
			// does not redraw every frame.
			if (timerText.gameObject.activeSelf)
			{
				SyncText();
			}
			viewTime = ElapsedTime;
		}
	}

	void SyncText()
	{
		SyncText(false);
	}

	/// <summary>
	/// Example: an ElapsedTime of 125.37 gives min 2, sec 5 and under 37, shown as "LIMIT 02:05.37"
	/// with hundredths or "LIMIT 02:05" without.
	/// </summary>
	void SyncText(bool under0)
	{
		int min   = (int)(ElapsedTime / 60);
		int sec   = (int)(ElapsedTime - min * 60);
		int under = (int)((ElapsedTime - min * 60 - sec) * 100);

		if (under0)
		{
			timerText.Text = string.Format("LIMIT {0:D2}:{1:D2}.{2:D2}", min, sec, under);
		}
		else
		{
			timerText.Text = string.Format("LIMIT {0:D2}:{1:D2}", min, sec);
		}
	}
}
