// Stands in for the Unity player and the game's first scene: it sets where PlayerPrefs and the shipped text assets
// live, points the game's settings at the server stand-in, creates the first scene's objects with the game's own
// components (Scenes.cs builds them and registers the other scenes), and runs frames. The player's input comes as
// lines on standard input: tap PATH, type PATH TEXT, frames N, scene, quit. It prints each scene load and each
// request and response name (as ServerConnection queues and answers them).
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Dorbetor.PELRILIO.DragonFever.Client;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Launcher
{
	public static class Player
	{
		static readonly HashSet<object> seen = new HashSet<object>();
		static readonly FieldInfo[] pending = { Field(typeof(ServerConnection), "PendingMessagesPrimary"), Field(typeof(ServerConnection), "PendingMessagesSecondary") };
		static readonly FieldInfo callbackField = Field(typeof(ServerConnection.RequestParameters), "<Callback>k__BackingField");
		static int waitFrames;

		public static void Main(string[] args)
		{
			int i = Array.IndexOf(args, "--server"), d = Array.IndexOf(args, "--data");
			if (i < 0 || i + 1 >= args.Length)
			{
				Console.Error.WriteLine("usage: Launcher --server http://127.0.0.1:PORT [--data FOLDER]");
				Environment.Exit(2);
			}
			string data = d >= 0 && d + 1 < args.Length ? args[d + 1]
				: Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DragonFever", "Launcher");
			Boot(new Uri(args[i + 1]), data, Path.Combine(AppContext.BaseDirectory, "Resources"));
			Console.WriteLine("data (PlayerPrefs): " + UnityPlayer.DataFolder);

			var input = new BlockingCollection<string>();
			new Thread(() => { string line; while ((line = Console.ReadLine()) != null) input.Add(line); input.Add("quit"); }) { IsBackground = true }.Start();
			while (true)
			{
				if (waitFrames > 0) waitFrames--;
				else if (input.TryTake(out string line) && !Execute(line)) break;
				Frame();
				Thread.Sleep(15);
			}
			Application.Quit();
		}

		/// <summary>The player's start: folders, the server stand-in's address in the game's proxy settings, the
		/// scene builders and the first scene.</summary>
		public static void Boot(Uri server, string dataFolder, string resourcesFolder)
		{
			UnityPlayer.DataFolder = dataFolder;
			UnityPlayer.ResourcesFolder = resourcesFolder;
			UnityPlayer.Restart();
			seen.Clear();
			GameContext.Instance.UseProxy = true;
			GameContext.Instance.ProxyHost = server.Host;
			GameContext.Instance.proxyPort = server.Port;
			Scenes.Register();
			Scenes.First();
		}

		/// <summary>One frame, then what ServerConnection has newly queued is printed, and each answer as it comes.</summary>
		public static void Frame()
		{
			UnityPlayer.RunFrames(1);
			foreach (FieldInfo list in pending)
				foreach (ServerConnection.RequestParameters p in (IList)list.GetValue(null))
				{
					if (!seen.Add(p)) continue;
					Console.WriteLine("request  " + p.Body.MessageName);
					var callback = (ServerConnection.ResponseCallback)callbackField.GetValue(p);
					callbackField.SetValue(p, (ServerConnection.ResponseCallback)(r => {
						Console.WriteLine("response " + p.Body.MessageName + " (result " + r.Result + ")");
						callback(r);
					}));
				}
		}

		static FieldInfo Field(Type type, string name) { return type.GetField(name, BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance); }

		/// <summary>Carries out one input line; false on quit.</summary>
		public static bool Execute(string line)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) return true;
			GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
			switch (words[0])
			{
				case "quit":
					return false;
				case "frames":
					waitFrames = words.Length > 1 && int.TryParse(words[1], out int n) ? n : 1;
					break;
				case "scene":
					Console.WriteLine("scene " + Application.loadedLevelName + ": " + string.Join(", ",
						Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).Select(t => t.name)));
					break;
				case "tap" when target != null && target.GetComponent<AutoSpriteControlBase>() is AutoSpriteControlBase control:
					// As EZGUI's UIManager delivers a tap: the control's own input entry hears PRESS, then TAP.
					var ptr = new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.PRESS };
					control.OnInput(ref ptr);
					ptr = new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.TAP };
					control.OnInput(ref ptr);
					break;
				case "type" when target != null && target.GetComponent<UITextField>() is UITextField field:
					field.SetInputText(words.Length > 2 ? words[2] : "");
					break;
				case "text" when target != null:
					// What the player reads there: each shown text at or under PATH.
					foreach (SpriteText text in target.GetComponentsInChildren<SpriteText>())
						Console.WriteLine("text " + text.name + ": " + text.Text);
					break;
				default:
					Console.WriteLine(words[0] == "tap" || words[0] == "type" || words[0] == "text" ? "no control at " + (words.Length > 1 ? words[1] : "")
						: "commands: tap PATH, type PATH TEXT, text PATH, frames N, scene, quit");
					break;
			}
			return true;
		}
	}
}
