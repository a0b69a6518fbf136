using UnityEngine;

/// <summary>
/// エージング（連続稼働）テストの開始・停止・保存。デバッグメニューのボタンから操作する。
/// </summary>
public static class AgingManeger
{
	public static bool IsPlaying { get; private set; }

	public static void Play()
	{
		IsPlaying = true;
	}

	public static void Stop()
	{
		IsPlaying = false;
	}

	public static void Save()
	{
		PlayerPrefs.Save();
	}
}
