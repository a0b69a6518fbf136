/*
 * Controls the end of the credits: the license text is placed in a scroll list at start, and the
 * back button stays disabled. The end button fades to white, swaps the search menu for a thank-you
 * panel, fades back in, enables back and then scrolls the license forever. The back button loads
 * the Home scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StaffCredit : MonoBehaviour
{
	public GameObject 					searchMenu;
	public GameObject					searchArea;
	public GameObject					thankYouForPlaying;


	[SerializeField]
	public SpriteText					licenseText;

	[SerializeField]
	public UIListItemContainer			licenseListItem;

	[SerializeField]
	public UIScrollList					licenseScrollList;

	[SerializeField]
	public UIButton						backButton;

	/// <summary>
	/// Panels are shown by moving them to the origin and hidden by moving them 1000 units to the
	/// left.
	/// </summary>
	Vector3 Show = Vector3.zero;
	Vector3 Hide = new Vector3(-1000.0f, 0.0f, 0.0f);


	private void Start()
	{
		backButton.controlIsEnabled = false;

		var staffTexts = Resources.Load("license") as TextAsset;
		if(staffTexts != null)
		{
			licenseText.Text = staffTexts.text;
		}

		licenseScrollList.AddItem(licenseListItem);
	}

	private void Update()
	{
	}

	void OnEndButton()
	{
		StartCoroutine(EndSearch());
	}

	IEnumerator EndSearch() {
		bool isWaiting = true;
		// The flag is cleared by the fade callback; the do-while yields at least one frame before
		// checking it.
		FadeManager.Instance.FadeOutWithCallback(new FadeManager.Callback(()=>{
			isWaiting = false;
		}), Color.white);
		do {
			yield return null;
		} while (isWaiting);

		searchMenu.transform.localPosition = Hide;

		thankYouForPlaying.transform.localPosition = Show;
		searchArea.SetActive(false);

		// Holds the thank-you panel behind the white screen for one second before fading in.
		yield return new WaitForSeconds(1.0f);

		isWaiting = true;
		FadeManager.Instance.FadeInWithCallback(new FadeManager.Callback(()=>{
			isWaiting = false;
		}), Color.white);
		do {
			yield return null;
		} while (isWaiting);

		backButton.controlIsEnabled = true;

		yield return StartCoroutine(ScrollLicenseText());
	}

	IEnumerator ScrollLicenseText()
	{
		while(true)
		{
			// Wraps to the top at the end; at 0.01 per second one pass takes about 100 seconds.
			if(licenseScrollList.ScrollPosition >= 1.0f)
			{
				licenseScrollList.ScrollPosition = 0.0f;
			}
			else
			{
				licenseScrollList.ScrollPosition += (0.01f*Time.deltaTime);
			}

			yield return null;
		}
	}

	void OnBackButton()
	{
		SceneLoader.Instance.RequestLoadLevel("Home", true, 6);
	}

}
