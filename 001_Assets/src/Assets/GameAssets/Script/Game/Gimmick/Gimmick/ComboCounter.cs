/*
 * Displays the running combo count as a state machine stepped in Update. PutCombo adds hits to the
 * real count; once it reaches two while the counter is hidden or fading, the counter cuts in, Show
 * and CountUp raise the displayed number to the real one, and after a quiet period it fades out
 * and cleans up. SetPause and SetDisable freeze Update, but PutCombo keeps counting.
 */
using UnityEngine;

public class ComboCounter : MonoBehaviour
{
	public SpriteText count;
	public SimSprite icon;
	
	public AnimationObject animMove;
	public AnimationObject animState;

	public enum ComboState
	{
		Hide,
		CutIn,
		Show,
		CountUp,
		FadeOut,
		CleanUp,
		WaitNext,
	};
	
	ComboState state;
	ComboState next;
	int countView;
	int countReal;
	float waitTime;
	
	bool pauseFlag = false;
	
	bool disableCombo = false;
	
	float firstComboTimer = 0.0f;
	
	public void SetPause(bool pause)
	{
		pauseFlag = pause;
	}
	
	public void PutCombo(int n)
	{
		countReal += n;
		firstComboTimer = 2.9f;
		// A lone hit leaves countReal at 1 and shows nothing; if no further hit comes within 2.9 s
		// while hidden, the Hide state resets it, otherwise a second hit makes it 2 and the
		// counter cuts in showing 2.
		if(countReal > 1 && HideLike())	// 2以上で新規スタート
		{
			countView = countReal;
			state = ComboState.CutIn;
			next = ComboState.CutIn;
		}
	}
	
	public int GetComboNum()
	{
		return countReal;
	}
	public void SetDisable(bool disable)
	{
		disableCombo = disable;
	}
	
	/// <summary>
	/// A new combo restarts the display from these states, including the wait before CleanUp that
	/// follows a fade-out.
	/// </summary>
	bool HideLike()
	{
		if(state == ComboState.Hide ||
			state == ComboState.CleanUp ||
				state == ComboState.FadeOut )
		{
			return true;
		}
		if( state == ComboState.WaitNext )
		{
			if( next == ComboState.Hide ||
				next == ComboState.CleanUp )
			{
				return true;
			}
		}
		
		return false;
	}
	
	// Use this for initialization
	void Start ()
	{
		CleanUp();
		state = ComboState.Hide;
		next = ComboState.Hide;
	}
		
	// Update is called once per frame
	void Update ()
	{
		if(MissionGlobal.IsEnable == false)
		{
			return;
		}
		if( pauseFlag == true)
		{
			return;
		}
		if( disableCombo == true )
		{
			return;
		}
		switch( state )
		{
		case ComboState.Hide:
			if(firstComboTimer > 0.0f)
			{
				firstComboTimer -= Time.deltaTime;
				if(firstComboTimer < 0.0f)
				{
					countReal = 0;
				}
			}
			break;
		case ComboState.CutIn:
			count.gameObject.SetActive(true);
			icon.gameObject.SetActive(true);
			count.Text = countView.ToString();
			animMove.StartAnimation(AnimationObject.ComboCounterCutIn);
			WaitNextState(0.1f, ComboState.Show);
			break;
		case ComboState.Show:
			if( countView < countReal )
			{
				state = ComboState.CountUp;
			}
			else if(MissionGlobal.Skill.Combo.IsAlwaysCombo() == false)
			{
				// Unless IsAlwaysCombo holds, the counter fades after 2.9 s plus the extension
				// time.
				WaitNextState(2.9f + MissionGlobal.Skill.Combo.GetExtensionTime(), ComboState.FadeOut);
			}
			break;
		case ComboState.CountUp:
			if( countView < countReal )
			{
				countView ++;
				count.Text = countView.ToString();
				animState.StartAnimation(AnimationObject.SimpleBig);
			}
			// Each step adds one, so going from 3 to 6 takes three CountUp and Show rounds, each
			// with a 0.05 s wait.
			WaitNextState(0.05f, ComboState.Show);
			break;
		case ComboState.FadeOut:
			countReal = 0;
			countView = 0;
			animMove.StartAnimation(AnimationObject.ComboCounterFadeOut);
			WaitNextState(0.5f, ComboState.CleanUp);
			break;
		case ComboState.CleanUp:
			CleanUp();
			state = ComboState.Hide;
			break;
		case ComboState.WaitNext:
			waitTime -= Time.deltaTime;
			// While waiting to fade, new hits go straight to CountUp and IsAlwaysCombo holds the
			// wait; waitTime still drops meanwhile, so the fade can start at once when that hold
			// ends.
			if(next == ComboState.FadeOut)
			{
				if( countView < countReal )
				{
					state = ComboState.CountUp;
					break;
				}
				if( MissionGlobal.IsEnable )
				{ 
					if( MissionGlobal.Skill.Combo.IsAlwaysCombo() == true)
					{
						break;
					}
				}
			}
			if(waitTime < 0.0f)
			{
				state = next;
			}
			break;
		}
	}
	
	private void WaitNextState( float sleep, ComboState nextState )
	{
		waitTime = sleep;
		next = nextState;
		state = ComboState.WaitNext;
	}
	
	private void CleanUp()
	{
		countReal = 0;
		countView = 0;
		animMove.StopAnimation();
		count.gameObject.SetActive(false);
		icon.gameObject.SetActive(false);
	}
}
