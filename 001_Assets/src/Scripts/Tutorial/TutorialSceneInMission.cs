/*
 * Plays a list of tutorial messages during a mission, each paired with an arrow index that points
 * at a screen element. A press first finishes the typing and then moves on to the next message.
 * Pressing after the last message closes the scene. The send indicator appears once the current
 * message has finished typing.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialSceneInMission : TutorialSceneBase
{
	[System.Serializable]
	public class Arrow
	{
		public UIPanel panel;
		/// <summary>
		/// Records whether the panel was brought in, so BringIn and Dismiss run only when the state
		/// changes.
		/// </summary>
		public bool enabled;
	}

	// 矢印の配列番号
	public const int ArrowNone   = -1;
	public const int ArrowUp     = 0; // 上
	public const int ArrowDown   = 1; // 下
	public const int ArrowRightUp = 2; // 右上
	public const int ArrowLeftDown = 3; // 左下
	public const int ArrowAT     = 4; // ATボタン
	public const int ArrowCoinGold = 5; // コイン,ゴールド
	public const int ArrowHp     = 6; // HP
	public const int ArrowPauseMenu = 7; // ポーズボタン
	public const int ArrowSkill = 8; // スキルボタン

	public SpriteText message;
	public UIPanel messageSendPanel;
	private bool messageSendPanelEnabled = false;

	public Arrow[] arrow;

	private int messageIndex;
	private List<string> messages;
	private List<int> arrowStates;

	/// <summary>
	/// Counts down to 0 each frame; presses are ignored while it is above 0.
	/// </summary>
	private float inputBlockTime;

	private void Start()
	{
	}

	private void Update()
	{
		inputBlockTime -= Time.deltaTime;
		inputBlockTime = Mathf.Max(inputBlockTime, 0.0f);
		
		// The flag makes this run once per message; each new message resets it.
		if(!message.IsDialogueUpdating && !messageSendPanelEnabled)
		{
			messageSendPanelEnabled = true;
			messageSendPanel.BringIn();
		}
	}

	/// <summary>
	/// Every message gets ArrowNone, so no arrow is shown.
	/// </summary>
	public override void SetMessage(List<string> messages)
	{
		List<int> arrows = new List<int>();
		for (int i = 0; i < messages.Count; ++i)
		{
			arrows.Add(ArrowNone);
		}
		SetMessage(messages, arrows);
	}

	/// <summary>
	/// arrows needs an entry for each message, and messages must not be empty; everything is hidden
	/// at once by scaling to zero rather than by animating it out.
	/// </summary>
	public void SetMessage(List<string> messages, List<int> arrows)
	{
		this.messages = messages;
		this.arrowStates = arrows;
		this.messageIndex = 0;
		
		inputBlockTime = 0.0f;
		
		messageSendPanel.transform.localScale = Vector3.zero;
		this.messageSendPanelEnabled = false;

		foreach (var a in arrow)
		{
			a.panel.transform.localScale = Vector3.zero;
			a.enabled = false;
		}

		message.StartDialogue(StaticMessage.GetMessage(messages[messageIndex]), MessageSpeed);
		this.SetArrow(arrowStates[messageIndex]);
		LogEvent(messages, messageIndex);
	}

	public override void OnBackButton()
	{
		OnButton();
	}

	/// <summary>
	/// The first press finishes the typing and the next press moves on.
	/// </summary>
	public override void OnButton()
	{
		if (inputBlockTime > 0.0f)
			return;
		
		if (message.IsDialogueUpdating)
		{
			message.EndDialogue();
		}
		else
		{
			NextMessage();
		}
	}

	private void NextMessage()
	{
		messageIndex++;
		
		if (messageIndex < messages.Count)
		{
			messageSendPanel.transform.localScale = Vector3.zero;
			this.messageSendPanelEnabled = false;
			message.StartDialogue(StaticMessage.GetMessage(messages[messageIndex]), MessageSpeed);
			this.SetArrow(arrowStates[messageIndex]);
			LogEvent(messages, messageIndex);
		}
		else
		{
			Close();
		}
	}

	/// <summary>
	/// An index of 0 or more shows that arrow and dismisses the others; ArrowNone dismisses all,
	/// and an index past the array, such as 9 with nine arrows, also dismisses all.
	/// </summary>
	private void SetArrow(int index)
	{
		if (index >= 0)
		{
			for (int i = 0; i < arrow.Length; ++i)
			{
				if (i == index)
				{
					if (!arrow[i].enabled)
					{
						arrow[i].panel.BringIn();
						arrow[i].enabled = true;
					}
				}
				else
				{
					if (arrow[i].enabled)
					{
						arrow[i].panel.Dismiss();
						arrow[i].enabled = false;
					}
				}
			}
		}
		else
		{
			foreach (var a in arrow)
			{
				if (a.enabled)
				{
					a.panel.Dismiss();
					a.enabled = false;
				}
			};
		}
	}
}
