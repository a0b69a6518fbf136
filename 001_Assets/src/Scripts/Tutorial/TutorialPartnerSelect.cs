/*
 * Shows three partner candidates side by side and switches all of them together between their
 * before and after forms every 1.5 seconds. Pause stops the switching while the confirm panel is
 * open. Activate loads the six images and restarts on the before form.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialPartnerSelect : MonoBehaviour
{
	const float AnimationInterval = 1.5f;

	/// <summary>
	/// Each array is indexed per candidate; the loops expect at least three images and names and at
	/// least three entries in each settings list.
	/// </summary>
	public UIPanel[] panelBefore;
	public UIPanel[] panelAfter;
	public TutorialMonsterImage[] imageBefore;
	public TutorialMonsterImage[] imageAfter;
	
	public SpriteText[] partnerName;
	public SpriteText[] partnerStatusText;

	private int panelState;
	private float stateTime;

	private bool pause;

	private void Start()
	{
		foreach (var panel in panelBefore)
		{
			panel.BringIn();
		}
		
		foreach (var panel in panelAfter)
		{
			panel.Dismiss();
		}

		panelState = 0;
		stateTime = 0.0f;
	}

	private void Update()
	{
		// While paused stateTime does not grow, so the cycle continues from the same point on
		// resume.
		if (pause)
		{
			return;
		}

		stateTime += Time.deltaTime;
		if (stateTime >= AnimationInterval)
		{
			stateTime -= AnimationInterval;
			panelState = (panelState == 0) ? 1 : 0;
			SetupPartnerMonster(panelState);
		}
	}

	public void Activate()
	{
		List<MonsterInfo> before = Tutorial.Settings.PartnerMonsterBefore;
		for (int i = 0; i < 3; ++i)
		{
			imageBefore[i].Setup(before[i].Id);
		}
		
		List<MonsterInfo> after = Tutorial.Settings.PartnerMonsterAfter;
		for (int i = 0; i < 3; ++i)
		{
			imageAfter[i].Setup(after[i].Id);
		}

		panelState = 0;
		stateTime = 0.0f;
		SetupPartnerMonster(panelState);
	}

	public void Deactivate()
	{
	}

	public void Pause(bool p)
	{
		pause = p;
	}

	/// <summary>
	/// The state argument picks the form: 1 brings in every after panel, and any other value brings
	/// in every before panel.
	/// </summary>
	private void SetupPartnerMonster(int state)
	{
		if (state == 1)
		{
			List<MonsterInfo> after = Tutorial.Settings.PartnerMonsterAfter;
			for (int i = 0; i < 3; ++i)
			{
				var partner = after [i].GetMaster();
				partnerName[i].StartDialogue(partner.ViewName, 0.0222222222f);
			}
			
			foreach (var panel in panelBefore)
			{
				panel.Dismiss();
			}
			
			foreach (var panel in panelAfter)
			{
				panel.BringIn();
			}
			
			foreach (var text in partnerStatusText)
			{
				text.Text = StaticMessage.GetMessage("$_TUTORIAL_PARTNER_AFTER");
			}
		}
		else
		{
			List<MonsterInfo> before = Tutorial.Settings.PartnerMonsterBefore;
			for (int i = 0; i < 3; ++i)
			{
				var partner = before [i].GetMaster();
				partnerName[i].StartDialogue(partner.ViewName, 0.0222222222f);
			}
			
			foreach (var panel in panelBefore)
			{
				panel.BringIn();
			}
			
			foreach (var panel in panelAfter)
			{
				panel.Dismiss();
			}
			
			foreach (var text in partnerStatusText)
			{
				text.Text = StaticMessage.GetMessage("$_TUTORIAL_PARTNER_BEFORE");
			}
		}
	}
}
