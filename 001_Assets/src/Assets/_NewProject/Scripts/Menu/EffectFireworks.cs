/*
 * Plays a mission clear fireworks show by spawning copies of three effect prefabs at random spots
 * under this object, each destroyed five seconds later.
 */
using System.Collections;
using UnityEngine;

public class EffectFireworks : MonoBehaviour
{
	public GameObject missionclear01;
	public GameObject missionclear02;
	public GameObject missionclear03;

	public void StartFireworks()
	{
		// Stops any show already running so that a second call starts over.
		StopAllCoroutines();
		StartCoroutine("ShowFireworks");
	}

	private IEnumerator ShowFireworks()
	{
		// Random.value lies in 0..1, so this gives between 5 and 15 rounds of three bursts.
		int numMax = 5 + (int)(Random.value * 10f);
		for (int num = 0; num < numMax; ++num) {
			GameObject[] fireworks = {
				(GameObject)Instantiate(missionclear01),
				(GameObject)Instantiate(missionclear02), 
				(GameObject)Instantiate(missionclear03),
			};
			foreach (GameObject firework in fireworks) {
				firework.transform.parent = gameObject.transform;
				// x lies within ±300 and y between -20 and 620 in local units.
				firework.transform.localPosition = new Vector3((Random.value - 0.5f) * 600f, (Random.value - 0.5f) * 640f + 300f, -7.5f);
				yield return new WaitForSeconds(0.05f);
				Destroy(firework, 5f);
			}
		}
	}
}
