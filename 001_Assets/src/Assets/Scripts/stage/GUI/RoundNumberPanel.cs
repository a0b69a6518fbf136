/*
 * Shows the round counter as "round/max" beside an R icon, and swaps both for a lone final-round
 * icon when the round equals the maximum.
 */
using UnityEngine;


//ラウンド数表記
public class RoundNumberPanel : MonoBehaviour
{
	public SimSprite RIcon;
	public SpriteText roundNumberText;
	public SimSprite finalRoundIcon;


	public void SetRoundNumber(int round, int max)
	{
		if (max != round)
		{
			finalRoundIcon.gameObject.SetActive(false);
			RIcon.gameObject.SetActive(true);
			roundNumberText.gameObject.SetActive(true);
			// For example, round 2 of 5 shows "2/5".
			roundNumberText.Text = round.ToString() + "/" + max;
		}
		else
		{
			finalRoundIcon.gameObject.SetActive(true);
			RIcon.gameObject.SetActive(false);
			roundNumberText.gameObject.SetActive(false);
		}

	}
}
