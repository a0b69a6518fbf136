/*
 * Plays one background track at a time from a list of id-to-prefab entries. On first use it
 * instantiates the track's AudioSource and caches it by id. ChangeBGM, FadeOutBGM and StopBGM only
 * set state and ids. Update then steps the state machine each frame, fading the current track out,
 * destroying it and starting the next one through play_start. UpdateVolume reads the volume from
 * PlayerPrefs into orgVolume, which fades measure against and restore.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UnityBgmHandler : MonoBehaviour
{
	[Serializable]
	public class BgmInfo
	{
		public int bgmId;
		public GameObject prefab;
	}
	
	enum BgmState
	{
		BGM_WAIT,
		BGM_START,
		BGM_LOADING,    
		BGM_PLAYING,
		BGM_PLAYING_VOLUME,
		BGM_CHANGING_VOLUME,
		BGM_CHANGE,
		BGM_FADEOUT_VOLUME,
		BGM_STOP,
	}

	class AudioSourceInfo
	{
		public AudioSourceInfo(int id, AudioSource au)
		{
			Id = id;
			Source = au;
		}
		public int Id { get; set; }
		public AudioSource Source { get; set; }
	}

	BgmState state;
	/// <summary>
	/// oldSourceId gates stop_bgm, and sourceId is the wanted track. requestSourceId remembers the
	/// last track started, so RestartBGM can bring it back after StopBGM clears the other two.
	/// </summary>
	int oldSourceId = -1;
	int sourceId = -1;
	int requestSourceId = -1;
	AudioSource nowAudio;
	public BgmInfo[] prefabs;
	float orgVolume = 1.0f;
	Dictionary<int, AudioSourceInfo> audios = new Dictionary<int, AudioSourceInfo>();
	/// <summary>
	///  BGM 差し替えのフェードアウトスピード
	/// </summary>
	float fadeOutSpeed = 0.1f;
	
	// Use this for initialization
	public void Start()
	{
	}
	
	// Update is called once per frame
	public void Update()
	{
		switch( state )
		{
			// 待機
			case BgmState.BGM_WAIT:
				break;
			// 始め
			case BgmState.BGM_START:
				state = BgmState.BGM_LOADING;
				StartCoroutine(play_start());
				break;
			// ロード中
			case BgmState.BGM_LOADING:
				break;
			// 再生中
			case BgmState.BGM_PLAYING:
				playing();
				break;
			// 音量下がる
			case BgmState.BGM_PLAYING_VOLUME:
				playing_volume_down();
				break;
			// 入れ替え中
			case BgmState.BGM_CHANGING_VOLUME:
				changing();
				break;
			// 入れ替え
			case BgmState.BGM_CHANGE:
				change_bgm();
				break;
			// フェードアウト
			case BgmState.BGM_FADEOUT_VOLUME:
				fadeout();
				break;
			// ストップ
			case BgmState.BGM_STOP:
				stop_bgm();
				state = BgmState.BGM_WAIT;
				break;
		}
	}
	
	/// <summary>
	/// BGMオーディオファイルデータのプリロードを行う
	/// </summary>
	/// <param name="id"></param>
	public void PreloadAudioFile(int id)
	{
		StartCoroutine(PreloadAudioFileInside(id));
	}

	BgmInfo getPrefab(int id)
	{
		foreach (var obj in prefabs)
		{
			if (obj.bgmId == id)
			{
				return obj;
			}
		}
		return null;
	}

	IEnumerator PreloadAudioFileInside(int id)
	{
		AudioSourceInfo audio = null;
		// When the id is already cached, no object is made and only the volume is reset to
		// orgVolume.
		if (audios.TryGetValue(id, out audio) == false)
		{
			var bgmInfo = getPrefab(id);
			var obj = bgmInfo.prefab;
			if (obj == null)
			{
				yield break;
			}

			obj = Instantiate(obj) as GameObject;
			obj.transform.parent = gameObject.transform;

			AudioSource au = obj.GetComponent<AudioSource>();
			// If this returns without caching, play_start finds no entry and falls back to
			// BGM_WAIT.
			if (au == null)
			{
				yield break;
			}

			audio = new AudioSourceInfo(id, au);
			audios.Add(id, audio);
		}
		if (audio != null)
		{
			audio.Source.volume = orgVolume;
		}
		
		yield break;
	}


	public bool DestroyAudioFile(int id)
	{
		AudioSourceInfo audio = null;
		// A playing source is not destroyed; the call returns false instead.
		if (audios.TryGetValue(id, out audio) == true && audio.Source.isPlaying == false)
		{
			GameObject.Destroy(audio.Source.gameObject);
			audios.Remove(id);
			return true;
		}

		return false;
	}

	/// <summary>
	/// 音量更新
	/// </summary>
	public void UpdateVolume()
	{
		// Either mute flag silences BGM. Otherwise the volume is BGM times master, which with
		// nothing saved is 0.35 × 0.6 = 0.21.
		if (PlayerPrefs.GetInt(SoundOptions.KeyMuteMaster, SoundOptions.MuteOff) == SoundOptions.MuteOn ||
			PlayerPrefs.GetInt(SoundOptions.KeyMuteBgm, SoundOptions.MuteOff) == SoundOptions.MuteOn)
		{
			orgVolume = 0f;
		}
		else
		{
			orgVolume = PlayerPrefs.GetFloat(SoundOptions.KeyVolumeBgm, SoundOptions.DefaultBgmVolume) * 
				PlayerPrefs.GetFloat(SoundOptions.KeyVolumeMaster, SoundOptions.MasterVolume);
		}
		if (nowAudio != null)
		{
			nowAudio.volume = orgVolume;
		}
	}
	
	/// <summary>
	/// BGM 入れ替え
	/// </summary>
	/// <param name="id"></param>
	public void ChangeBGM(int id)
	{
		// Requests for the track already wanted, or for an id with no prefab entry, are ignored.
		if (id == sourceId)
		{
			// なにもしない
			return;
		}

        if (getPrefab(id) == null)
        {
            // なにもしない
            return;
        }

		// When a track is active, it fades out first. Otherwise playback starts at once, and
		// oldSourceId takes the new id so a later stop_bgm sees a non-negative id and stops it.
		if (sourceId >= 0)
		{
			state = BgmState.BGM_CHANGING_VOLUME;
			oldSourceId = sourceId;
		}
		else
		{
			state = BgmState.BGM_START;
			oldSourceId = id;
		}
		sourceId = id;
	}
	
	/// <summary>
	/// BGM フェードアウト
	/// 再生されているBGMのフェードアウトを行う
	/// </summary>
	public void FadeOutBGM()
	{
		FadeOutBGM(0.1f);
	}

	public void FadeOutBGM(float fadeout_spd)
	{
		state = BgmState.BGM_FADEOUT_VOLUME;
		fadeOutSpeed = fadeout_spd;
	}
	
	/// <summary>
	/// 停止
	/// </summary>
	public void StopBGM()
	{
		if (nowAudio == null)
		{
			return;
		}

		stop_bgm();
		
		oldSourceId = -1;
		sourceId = -1;
		state = BgmState.BGM_WAIT;
	}
	
	/// <summary>
	/// 再開
	/// </summary>
	public void ResumeBGM()
	{
		if (nowAudio == null)
		{
			return;
		}
		UpdateVolume();
		nowAudio.Play();
	}

	/// <summary>
	/// 一時停止
	/// </summary>
	public void PauseBGM()
	{
		if (nowAudio == null)
		{
			return;
		}
		nowAudio.Pause();
	}
	
	public void RestartBGM()
	{
		if (requestSourceId == -1) return;
		
		ChangeBGM(requestSourceId);
	}
	
	public void Reset()
	{
	}
	
	IEnumerator play_start()
	{
		UpdateVolume();
		// Recorded before loading so RestartBGM can replay this track.
		requestSourceId = sourceId;
		yield return StartCoroutine( PreloadAudioFileInside( sourceId ) );

		AudioSourceInfo audio = null;
		if (audios.TryGetValue(sourceId, out audio) == true)
		{
			nowAudio = audio.Source;
			nowAudio.Play();
			state = BgmState.BGM_PLAYING;
		}
		else
		{
			oldSourceId = -1;
			sourceId = -1;
			state = BgmState.BGM_WAIT;
		}
	}
	
	void stop_bgm()
	{
		if (oldSourceId >= 0)
		{
			if (nowAudio != null)
			{
				nowAudio.Stop();
				nowAudio.volume = orgVolume;
				RemoveAudio(nowAudio);
			}
			nowAudio = null;
		}
	}
	
	void playing()
	{
		if (nowAudio == null)
		{
			return;
		}
		if (nowAudio.loop == false)
		{
			
		}
	}
	
	void playing_volume_down()
	{
		if (nowAudio == null)
		{
			return;
		}
		nowAudio.volume -= orgVolume * Time.deltaTime * 1.2f;
		
		if (!nowAudio.isPlaying || nowAudio.volume <= 0)
		{
			nowAudio.volume = orgVolume;
			nowAudio.Play();
			state = BgmState.BGM_PLAYING;
		}
	}
	
	void changing()
	{
		if (nowAudio == null)
		{
			return;
		}
		// Volume drops by orgVolume × 1.2 per second, so a full-volume track goes silent in about
		// 0.83 seconds.
		nowAudio.volume -= orgVolume * Time.deltaTime * 1.2f;
		
		if (!nowAudio.isPlaying || nowAudio.volume <= 0)
		{
			if (sourceId >= 0)
			{
				state = BgmState.BGM_CHANGE;
			}
			else
			{
				state = BgmState.BGM_STOP;
			}
		}
	}

	void fadeout()
	{
		if (nowAudio != null)
		{
			// At the default speed of 0.1, this fade takes about 10 seconds from full volume.
			// StopBGM then resets the ids and returns to BGM_WAIT.
			nowAudio.volume -= orgVolume * Time.deltaTime * fadeOutSpeed;
			
			if (!nowAudio.isPlaying || nowAudio.volume <= 0)
			{
				StopBGM();
			}
		}
	}

	void change_bgm()
	{
		stop_bgm();
		if (sourceId >= 0)
		{
			state = BgmState.BGM_START;
		}
		else
		{
			state = BgmState.BGM_WAIT;
		}
	}



	bool RemoveAudio(AudioSource audio)
	{
		foreach (var i in audios)
		{
		    // Matches by object name. Returning right after Remove stops the loop from running
		    // over a changed dictionary, which would throw.
		    if (i.Value.Source.name.Equals(audio.name))
		    {
                GameObject.Destroy(i.Value.Source.gameObject);
		        audios.Remove(i.Key);
		        return true;
		    }
		}		
		return false;
	}
}
