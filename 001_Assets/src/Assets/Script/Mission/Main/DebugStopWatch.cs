using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 処理時間の計測（名前ごとに開始し、停止でログに出す）
/// </summary>
public class DebugStopWatch
{
	public static readonly DebugStopWatch watch = new DebugStopWatch();

	private Dictionary<string, float> starts = new Dictionary<string, float>();

	public void StartWatch(string name)
	{
		this.starts[name] = Time.realtimeSinceStartup;
	}

	public void StopWatch(string name)
	{
		float start;
		if (this.starts.TryGetValue(name, out start))
		{
			this.starts.Remove(name);
			Debug.Log(name + " : " + (Time.realtimeSinceStartup - start) + " sec");
		}
	}
}
