/*
 * Spawns the prefabs in particle one at a time, in order, with num as the index of the next one.
 * Once num reaches the array length, further spawn calls do nothing. DestroyParticle looks up each
 * spawned copy by Unity's default clone name (prefab name plus "(Clone)"), destroys it and resets
 * num to 0.
 */
using UnityEngine;

/// <summary>
/// Particleを生成するだけのクラス
/// </summary>
public class StartParticle : MonoBehaviour {
	
	public GameObject[] particle;
	public int num;
	
	public bool setParent = false;
	
	/// <summary>
	/// Parents the copy under this object regardless of setParent.
	/// </summary>
	public void InstantiateParticleSetParent()
    {  
		if(particle.Length > num)
		{
	        GameObject obj = Instantiate(particle[num], this.transform.position, transform.rotation) as GameObject;
			obj.transform.parent = transform;
			num++;
		}
    }
	
	public void InstantiateParticle()
    {  
		if(particle.Length > num)
		{
	        GameObject obj = Instantiate(particle[num], this.transform.position, transform.rotation) as GameObject;
			if(setParent)
			{
					obj.transform.parent = transform;
			}
			num++;
		}
    }

    public void DestroyParticle()
    {      
		foreach(GameObject p in particle)
		{
			if(setParent)
			{
				// Searches only this object's children and removes at most one clone per prefab
				// entry.
				Transform parentObj= gameObject.transform.Find(p.name + "(Clone)");
				if(parentObj != null && parentObj.gameObject != null)
				{
					Destroy(parentObj.gameObject);
				}	
			}else{
				// Without setParent, the clone is looked up by name across the whole scene, so it
				// may match a same-named object spawned elsewhere.
				GameObject obj = GameObject.Find(p.name + "(Clone)");
				if(obj != null) {
					Destroy(obj);
				}	
			}
			
			// num is reset inside the loop, so an empty particle array leaves num unchanged.
			num = 0;
		}
    }
}
