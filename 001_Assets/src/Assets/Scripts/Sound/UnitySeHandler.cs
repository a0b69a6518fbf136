/*
 * Plays sound effects from pools of AudioSource instances, one pool per Control entry at the same
 * index, built in Start. Play reuses an idle source or instantiates a new one, scaled by the
 * prefab's own volume. It refuses to play while a source of the same sound started less than
 * DuplicateBlockTime ago. CreateCache can prefill each pool up to playLimit.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnitySeHandler : MonoBehaviour
{
	[System.Serializable]
	public class Control
	{
		public GameObject sePrefab;
		public int playLimit = 0;
		
		float volume = 0;
		
		public void SetOriginalVolume(float v)
		{
			volume = v;
		}
		public float GetOriginalVolume()
		{
			return volume;
		}
	};
	
	public Control[] control;
	public float DuplicateBlockTime = 0.05f;


	//何行目から○秒以内の同じ音の再生を禁止
	//なるべく同じ音は２回鳴らさない
	
	List<List<AudioSource>> pool = new List<List<AudioSource>>();

	public float SeVolume { get; set; }
	public bool MuteEnabled{ get; set; }
	
	// Use this for initialization
	void Start()
	{
		foreach (Control info in control)
		{
			pool.Add(new List<AudioSource>());
		}

		SeVolume = PlayerPrefs.GetFloat(SoundOptions.KeyVolumeSe, SoundOptions.DefaultSeVolume);
		// Only the master mute flag is read, and only once at Start.
		MuteEnabled = (PlayerPrefs.GetInt(SoundOptions.KeyMuteMaster, SoundOptions.MuteOff) == SoundOptions.MuteOff) ? false : true;
	}
	
	public void Play(int index)
	{
		Play(index, SeVolume);
	}
	
	public void Play(int index, float volmue)
	{
		if(MuteEnabled){
			return;
		}
		
		lock (pool)
		{
			var audio = GetCache(index);
			
			if (audio == null)
				return;
			
			// The requested level is multiplied by the prefab's volume. For example, 0.3 with a
			// prefab volume of 0.8 gives 0.24.
			audio.volume = volmue * control[index].GetOriginalVolume();
			audio.Play();
		}
	}
	
	public void Stop(int index)
	{
		if(MuteEnabled){
			return;
		}
		
		lock (pool)
		{
			List<AudioSource> list = pool[index];
			
			for (int i = 0; i < list.Count; i++)
			{
				list[i].Stop();
			}
		}
	}
	
	public void ClearCache()
	{
		lock (pool)
		{
			foreach (var list in pool)
			{
				for (int i = 0; i < list.Count; i++)
				{
					list[i].Stop();
					Destroy(list[i].gameObject);
				}
				list.Clear();
			}
		}
	}
	
	public void CreateCache()
	{
		DebugStopWatch.watch.StartWatch ("SeHandler CreateCache");
		lock (pool)
		{
			for (int i = 0; i < control.Length; i++)
			{
				for(int j = 0; j < control[i].playLimit; j++){
					if (pool[i].Count >= control[i].playLimit)
						break;
					CreateInstance(i);
				}
			}
		}
		DebugStopWatch.watch.StopWatch ("SeHandler CreateCache");
	}
	
	AudioSource GetCache(int index)
	{
		AudioSource temp = null;
		
		// An index outside the pools gives null, and so does any call before Start builds them, so
		// Play does nothing.
		if (index < 0 || pool.Count <= index)
		{
			return null;
		}
		
		List<AudioSource> list = pool[index];
		
		for (int i = 0; i < list.Count; i++)
		{
			AudioSource cache = list[i];
			
			if (cache.isPlaying)
			{
				// With the default 0.05, a second Play within 50 ms of the same sound is dropped.
				// Older playing sources are skipped, and the last idle one is reused.
				if (cache.time < DuplicateBlockTime)
				{
					return null;
				}
				else
				{
					continue;
				}
			}
			
			temp = cache;
		}
		
		if (temp == null)
		{
			// When every source is busy, a new one is added, so a pool can grow past playLimit.
			return CreateInstance(index);
		}
		
		return temp;
	}
	
	private AudioSource CreateInstance(int i)
	{
		GameObject obj = Instantiate (control[i].sePrefab) as GameObject;
		obj.transform.parent = this.gameObject.transform;
		
		AudioSource temp = obj.GetComponent<AudioSource>();
		control[i].SetOriginalVolume(temp.volume) ;
		
		pool[i].Add(temp);
		
		return temp;
	}



}
