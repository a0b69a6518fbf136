/*
 * Shows the chosen partner on the confirm panel, switching between its before and after forms
 * every 1.5 seconds. Each switch changes which panel is shown, types the form's name and sets the
 * status text. Activate picks the partner and restarts on the before form.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialPartnerConfirm : MonoBehaviour
{
	const float AnimationInterval = 1.5f;

	public TutorialMonsterImage imageBefore;
	public TutorialMonsterImage imageAfter;

	public SpriteText partnerName;
	public SpriteText partnerStatusText;
	public SpriteText confirmText;
	
	public UIPanel[] panel;

	/// <summary>
	/// 0 shows the before form and 1 shows the after form.
	/// </summary>
	private int panelState;
	private float stateTime;
	
	private int selectedPartner;

	private void Start()
	{
		panel[0].BringIn();
		panel[1].Dismiss();
		panelState = 0;
		stateTime = 0.0f;

		confirmText.Text = StaticMessage.GetMessage("$_TUTORIAL_PARTNER_CONFIRM");
	}

	private void Update()
	{
		stateTime += Time.deltaTime;
		if (stateTime >= AnimationInterval)
		{
			// Subtracting keeps the overshoot; for example 1.52 leaves 0.02, so the timing does
			// not drift.
			stateTime -= AnimationInterval;
			panelState = (panelState == 0) ? 1 : 0;
			SetupPartnerMonster(panelState);
		}
	}

	/// <summary>
	/// selected indexes both the before and after lists and must be valid in each.
	/// </summary>
	public void Activate(int selected)
	{
		selectedPartner = selected;
		
		List<MonsterInfo> before = Tutorial.Settings.PartnerMonsterBefore;
		imageBefore.Setup(before[selected].Id);
		
		List<MonsterInfo> after = Tutorial.Settings.PartnerMonsterAfter;
		imageAfter.Setup(after[selected].Id);
		
		panelState = 0;
		stateTime = 0.0f;
		SetupPartnerMonster(panelState);
	}

	private void SetupPartnerMonster(int state)
	{
		if (state == 1)
		{
			List<MonsterInfo> after = Tutorial.Settings.PartnerMonsterAfter;
			var partner = after [selectedPartner].GetMaster ();
			partnerName.StartDialogue(partner.ViewName, 0.022222222222222223f);
			
			panel[0].Dismiss();
			panel[1].BringIn();

			partnerStatusText.Text = StaticMessage.GetMessage("$_TUTORIAL_PARTNER_AFTER");
		}
		else
		{
			List<MonsterInfo> before = Tutorial.Settings.PartnerMonsterBefore;
			var partner = before [selectedPartner].GetMaster ();
			partnerName.StartDialogue(partner.ViewName, 0.022222222222222223f);

			panel[1].Dismiss();
			panel[0].BringIn();
			
			partnerStatusText.Text = StaticMessage.GetMessage("$_TUTORIAL_PARTNER_BEFORE");
		}
	}
}
