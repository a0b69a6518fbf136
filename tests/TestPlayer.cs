using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one player per process: tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestPlayer
{
	/// <summary>A fresh player start with empty PlayerPrefs and data folder of its own.</summary>
	public static void Start(string resourcesFolder = null)
	{
		UnityPlayer.DataFolder = Path.Combine(Path.GetTempPath(), "dragonfever-tests", Guid.NewGuid().ToString("N"));
		UnityPlayer.ResourcesFolder = resourcesFolder ?? Path.Combine(AppContext.BaseDirectory, "Data");
		UnityPlayer.Restart();
	}
}
