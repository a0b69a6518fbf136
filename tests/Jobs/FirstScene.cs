using System;
using UnityEngine;
using Xunit;

/// <summary>What the job tests share: the game's first scene as the Launcher builds it, pointed at the server stand-in.</summary>
static class FirstScene
{
	/// <summary>Boots the Launcher's first scene (a restart keeps the PlayerPrefs saved), loads the master tables, and
	/// runs until the title's resident scenes (ResidentModule, Tips, ModalDialog) are in.</summary>
	public static void Boot(GameServer server)
	{
		Launcher.Player.Boot(new Uri("http://127.0.0.1:" + server.Port), UnityPlayer.DataFolder, UnityPlayer.ResourcesFolder);
		MenuPlayer.LoadTables();
		Assert.True(UnityPlayer.RunUntil(() => GameObject.Find("ModalDialog") != null && !SceneLoader.Instance.IsBusy));
	}

	/// <summary>Runs until the small dialog is open and still, then taps its button (0: OK, 1: Yes, 2: No).</summary>
	public static void Answer(int button)
	{
		var dialog = GameObject.Find("ModalDialog/ModalDialogS").GetComponent<ModalDialogS>();
		Assert.True(UnityPlayer.RunUntil(() => dialog.IsOpen && !dialog.panel.IsTransitioning));
		HomeTests.Tap(dialog.buttons[button]);
	}
}
