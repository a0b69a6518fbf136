/*
 * Shows the floor number and the remaining party-mission time, updating it each frame through a
 * coroutine. When the time runs out it blocks the leave button, asks the menu to refresh the time
 * and stops. UpdateTime sets a new deadline and restarts the coroutine if it had stopped. Under
 * one minute it switches on the shared hurry-up effect.
 */
using UnityEngine;
using System.Collections;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using System;

public class PartyMissionMapHeader : MonoBehaviour
{
	public SpriteText restMinute;
	public SpriteText restSecond;
	public SpriteText floorNum;
	public SimSprite colon;	
	
	private DateTime limitDateTime;
	/// <summary>
	/// Set when time runs out and cleared on the next tick that has time left; while set, the leave
	/// button does nothing.
	/// </summary>
	private bool inputBlock;
	
	public bool isTimeOver { get; private set; }
	public bool isPlay { get; set; }
	public bool isActive { get; set; }
	
	void Start()
	{
		isTimeOver = false;
		floorNum.gameObject.SetActive(false);
		restMinute.SetColor(new Color(1,0,0));
		restSecond.SetColor(new Color(1,0,0));
		colon.SetColor(new Color(1,0,0));
	}
	
	void Update()
	{
	}
	
	
	public void Setup(string missionName, int restTime, int floor)
	{
		floorNum.gameObject.SetActive(true);
		floorNum.Text = floor.ToString();
		limitDateTime = DateTimeUtility.LocalTimeAtEnd(restTime);
		isPlay = true;
		isActive = true;
		// Each call starts a new countdown loop.
		StartCoroutine(CountDownTime());
	}

	public void UpdateTime(int restTime)
	{
		limitDateTime = DateTimeUtility.LocalTimeAtEnd(restTime);
		TimeSpan limit = DateTimeUtility.TimeSpanFromStartToEnd(limitDateTime);
		isTimeOver = limit.Ticks <= 0;
		
		// Restarts the loop only when it has stopped, so one loop keeps running.
		if(!isPlay)
		{
			isPlay = true;
			StartCoroutine(CountDownTime());
		}
	}
	
	
	private void OnLeaveButton()
	{
		//猶予
		if (inputBlock) {
			return;
		}
		
		// Asks for confirmation; the cancel action does nothing.
		ModalDialog.ResponseParameter param = new ModalDialog.ResponseParameter(
			StaticMessage.GetMessage("$_PARTYMISSION_LEAVE_WARN"),
			PartyMissionMenu.Instance.OnLeaveButtonCallback,
			delegate{ return; }
		);
		ModalDialog.Small.Open(param);
	}
	
	private IEnumerator CountDownTime()
	{
		while(isPlay)
		{
			if(isActive)
			{
				TimeSpan limit = DateTimeUtility.TimeSpanFromStartToEnd(limitDateTime);
				isTimeOver = limit.Ticks <= 0;
				
				if(!isTimeOver)
				{
					//ミッション開始を許可する
					if (inputBlock) {
						inputBlock = false;
					}
					
					// Hours are folded into minutes and capped at 99: 1 h 5 min 7 s shows "65:07",
					// and 2 h shows "99:xx".
					int restMin = Mathf.Min(99 , limit.Hours * 60 + limit.Minutes);
					restMinute.Text = restMin.ToString("00");
					restSecond.Text = limit.Seconds.ToString("00");
					
					// Shown in orange from 300 seconds up and in red below that.
					if(restMin * 60 + limit.Seconds >= 300) // 正常時オレンジ
					{
						restMinute.SetColor(new Color(1, 240.0f / 255, 0));
						restSecond.SetColor(new Color(1, 240.0f / 255, 0));
						colon.SetColor(new Color(1, 240.0f / 255, 0));
					}
					else // 低下時赤
					{
						restMinute.SetColor(new Color(1, 0, 0));
						restSecond.SetColor(new Color(1, 0, 0));
						colon.SetColor(new Color(1, 0, 0));
					}
				}
				else 
				{
					// Once time runs out, the leave button is blocked and the menu is asked to
					// refresh the time; the loop then ends.
					inputBlock = true;
					PartyMissionMenu.Instance.UpdateRestTime();
					isPlay = false;
					yield break;
				}
			
				// The seconds field is at most 59, so this turns the hurry-up effect on for the
				// final minute only.
				if(limit.Hours <= 0 && limit.Minutes <= 0 && limit.Seconds <= 60)
					PartyMissionHurryUp.isActive = true;
				else
					PartyMissionHurryUp.isActive = false;
			}
			else
			{
				// While inactive the digits are drawn fully transparent, but the loop keeps
				// running.
				restMinute.SetColor(new Color(1, 1, 1, 0));
				restSecond.SetColor(new Color(1, 1, 1, 0));
				colon.SetColor(new Color(1, 1, 1, 0));
			}
			
			yield return null;
		}
	}
}
