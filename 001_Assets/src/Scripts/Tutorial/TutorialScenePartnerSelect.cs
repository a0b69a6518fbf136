/*
 * Ties the partner select and confirm screens together. Picking a candidate opens the confirm
 * panel behind a fade and pauses the select cycle. Confirming saves the chosen partner and closes
 * the scene once the panel has left. Cancelling or pressing back restarts the cycle.
 */
using UnityEngine;
using System.Collections;
using System;

public class TutorialScenePartnerSelect : TutorialSceneBase
{
	public UIPanel panel;
	public Fader fader;

	public TutorialPartnerConfirm partnerConfirm;
	public TutorialPartnerSelect partnerSelect;

	private int Selected;
	private bool Confirmed;
	private bool IsChoosing;

	private void Start()
	{
		Confirmed = false;
	}

	private void Update()
	{
	}

	/// <summary>
	/// IsChoosing and Confirmed block a second pick while the confirm panel is open or after a
	/// choice is final.
	/// </summary>
	private void SelectPartner(int index)
	{
		if (IsChoosing || Confirmed)
			return;
		
		IsChoosing = true;
		panel.BringIn();
		fader.FadeOut();
		
		Selected = index;
		partnerConfirm.Activate( Selected );
		partnerSelect.Pause(true);
	}

	private void OnSelectPartner1()
	{
		SelectPartner(0);
	}

	private void OnSelectPartner2()
	{
		SelectPartner(1);
	}

	private void OnSelectPartner3()
	{
		SelectPartner(2);
	}

	private void OnConfirm()
	{
		panel.Dismiss();
		fader.FadeIn();
		Confirmed = true;
		
		// The saved id is the candidate's before form.
		MonsterInfo info = Tutorial.Settings.PartnerMonsterBefore[Selected];
		Observer.TutorialStatus.PartnerMonsterId = info.Id;
		Observer.TutorialStatus.Save();
		
		StartCoroutine(WaitClosePanel(()=> { 
			Close();
		}));
	}

	/// <summary>
	/// Back acts only while the confirm panel is open and nothing has been confirmed.
	/// </summary>
	public override void OnBackButton()
	{
		if (IsChoosing && !Confirmed)
		{
			OnCancel();
		}
	}

	private void OnCancel()
	{
		IsChoosing = false;
		panel.Dismiss();
		fader.FadeIn();
		
		StartCoroutine(WaitClosePanel(()=> {
			partnerSelect.Pause(false);
		}));
	}

	public void Activate()
	{
		partnerSelect.Activate();
	}

	/// <summary>
	/// Yields at least one frame so the Dismiss transition has started before IsTransitioning is
	/// checked.
	/// </summary>
	private IEnumerator WaitClosePanel(Action func)
	{
		// パネルが非表示になるのを待つ
		do
		{
			yield return null;
		}while(panel.IsTransitioning);
		
		if (func != null) { func(); }
	}
}
