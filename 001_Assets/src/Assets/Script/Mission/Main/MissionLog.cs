/*
 * Collects a text log of the mission in a string buffer. Log only appends a line. Error and
 * Exception also set NeedSend, and MissionMain polls that flag to decide whether the buffer is
 * posted. SendToServer posts the URL-escaped buffer and sets EndSend and NowSend; the response
 * callback of the second request clears NowSend.
 */
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using System;

public class MissionLog
{
	public bool NeedSend;		// ログ送信要求
	public bool NowSend;		// まさにログ送信中！
	public bool EndSend;		// 送り終えた！

	private string Buf = string.Empty;

	public void Reset()
	{
		EndSend = false;
		NeedSend = false;
		NowSend = false;

		lock (Buf)
		{
			Buf = string.Empty;
		}
	}

	public void Log(string msg)
	{
		lock (Buf)
		{
			Buf += msg + "\n";
		}
	}

	public void Error(string msg)
	{
		NeedSend = true;

		lock (Buf)
		{
			Buf += msg + "\n";
		}
	}

	public void Exception(Exception e)
	{
		NeedSend = true;

		lock (Buf)
		{
			Buf += e.ToString() + "\n" + e.StackTrace + "\n";
		}
	}

	public void SendToServer()
	{
		// With an empty buffer nothing is sent and none of the flags change, so EndSend and
		// NowSend stay false.
		if (Buf.Length == 0) return;

		EndSend = true;
		NowSend = true;

		NetworkManager.Controller.AddRequest(new MessageErrorDumpRequest(WWW.EscapeURL(Buf)),
			(BaseMessage _response) => { });

		NetworkManager.Controller.AddRequest(new MessageErrorDumpRequest(WWW.EscapeURL(Buf)),
			(BaseMessage _response) => { NowSend = false; });
		NetworkManager.Controller.PostRequest();
	}
}
