/*
 * Logo scene flow: wait for the level to finish loading and activate it. Then hold the logo for
 * two seconds or until OnButton skips, fade out, hide the logo, and load the Title scene.
 */
using UnityEngine;
using System.Collections;

public class Logo : MonoBehaviour {

	public SimSprite dorbetorLogo;
	
	private bool isSkip;
	private Animation[] animationList;
	
	private IEnumerator Start(){
		isSkip = false;
		yield return StartCoroutine( DorbetorLogo() );
		SceneLoader.Instance.RequestLoadLevel("Title", false, 2);
	}
	// Update is called once per frame
	private void Update () {
		
	}
	
	private IEnumerator DorbetorLogo(){
		
		do {
			yield return null;
		} while (Application.isLoadingLevel);
		SceneLoader.Instance.RequestActiveLevel();

		isSkip = false;
		float waitTime = 0;
		do {
			yield return null;
			waitTime += Time.deltaTime;
			if(isSkip){
				// A skip forces waitTime to the 2 second limit, which ends the loop on this frame.
				waitTime = 2f;
				isSkip = false;
			}
		} while (waitTime < 2f);
		
		bool isWaiting = true;
		FadeManager.Instance.FadeOutWithCallback(
			() => {
				isWaiting = false;
			});
		do {
			yield return null;
		} while (isWaiting);
		
		dorbetorLogo.Hide(true);
	}
	
	//
	// Event Action
	//
	
	private void OnButton () {
		isSkip = true;
	}
}
