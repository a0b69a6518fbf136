/*
 * Plays the raid boss warning intro. Start cuts the music, hides the warning text and the button,
 * plays a sound and starts a coroutine. The coroutine shows the text after about 1.17 seconds and
 * the button 2 seconds after that.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RaidBossEvent : MonoBehaviour
{
	public Animation[] animations;
	public SpriteText WarningMessage;
	public GameObject Button;
	private BGMHandler bgmHandler;


	// Use this for initialization
	void Start ()
	{
		SoundUtility.StopBgmImmediately();	
		// 初期化
		WarningMessage.gameObject.SetActive(false);
		Button.SetActive (false);
		SeHandler.Instance.Play (16);
		StartCoroutine ("ViewAnimation");
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	IEnumerator  ViewAnimation()
	{
		yield return new WaitForSeconds (1.16666667f);
		WarningMessage.gameObject.SetActive (true);
		yield return new WaitForSeconds (2f);
		Button.SetActive (true);
	}

	void OnButton()
	{
		// Only whether this entry exists matters; its value is never read. If it exists, the
		// attribute tutorial scene loads; otherwise Home opens on the raid mission menu.
		object obj = ParamBank.Retrieve<object>(ParamBank.Key.DescribeAttribute);
		if (obj != null) {
			SceneLoader.Instance.RequestLoadLevel("TutorialAttribute", false, 1);
		} else {
			SceneLoader.Instance.RequestInitialMenu = HomeMenuController.MenuType.MissionRaid;
			SceneLoader.Instance.RequestLoadLevel("Home", true, 8);
		}
	}
}
