/*
 * Shows a glow effect behind a monster whose look depends on its rarity. Setup starts the
 * BackLight coroutine. After half a second it picks the SR effect for rarity 7 and up, the rare
 * effect for 5 and 6, and nothing lower. It attaches the effect to this object and moves this
 * object under the given transform. After another half second it plays the sound.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GetRareMonster : MonoBehaviour {
	public GameObject rareMonsterEffect;
	public GameObject SRMonsterEffect;

	private static List<GameObject> particles = new List<GameObject>();

	public void Setup(Transform trans, int rarity)
	{
		StartCoroutine(BackLight(trans, rarity, false));
	}

	public void Setup(Transform trans, int rarity, bool miracle)
	{
		StartCoroutine(BackLight(trans, rarity, miracle));
	}
	

	private IEnumerator BackLight(Transform trans, int rarity, bool miracle)
	{
		yield return new WaitForSeconds(0.5f);

		GameObject effect;
		// Example: rarity 6 fails the first test and passes the second, so it gets
		// rareMonsterEffect. Rarity 4 ends the coroutine before anything is placed.
		if(rarity >= 7)
		{
			effect =  (GameObject)Instantiate(SRMonsterEffect);
		}
		else if(rarity >= 5)
		{
			effect =  (GameObject)Instantiate(rareMonsterEffect);
		}
		else
		{
			yield break;
		}
		
		if (miracle) 
		{
			GameObjectUtility.SetLayerRecursively(
				effect.transform, 
				LayerMask.NameToLayer("OverwrapGUI2"));
		}

		effect.transform.parent = gameObject.transform;
		effect.transform.localPosition = new Vector3(0, 0, 0.1f);
		
		gameObject.transform.parent = trans;
		gameObject.transform.localPosition = new Vector3(0, 0, 0.1f);

		particles.Add(effect);

		//エフェクトが見えるまで待機
		yield return new WaitForSeconds(0.5f);
		
		//Particleがひろがるのと同時に爆発音
		SeHandler.Instance.Play(SeID.RareMonster);
	}
	
	
	/// <summary>
	/// The effect is a child of this object, so destroying this object removes the effect too.
	/// </summary>
	public void DestroyEffect()
	{
		Destroy(gameObject);
	}
}
