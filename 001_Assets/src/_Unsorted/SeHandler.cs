/*
 * Finds the scene's UnitySeHandler on first access and caches it, giving null if none exists.
 */
using UnityEngine;

public class SeHandler : MonoBehaviour {
		
	private static UnitySeHandler instance;
	
	public static UnitySeHandler Instance
	{
		get {
		    if (instance == null) {
		        instance = FindObjectOfType(typeof(UnitySeHandler)) as UnitySeHandler;
		    }
		    return instance;
		}
	}

}
