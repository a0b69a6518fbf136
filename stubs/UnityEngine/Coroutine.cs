// Stand-in for the Unity engine (UnityEngine.dll): coroutines and what they can wait for.
using System;
using System.Collections;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal readonly string methodName;
		internal bool done;
		object waitingFor;
		Coroutine waiter;
		float resumeAt;
		int startFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner; this.routine = routine; this.methodName = methodName;
		}

		internal void Stop() { done = true; owner.coroutines.Remove(this); }

		internal bool Ready(bool endOfFrame)
		{
			switch (waitingFor)
			{
				case WaitForEndOfFrame _: return endOfFrame;
				case WaitForSeconds _: return !endOfFrame && Time.time >= resumeAt;
				case Coroutine c: return !endOfFrame && c.done;
				case AsyncOperation op: return !endOfFrame && op.isDone;
				case WWW w: return !endOfFrame && w.isDone;
				default: return !endOfFrame && Time.frameCount > startFrame;
			}
		}

		internal void Step()
		{
			bool more;
			try { more = routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more || !owner)
			{
				if (!done) Stop();
				Coroutine w = waiter;
				waiter = null;
				if (w != null && !w.done && w.waitingFor == this) w.Step();
				return;
			}
			waitingFor = routine.Current;
			startFrame = Time.frameCount;
			if (waitingFor is WaitForSeconds ws) resumeAt = Time.time + ws.seconds;
			else if (waitingFor is IEnumerator nested) waitingFor = UnityPlayer.StartCoroutine(owner, nested, null);
			if (waitingFor is Coroutine c && !c.done) c.waiter = this;
		}
	}

	/// <summary>A download in the background over HttpClient (file:// reads the file).</summary>
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();
		Task<byte[]> task;
		public string url { get; private set; }

		public WWW(string url)
		{
			this.url = url;
			task = url.StartsWith("file://") ? Task.Run(() => System.IO.File.ReadAllBytes(url.Substring(7))) : client.GetByteArrayAsync(url);
		}
		/// <summary>A bundle fetched is kept in Caching under its version.</summary>
		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			var www = new WWW(url);
			www.task = www.task.ContinueWith(t => { if (t.IsCompletedSuccessfully) Caching.versions[url] = version; return t; }).Unwrap();
			return www;
		}
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
		public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s.Replace('+', ' ')); }

		public bool isDone { get { return task.IsCompleted; } }
		public float progress { get { return isDone ? 1f : 0f; } }
		public string error { get { return task.IsFaulted ? task.Exception.GetBaseException().Message : task.IsCanceled ? "canceled" : null; } }
		public byte[] bytes { get { return task.IsCompletedSuccessfully ? task.Result : new byte[0]; } }
		public AssetBundle assetBundle { get { return task.IsCompletedSuccessfully ? new AssetBundle { name = url } : null; } }
		public void Dispose() { }
	}
}
