/*
 * Unity component that, when the app resumes from pause, marks the cached Gacha, Shop and ScCharge
 * entries expired so the next Expired check reports them stale.
 */
using UnityEngine;

public class MessageCacheDataManager : MonoBehaviour
{
	void Start () 
	{
		
	}

	void Update () 
	{
		
	}

	public void OnApplicationPause(bool pause)
	{
		// 再開
		if(!pause)
		{
			MessageCacheData.SetExpired(MessageCacheData.Key.Gacha);
			MessageCacheData.SetExpired(MessageCacheData.Key.Shop);
			MessageCacheData.SetExpired(MessageCacheData.Key.ScCharge);

			Debug.Log("application resume");
		}else{
			Debug.Log("application suspend");
		}
	}
}
