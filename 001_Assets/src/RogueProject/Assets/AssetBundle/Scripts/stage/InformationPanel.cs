/*
 * Drives the centre-screen banner. Each Show method first calls HideAll, so only one group of
 * logos, texts and frames is visible at a time; it then turns on its own group and starts a panel
 * animation. A hide timer, set by some Show methods, counts down in Update and hides everything
 * when it expires; MAX_SHOW_TIME keeps a banner up until the next call. A separate free text for
 * debug messages has its own timer. SetPause moves the panel off screen and freezes both timers.
 */
using UnityEngine;
using System.Collections.Generic;

public class InformationPanel : MonoBehaviour
{
	public const float MAX_SHOW_TIME = 9999.0f;
	public SimSprite fightLogo;
	public SimSprite roundLogo;
	public SimSprite titleFrame;
	public SpriteText titleString;
	public SpriteText titleShadow;
	public SimSprite missionCompleteLogo;
	public SimSprite finalRoundLogo;
	public SpriteText roundText;
	public SpriteText freeLogo;
	public GameObject warningAnimation;
	public GameObject warningAnimation2;
	public SimSprite comboLogo;
	public SimSprite comboLogoMax;
	public SimSprite comboFrame;
	public SpriteText comboLogoText;
	public SpriteText comboTitle;
	public SpriteText comboDetail;
	public SimSprite commonFrame;
	public SimSprite commonFrameRed;
	public SpriteText commonTitle;
	public SpriteText commonDetail;
	public AnimationObject animObj;

	/// <summary>
	/// Every element HideAll switches off. The list is filled in Start, so HideAll before Start
	/// affects only the two warning objects. freeLogo is not in it.
	/// </summary>
	private List<MonoBehaviour> logos = new List<MonoBehaviour>();
	/// <summary>
	/// Captured in Start and restored by SetPause(false). Before Start it is the zero vector.
	/// </summary>
	private Vector3 defaultPosition;

	private float hideTimer;
	private float hideTimerDebug;

	private bool pauseFlag = false;


	public void SetPause(bool pause)
	{
		pauseFlag = pause;
		if (pause)
		{
			transform.localPosition = new Vector3(-1000.0f, -1000.0f, -1000.0f);
		}
		else
		{
			transform.localPosition = defaultPosition;
		}
	}



	private void Start()
	{
		defaultPosition = transform.localPosition;

		logos.Add(fightLogo);
		logos.Add(roundLogo);
		logos.Add(titleFrame);
		logos.Add(missionCompleteLogo);
		logos.Add(finalRoundLogo);
		logos.Add(roundText);
		logos.Add(titleString);
		logos.Add(titleShadow);
		logos.Add(comboLogo);
		logos.Add(comboLogoMax);
		logos.Add(comboFrame);
		logos.Add(comboLogoText);
		logos.Add(comboTitle);
		logos.Add(comboDetail);
		logos.Add(commonFrame);
		logos.Add(commonFrameRed);
		logos.Add(commonTitle);
		logos.Add(commonDetail);

		HideAll();
		freeLogo.gameObject.SetActive(false);
	}



	private void Update()
	{
		if(pauseFlag) return;

		// hideTimer starts at zero, so the first unpaused frame hides everything. The timer then
		// stays at MAX_SHOW_TIME until a Show call sets it.
		hideTimer -= Time.deltaTime;
		if(hideTimer < 0.0f)
		{
			HideAll();
			hideTimer = MAX_SHOW_TIME;
		}

		// The debug text is not in logos and runs on its own timer, so other Show calls leave it
		// up. It is cleared only here or in Start.
		hideTimerDebug -= Time.deltaTime;
		if(hideTimerDebug < 0.0f)
		{
			freeLogo.gameObject.SetActive(false);
			hideTimerDebug = MAX_SHOW_TIME;
		}
	}



	public void HideAll()
	{
		for(int i=0; i<logos.Count; i++)
		{
			logos[i].gameObject.SetActive(false);
		}

		warningAnimation.SetActive(false);
		warningAnimation2.SetActive(false);
	}



	public void ShowTitle(string title, float sec)
	{
		// sec is the show time in seconds, e.g. 2.0 hides the title about two seconds later unless
		// another Show call comes first.
		hideTimer = sec;

		HideAll();
		titleString.Text = title;
		titleShadow.Text = title;

		titleFrame.gameObject.SetActive(true);
		titleString.gameObject.SetActive(true);
		titleShadow.gameObject.SetActive(true);

		animObj.StartAnimation(AnimationObject.SimpleSmall);
	}



	public void ShowFight()
	{
		hideTimer = 0.8f;

		HideAll();
		fightLogo.gameObject.SetActive(true);

		animObj.StartAnimation(AnimationObject.SimpleBig);
	}



	public void ShowRound(int roundNo, int maxNo)
	{
		hideTimer = MAX_SHOW_TIME;

		HideAll();
		roundLogo.gameObject.SetActive(true);
		roundText.Text = roundNo.ToString() + " / " + maxNo.ToString();
		roundText.gameObject.SetActive(true);

		animObj.StartAnimation(AnimationObject.SimpleSmall);
	}



	//これは演出のみのために用意
	public void ShowMissionComplete()
	{
		hideTimer = 3.0f;

		HideAll();
		missionCompleteLogo.gameObject.SetActive(true);

		animObj.StartAnimation(AnimationObject.SimpleBig);
	}


	
	//これは演出のみのために用意
	public void ShowFinalRound()
	{
		hideTimer = MAX_SHOW_TIME;

		HideAll();
		finalRoundLogo.gameObject.SetActive(true);

		animObj.StartAnimation(AnimationObject.SimpleSmall);
	}



	/// <summary>
	/// Leaves hideTimer unchanged, so the warning stays until the timer of an earlier Show call
	/// runs out or another call runs HideAll. Passing false just clears the panel.
	/// </summary>
	public void ShowWarning(bool visible)
	{
		HideAll();
		if(visible)
		{
			warningAnimation.SetActive(true);
		}
	}



	public void ShowWarning2(bool visible)
	{
		HideAll();
		if(visible)
		{
			warningAnimation2.SetActive(true);
		}
	}



	/// <summary>
	/// Does not set hideTimer. Counts below 20 show the number itself; 20 or more show the max logo
	/// instead, e.g. 25 shows comboLogoMax.
	/// </summary>
	public void ShowComboFrame(int comboNum, string title, string detail)
	{
		HideAll();

		comboLogoText.Text = comboNum.ToString();
		comboTitle.Text = title;
		comboDetail.Text = detail;

		comboDetail.SetCharacterSize(40.0f);

		comboLogo.gameObject.SetActive(true);
		if(comboNum < 20)
		{
			comboLogoText.gameObject.SetActive(true);
		}
		else
		{
			comboLogoMax.gameObject.SetActive(true);
		}
		comboTitle.gameObject.SetActive(true);
		comboDetail.gameObject.SetActive(true);
		comboFrame.gameObject.SetActive(true);

		animObj.StartAnimation(AnimationObject.ComboFrame);
	}



	public void ShowCommonFrame(string title, string detail, int detailCharacterSize)
	{
		ShowCommonFrame(title, detail, detailCharacterSize, true);
	}



	/// <summary>
	/// The shorter overloads fill in autoFadeOut as true and frameRed as false. autoFadeOut chooses
	/// the ComboFrame animation over SimpleBig, and frameRed chooses the red frame. No timer is
	/// set.
	/// </summary>
	public void ShowCommonFrame(string title, string detail, int detailCharacterSize, bool autoFadeOut)
	{
		ShowCommonFrame(title, detail, detailCharacterSize, autoFadeOut, false);
	}



	public void ShowCommonFrame(string title, string detail, int detailCharacterSize, bool autoFadeOut, bool frameRed)
	{
		HideAll();

		commonTitle.Text = title;
		commonDetail.Text = detail;

		commonDetail.SetCharacterSize(detailCharacterSize);

		commonTitle.gameObject.SetActive(true);
		commonDetail.gameObject.SetActive(true);

		if(frameRed)
			commonFrameRed.gameObject.SetActive(true);
		else
			commonFrame.gameObject.SetActive(true);

		if(autoFadeOut)
		{
			animObj.StartAnimation(AnimationObject.ComboFrame);
		}
		else
		{
			animObj.StartAnimation(AnimationObject.SimpleBig);
		}
	}



	/// <summary>
	/// Hides only the common frame's four parts, leaving any other shown element and the hide timer
	/// as they are.
	/// </summary>
	public void HideCommonFrame()
	{
		commonTitle.gameObject.SetActive(false);
		commonDetail.gameObject.SetActive(false);
		commonFrame.gameObject.SetActive(false);
		commonFrameRed.gameObject.SetActive(false);
	}



	public void ShowDebugInfo(string text, float sec, int characterSize, Color c)
	{
		HideAll();

		//debug用に一定時間表示させます

		hideTimerDebug = sec;

		freeLogo.Text = text;
		freeLogo.SetCharacterSize(characterSize);
		freeLogo.Color = c;

		freeLogo.gameObject.SetActive(true);

		animObj.StartAnimation(AnimationObject.SimpleBig);
	}
}
