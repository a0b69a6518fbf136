/*
 * Shows a coin total as digits zero-padded to four places, next to an icon for the coin kind.
 * SetCounterText jumps straight to the new value unless a counting animation is running.
 * SetCounterTextWithCountAnimation instead lets Update step the shown number one unit every 0.2
 * seconds toward the real one. While it steps, an up or down arrow is shown, and the animation
 * flag is cleared on arrival. IsPause freezes the stepping.
 */
using UnityEngine;

public class GoldCoinCounter : MonoBehaviour
{
	public enum CoinColor
	{
		Gold,
		Purple,
		Pvp,
	}



	public SpriteText counter;
	public AnimationObject animIcon;

	public SimSprite iconGold;
	public SimSprite iconPurple;
	public SimSprite iconPvp;
	public SimSprite iconUp;
	public SimSprite iconDown;

	public bool IsPause = false;
	public bool ShowAllow = false;
	public int RealNum;
	public int ViewNum;
	private float timer;
	private bool UseCountAnimation = false;



	public void SetCoinColor(CoinColor c)
	{
		switch(c)
		{
			case CoinColor.Gold:
			iconGold.gameObject.SetActive(true);
			iconPurple.gameObject.SetActive(false);
			iconPvp.gameObject.SetActive(false);
			counter.SetColor(FontDefines.CoinNumGold);
			break;

			case CoinColor.Purple:
			iconGold.gameObject.SetActive(false);
			iconPurple.gameObject.SetActive(true);
			iconPvp.gameObject.SetActive(false);
			counter.SetColor(FontDefines.CoinNumPurple);
			break;

			case CoinColor.Pvp:
			iconGold.gameObject.SetActive(false);
			iconPurple.gameObject.SetActive(false);
			iconPvp.gameObject.SetActive(true);
			counter.SetColor(FontDefines.CoinNumPvp);
			break;
		}
	}



	public void SetCounterText(int n)
	{
		// An unchanged value is ignored. While a count animation is running, only RealNum moves
		// and Update carries the display along.
		if(RealNum == n)	return;

		RealNum = n;

		if(! UseCountAnimation)
		{
			ViewNum = RealNum;
			SetNumberText(ViewNum);

			iconUp.gameObject.SetActive(false);
			iconDown.gameObject.SetActive(false);
		}
	}



	public void SetCounterTextWithCountAnimation(int n)
	{
		UseCountAnimation = true;
		RealNum = n;
	}



	private void Start()
	{
		RealNum = 0;
		ViewNum = 0;

		counter.Text = "0000";
		SetCoinColor(CoinColor.Gold);

		iconUp.animation.wrapMode = WrapMode.Loop;
		iconDown.animation.wrapMode = WrapMode.Loop;
		iconUp.gameObject.SetActive(false);
		iconDown.gameObject.SetActive(false);
	}



	private void Update()
	{
		if(IsPause)	return;

		timer -= Time.deltaTime;

		if (timer < 0.0f)
		{
			timer = 0.2f;

			// Each tick moves ViewNum by one, so going from 10 to 15 takes five ticks, about one
			// second.
			if(RealNum != ViewNum)
			{
				if(RealNum > ViewNum)
				{
					iconUp.gameObject.SetActive(true);
					iconDown.gameObject.SetActive(false);

					ViewNum ++;
				}
				else
				{
					iconDown.gameObject.SetActive(true);
					iconUp.gameObject.SetActive(false);

					ViewNum --;
				}

				SetNumberText(ViewNum);

				if(RealNum == ViewNum)
				{
					iconUp.gameObject.SetActive(false);
					iconDown.gameObject.SetActive(false);
					UseCountAnimation = false;
				}
			}
		}
	}



	private void SetNumberText(int n)
	{
		string s = string.Empty;
		// Pads to four digits: 7 becomes "0007" and 250 becomes "0250". Values of 1000 and above
		// are shown unpadded.
		if(n < 1000)	s += "0";
		if(n < 100)	s += "0";
		if(n < 10)	s += "0";

		counter.Text = s + n.ToString();

		//アニメーション流しておく
		animIcon.StartAnimation(AnimationObject.SimpleBig);
	}
}
