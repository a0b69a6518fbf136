/*
 * Handles pausing a mission. A tap on the pause button works only when the controller is pausable
 * and no skill cut-in is playing. It pauses the game, plays a sound, shows the logo and opens the
 * pause dialog. The pause dialog's yes resumes the game, and its no opens an end dialog. The end
 * dialog's yes resumes and forces game over, and its no reopens the pause dialog.
 */
using UnityEngine;



public class PausePanel : MonoBehaviour
{
	public UIButton button;
	public SimSprite logo;
	public AnimationObject animLogo;

	private ModalDialog.ResponseParameter dialogPause;
	private ModalDialog.ResponseParameter dialogEnd;


	/// <summary>
	/// ShowPausePanel opens the dialogs built here, so it must run after Start.
	/// </summary>
	private void Start()
	{
		dialogPause = new ModalDialog.ResponseParameter(ModalDialog.Button.YesNo,
			StaticMessage.GetMessage("$_MISSION_PAUSE_MESSAGE"),
			StaticMessage.GetMessage("$_MISSION_PAUSE_YES"),
			StaticMessage.GetMessage("$_MISSION_PAUSE_NO"),
			CallBackPauseButtonYes,
			CallBackPauseButtonNo);

		// The end dialog lists its NO text and CallBackEndNo first, keeping each label in the same
		// position as its callback.
		dialogEnd = new ModalDialog.ResponseParameter(ModalDialog.Button.YesNo,
			StaticMessage.GetMessage("$_MISSION_END_MSG"),
			StaticMessage.GetMessage("$_MISSION_END_NO"),
			StaticMessage.GetMessage("$_MISSION_END_YES"),
			CallBackEndNo,
			CallBackEndYes);

		SetVisible(false);
		button.AddInputDelegate(OnInputPauseButton);
	}



	public void OnInputPauseButton(ref POINTER_INFO ptr)
	{
		if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
		{
			return;
		}

		ShowPausePanel();
	}



	public void ShowPausePanel()
	{
		MissionController c = MissionGlobal.Controller;
		if(c == null || !c.IsPauseableState())	return;

		StageComponents stage = MissionGlobal.Stage;
		if(stage == null || stage.GUI2D.SkillCutIn.IsAnimation())	return;

		MissionGlobal.Main.PauseGame(true);
		MissionGlobal.Stage.SE.Play(SeID.Decide);
		SetVisible(true);
		animLogo.StartAnimation(AnimationObject.SimpleBig);
		ModalDialog.Small.Open(dialogPause);
	}



	public void CallBackPauseButtonYes()
	{
		SetVisible(false);
		MissionGlobal.Main.PauseGame(false);
	}



	public void CallBackPauseButtonNo()
	{
		ModalDialog.Small.Open(dialogEnd);
	}



	public void CallBackEndYes()
	{
		SetVisible(false);
		MissionGlobal.Main.PauseGame(false);
		MissionGlobal.Controller.ForceToGameOver();
	}



	public void CallBackEndNo()
	{
		ModalDialog.Small.Open(dialogPause);
	}



	private void SetVisible(bool visible)
	{
		logo.gameObject.SetActive(visible);
	}
}
