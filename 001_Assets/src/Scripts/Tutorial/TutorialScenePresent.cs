/*
 * Shows the present message and the present monster; a press finishes the typing first and then
 * closes the scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialScenePresent : TutorialSceneBase
{
	public SpriteText presentText;
	public SpriteText closingText;

	public TutorialMonsterImage monsterImage;

	private float inputBlockTime;

	private void Start()
	{
		closingText.Text = StaticMessage.GetMessage("$_TUTORIAL_CLOSING");
	}

	private void Update()
	{
		inputBlockTime -= Time.deltaTime;
		inputBlockTime = Mathf.Max(inputBlockTime, 0.0f);
	}

	/// <summary>
	/// Only the first message is used, and it is shown as given, not looked up through
	/// StaticMessage.
	/// </summary>
	public override void SetMessage(List<string> messages)
	{
		presentText.StartDialogue(messages[0], MessageSpeed);
		monsterImage.Setup(Observer.TutorialStatus.PresentMonsterId);
	}

	public override void OnButton()
	{
		if (inputBlockTime > 0.0f)
			return;
		
		if (presentText.IsDialogueUpdating)
		{
			presentText.EndDialogue();
		}
		else
		{
			Close();
		}
	}
}
