/*
 * Holds the PlayerPrefs keys and default levels that the BGM and SE handlers read. When
 * overrideOption is ticked, Start writes the inspector's mute and volume values into those keys.
 */
using UnityEngine;

public class SoundOptions : MonoBehaviour
{
	public static readonly string KeyMuteMaster = "SoundMute_Master";
	public static readonly string KeyMuteBgm = "SoundMute_BGM";
	public static readonly string KeyMuteSe = "SoundMute_SE";
	public static readonly string KeyVolumeMaster = "SoundVolume_Master";
	public static readonly string KeyVolumeBgm = "SoundVolume_BGM";
	public static readonly string KeyVolumeSe = "SoundVolume_SE";
	/// <summary>
	/// Mute flags are stored as ints: 1 for muted, 0 for not.
	/// </summary>
	public static readonly int MuteOn = 1;
	public static readonly int MuteOff = 0;
	public static readonly float MasterVolume = 0.6f;
	public static readonly float DefaultBgmVolume = 0.35f;
	public static readonly float DefaultSeVolume = 0.30f;

	public bool overrideOption = false;
	public float SoundVolume_Master = 1.0f;
	public float SoundVolume_BGM = 1.0f;
	public float SoundVolume_SE = 1.0f;
	public bool SoundMute_Master = false;
	public bool SoundMute_BGM = false;
	public bool SoundMute_SE = false;
	
	void Start()
	{
		if (overrideOption)
		{
			PlayerPrefs.SetInt(KeyMuteMaster, SoundMute_Master ? MuteOn : MuteOff);
			PlayerPrefs.SetInt(KeyMuteBgm, SoundMute_BGM ? MuteOn : MuteOff);
			PlayerPrefs.SetInt(KeyMuteSe, SoundMute_SE ? MuteOn : MuteOff);
			PlayerPrefs.SetFloat(KeyVolumeMaster, SoundVolume_Master);
			PlayerPrefs.SetFloat(KeyVolumeBgm, SoundVolume_BGM);
			PlayerPrefs.SetFloat(KeyVolumeSe, SoundVolume_SE);
		}
	}

	void Update()
	{
	}

	/// <summary>
	/// Once the keys are removed, readers fall back to their defaults, such as 0.35 for BGM and 0.6
	/// for master. Save writes the removal to disk.
	/// </summary>
	public static void DeleteAll()
	{
		PlayerPrefs.DeleteKey(KeyMuteMaster);
		PlayerPrefs.DeleteKey(KeyMuteBgm);
		PlayerPrefs.DeleteKey(KeyMuteSe);
		PlayerPrefs.DeleteKey(KeyVolumeMaster);
		PlayerPrefs.DeleteKey(KeyVolumeBgm);
		PlayerPrefs.DeleteKey(KeyVolumeSe);
		PlayerPrefs.Save();
	}
}
