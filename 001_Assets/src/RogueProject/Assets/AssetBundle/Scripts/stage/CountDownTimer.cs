/*
 * Counts a mission time limit down each frame and shows it as "LIMIT mm:ss", but only while
 * MissionGlobal is enabled and after StartCountDown. SetCountDownTime must come first. At zero it
 * calls OnTimeUp once and stops. Under 30 seconds the text and logo blink every 0.2 seconds.
 */
using UnityEngine;

public class CountDownTimer : MonoBehaviour
{
	public SimSprite logo;
	public SpriteText timerText;
	private bool enableFlag = false;

	private float time;
	private float viewTime;
	private float timerFlush;


	public void SetVisible(bool visible)
	{
		timerText.gameObject.SetActive(visible);
		logo.gameObject.SetActive(visible);
	}


	public void SetCountDownTime(float sec)
	{
		time = sec;
		viewTime = time;
		SyncText();

		//hack
		viewTime += 0.9f;
	}


	public void StartCountDown()
	{
		enableFlag = true;
		SyncText();
	}



	private void Start()
	{
		SetVisible(false);
		enableFlag = false;
	}



	private void Update()
	{
		if (!MissionGlobal.IsEnable)
		{
			return;
		}


		if (!enableFlag)
		{
			return;
		}

		time -= Time.deltaTime;
		if (time <= 0.0f)
		{
			time = 0.0f;
			enableFlag = false;
			SyncText();

			SetVisible(true);
			MissionGlobal.Controller.OnTimeUp();
		}


		if (time <= 30.0f)
		{
			timerFlush -= Time.deltaTime;
			if (timerFlush <= 0.0f)
			{
				SetVisible(! timerText.gameObject.activeSelf);
				timerFlush = 0.2f;
			}
		}
		else if (!timerText.gameObject.activeSelf)
		{
			SetVisible(true);
		}

		// The text changes only when the ceiling of the remaining time drops by a whole second.
		// SetCountDownTime's extra 0.9 forces the first refresh: a 60 s limit compares 61 with 60.
		if (Mathf.Ceil(viewTime) - Mathf.Ceil(time) >= 1.0f )
		{
			SyncText();
			viewTime = time;
		}

	}



	private void SyncText()
	{
		int m = (int)(time/60.0f);
		// Seconds are truncated, e.g. 75.4 gives m 1 and s 15, shown as "LIMIT 01:15".
		int s = (int)(time - m * 60);
		timerText.Text = string.Format("LIMIT {0:D2}:{1:D2}", m, s);
	}
}
