/*
 * Sends all queued protocol messages as one batched POST and returns each reply to the callback of
 * its request. AddRequest adds to whichever of two lists PendingMessagePriority selects.
 * PostRequest takes that list and flips the priority, so requests queued in the meantime go to the
 * other list; it then encodes, signs, scrambles and sends the batch. A failure opens a dialog that
 * can resend or fail the whole batch. A success updates the session values from response headers,
 * and the reply lines are then matched to the queued requests by position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

using Dorbetor.PELRILIO.DragonFever.Protocol;
using Dorbetor.PELRILIO.Util;

public static class ServerConnection
{
	/// <summary>
	/// The two queues are used in turns, so requests added while one batch is being sent do not
	/// join that batch.
	/// </summary>
	private static List<RequestParameters> PendingMessagesPrimary = new List<RequestParameters>();
	private static List<RequestParameters> PendingMessagesSecondary = new List<RequestParameters>();
	/// <summary>
	/// 0 selects PendingMessagesPrimary and 1 selects PendingMessagesSecondary. PostRequest toggles
	/// it and CallbackBeforeReboot resets it to 0. With any other value, AddRequest queues nothing.
	/// </summary>
	private static int PendingMessagePriority;

	/// <summary>
	/// Set while a request is in flight. It is cleared when an error dialog opens, so during the
	/// dialog only isRetrying is set.
	/// </summary>
	private static bool isBusy = false;
	private static bool isHalt = false;
	private static bool isReboot = false;
	/// <summary>
	/// Set while an error dialog waits for the user. A new PostRequest waits on both this and
	/// isBusy before it starts.
	/// </summary>
	private static bool isRetrying = false;
	private static bool isNestingReport = false;

	private static SHA512Managed SHA512 = new SHA512Managed();
	/// <summary>
	/// Signing state. userId stays 0, and requests stay unsigned, until a response carries
	/// X-DF-User-Id. The first 32 bytes of sessionKey and serverNonce key the inner and outer
	/// hashes.
	/// </summary>
	private static byte[] serverNonce = new byte[32];
	private static byte[] sessionKey = new byte[32];
	private static int userId = 0;

	public static string UserAgent = "dorbetor-dc/3.0";
	public static string XProtocol = "1";

	// For HTTP Request Timeout Setting
	public static double RequestTimeout = 30f;
	/// <summary>
	/// Error results that send the player back to the Title scene once their dialog closes.
	/// </summary>
	private static List<int> rebootError = new List<int>() { -1003, -1004, -1005, -1007, -1012 };

	public static bool IsBusy
	{
		get
		{
			return isBusy;
		}
	}

	public static bool IsRetrying
	{
		get
		{
			return isRetrying;
		}
	}

	public delegate void ResponseCallback(BaseMessage response);

	/// <summary>
	/// One queued request: the message, the callback that receives its reply, and an optional
	/// callback that runs before an error dialog is shown.
	/// </summary>
	public class RequestParameters
	{
		public RequestParameters( BaseMessage body, ResponseCallback callback )
		{
			Body = body;
			Callback = callback;
            CallbackBeforeDialog = null;
		}

		public RequestParameters(BaseMessage body, ResponseCallback callback, ResponseCallback callbackBeforeDialog )
		{
			Body = body;
			Callback = callback;
			CallbackBeforeDialog = callbackBeforeDialog;
		}


		public BaseMessage Body
		{
			get;
			private set;
		}

		public ResponseCallback Callback
		{
			get;
			private set;
		}

		public ResponseCallback CallbackBeforeDialog
		{
			get;
			private set;
		}
}

	/// <summary>
	/// Only queues the request, in the list that the next PostRequest will send; nothing is sent
	/// here.
	/// </summary>
	public static void AddRequest( BaseMessage body, ResponseCallback callback )
	{
		if( 0 == PendingMessagePriority )
		{
			PendingMessagesPrimary.Add( new RequestParameters( body, callback ) );
		}
		else if( 1 == PendingMessagePriority )
		{
			PendingMessagesSecondary.Add( new RequestParameters( body, callback ) );
		}
	}

    public static void AddRequest(BaseMessage body, ResponseCallback callback, ResponseCallback callbackBeforeDialog)
    {
        if (0 == PendingMessagePriority)
        {
            PendingMessagesPrimary.Add(new RequestParameters(body, callback, callbackBeforeDialog));
        }
        else if (1 == PendingMessagePriority)
        {
            PendingMessagesSecondary.Add(new RequestParameters(body, callback, callbackBeforeDialog));
        }
    }

    /// <summary>
    /// Empties the queue for the given priority; values other than 0 and 1 do nothing.
    /// </summary>
    public static void ResetRequest(int priority)
	{
		if ( 0 == priority )
		{

			PendingMessagesPrimary.Clear();
		}
		else if ( 1 == priority )
		{
			PendingMessagesSecondary.Clear();
		}
	}

	/// <summary>
	/// First yields frame by frame until no other send or retry dialog is active, so overlapping
	/// calls run one after another.
	/// </summary>
	public static IEnumerator PostRequest()
	{
		do
		{
			yield return null;
		}
		while( isBusy || isRetrying );
		isNestingReport = true;
		
		isBusy		= true;
		isRetrying	= false;

		// PriorityOld keeps which queue this batch came from. Error handling and the final cleanup
		// then target that queue, not the one now taking new requests.
		List<RequestParameters> PendingMessages = ( 0 == PendingMessagePriority ) ? PendingMessagesPrimary : PendingMessagesSecondary;
		int PriorityOld = PendingMessagePriority;

		PendingMessagePriority = ( 0 == PendingMessagePriority ) ? 1 : 0;

		StringBuilder message = new StringBuilder();
		bool useHttps = false;
		foreach ( var parameter in PendingMessages )
		{
			// Each request becomes one line of the form "Name json", for example "A {...}\nB
			// {...}\n". The reply is matched to requests by this line order.
			message.AppendFormat( "{0} {1}\n", parameter.Body.MessageName, NewJSON.JsonEncode( parameter.Body.ToObject() ) );
			// If any one message needs HTTPS, the whole batch is sent over HTTPS.
			useHttps = parameter.Body.UseHttps ? true : useHttps;
		}

		byte[] bytes = Encoding.UTF8.GetBytes( message.ToString() );
		string RequestURI = NetworkManager.Instance.RequestURI;
		if ( RequestURI.Contains( "https://" ) && !useHttps )
		{
			RequestURI = RequestURI.Replace( "https", "http" );
		}
		else if ( RequestURI.Contains( "http://" ) && useHttps )
		{
			RequestURI = RequestURI.Replace( "http", "https" );
		}

		HTTP.Request request = new HTTP.Request("POST", RequestURI );
		request.SetHeader("Accept", "*/*" );
		request.SetHeader("User-Agent", UserAgent);
		request.SetHeader("X-Protocol", XProtocol);
		request.bytes = bytes;

		//cc Proxy
		if ( GameContext.Instance.UseProxy )
		{
			request.SetProxy( GameContext.Instance.ProxyHost, GameContext.Instance.proxyPort );
		}

		// Signing starts once a user id is known. The inner hash is SHA-512 over sessionKey XOR
		// 0x36, padded to 64 bytes with 0x36, followed by the body. The outer hash is SHA-512 over
		// serverNonce XOR 0x5C, padded to 64 bytes with 0x5C, followed by the 64-byte inner hash.
		// The outer hash goes out base64-encoded.
		if( userId != 0 )
		{
			byte[] oKeyPad = new byte[128];
			byte[] iKeyPad = new byte[64 + bytes.Length];
			Buffer.BlockCopy(serverNonce, 0, oKeyPad, 0, 32);
			Buffer.BlockCopy(sessionKey, 0, iKeyPad, 0, 32);

			for(int i=0; i<32; i++)
			{
				oKeyPad[i] ^= 0x5C;
				iKeyPad[i] ^= 0x36;
			}

			for(int i=32; i<64; i++)
			{
				oKeyPad[i] = 0x5C;
				iKeyPad[i] = 0x36;
			}

			Buffer.BlockCopy(bytes, 0, iKeyPad, 64, bytes.Length);

			byte[] hash = SHA512.ComputeHash(iKeyPad);
			Buffer.BlockCopy(hash, 0, oKeyPad, 64, 64);

			hash = SHA512.ComputeHash(oKeyPad);
			request.SetHeader("X-DF-User-Id", userId.ToString() );
			request.SetHeader("X-DF-Hash", Convert.ToBase64String(hash));
		}

		// Scrambling runs after signing, so the hash is computed over the unscrambled body.
		xorcode(request.bytes);
		// Each pass sends the request once. A pass ends by breaking out on status 200, by leaving
		// the coroutine when the user gives up in a dialog, or by looping back to resend.
		while (true) 
		{
			isBusy = true;
			// The deadline is RequestTimeout seconds after this attempt starts and is checked once
			// per frame.
			DateTime timeout = DateTime.Now.AddSeconds(RequestTimeout);
			request.Send();
			bool wait = false;
			bool retry = false;
			bool yieldBreak = false;
			
			while( !request.IsDone ) 
			{
				// unable to use try & catch on this part due to C# yield
				
				// timeout
				if( DateTime.Now > timeout ) {
					isBusy = false;
					isRetrying = true;

					request.Abort();
					wait = true;

					// Before the dialog opens, each queued CallbackBeforeDialog gets a reply built
					// from empty data with Result -1000. The retry button resends; the other
					// button fails the batch and ends the coroutine.
					ResponseErrorBeforeDialogToAllRequest(request, PriorityOld);
					ModalDialog.Error.Open( -1002, 
						() => 
						{ 
							retry = true;
							wait = false;
						}, 
						() => 
						{
							ResponseErrorToAllRequest( request, PriorityOld );
							yieldBreak = true;
							wait = false;
						} );
					break;
				}
				yield return new WaitForEndOfFrame();
			}
			
			while (wait) 
			{
				yield return new WaitForEndOfFrame();
			}
			
			if (retry) 
			{
				continue;
			}

			if (yieldBreak)
			{
				isRetrying = false;
				yield break;
			}

			// A transport exception opens the same retry-or-give-up dialog as a timeout, with
			// error -1011.
			if (request.Exception != null) 
			{
				isBusy = false;
				isRetrying = true;

				wait = true;
				ResponseErrorBeforeDialogToAllRequest(request, PriorityOld);
				ModalDialog.Error.Open(-1011, 
					() => 
					{ 
						retry = true;
						wait = false;
					}, 
					() => 
					{
						ResponseErrorToAllRequest(request, PriorityOld);
						yieldBreak = true;
						wait = false;
					} );
			}
			
			while (wait) 
			{
				yield return new WaitForEndOfFrame();
			}

			if (retry) 
			{
				continue;
			}
			
			if (yieldBreak) 
			{
				isRetrying = false;
				yield break;
			}

			if( request.ResponseStatus != 200 ) 
			{
				isBusy = false;
				isRetrying = true;

				wait = true;
				ResponseErrorBeforeDialogToAllRequest(request, PriorityOld);
				Debug.Log("Response Status: " + request.ResponseStatus);
				// Here the first button only closes the dialog. Nothing breaks the loop, so
				// control returns to the top of while(true) and the batch is sent again.
				ModalDialog.Error.Open(-1000, 
					() => 
					{
						wait = false;
					}, 
					() => 
					{
						ResponseErrorToAllRequest(request, PriorityOld);
						yieldBreak = true;
						wait = false;
					} );
			}
			else 
			{
				break;
			}

			while (wait) 
			{
				yield return new WaitForEndOfFrame();
			}

			if (yieldBreak) 
			{
				isRetrying = false;
				yield break;
			}
		}

		HTTP.Response response = request.response;

		// Each session header is applied only when present and non-empty. Once userId is non-zero,
		// later batches are signed.
		if (response.GetHeader("X-DF-Session-Key").Length > 0)
		{
			sessionKey = Convert.FromBase64String(response.GetHeader("X-DF-Session-Key"));
		}
		
		if (response.GetHeader("X-DF-Session-Nonce").Length > 0)
		{
			serverNonce = Convert.FromBase64String(response.GetHeader("X-DF-Session-Nonce"));
		}

		if (response.GetHeader("X-DF-User-Id").Length > 0)
		{
			userId = int.Parse(response.GetHeader("X-DF-User-Id"));
		}

		// The flags are cleared before any callback runs, so a PostRequest started from a callback
		// does not wait on this one.
		isBusy	 = false;
		isHalt	 = false;
		isReboot = false;
		isRetrying = false;

		// The reply is zlib-inflated first, then unscrambled with the same XOR as the request.
		byte[] resultBytes = Inflate(response.bytes);
		xorcode(resultBytes);
		string result = Encoding.UTF8.GetString(resultBytes);

		string[] responseLines = result.Split("\n".ToCharArray());
		int elemIndex = 0;
		// Lines are matched to requests by position. elemIndex advances on every line, skipped
		// ones included, so the nth line answers the nth request. The empty text after a final
		// newline has no space and is skipped.
		foreach (string line in responseLines) 
		{
			string[] elems = line.Split(" ".ToCharArray(), 2);
			if (elems.Length == 2 && elemIndex < PendingMessages.Count) 
			{
				var responseData = NewJSON.JsonDecode(elems[1]) as Hashtable;
				if (null != responseData)
				{
					var responseMessage =
						BaseMessage.ResponseFromObject(elems[0], responseData);
					// A non-zero Result halts dispatch. CallbackBeforeDialog runs and an error
					// dialog opens. Closing it opens the error page for -1003 or -1004 and decides
					// whether to reboot. Without a reboot, Callback still receives the error
					// reply.
					if (0 != responseMessage.Result) 
					{
						isHalt = true;

						if (PendingMessages[elemIndex].CallbackBeforeDialog != null)
						{
							PendingMessages[elemIndex].CallbackBeforeDialog(responseMessage);
						}

						ModalDialog.Error.Open(responseMessage.Result, delegate {
							string url = ErrorPageUrl(responseMessage.Result);
							if (url != null)
							{
								Application.OpenURL(url);
							}

							isReboot = IsRebootError(responseMessage.Result);
							isHalt = false;
						});
					}

					while (isHalt)
					{
						yield return null;
					}

					// A reboot abandons the rest of the batch: no further callbacks run, both
					// queues are emptied and the Title scene is loaded.
					if (isReboot)
					{
						CallbackBeforeReboot();
						Reboot();
						yield break;
					}
					else
					{
						PendingMessages[elemIndex].Callback( responseMessage );
					}
				}
			}
			++elemIndex;
		}

		// Clears only the queue that was sent; requests added during the send wait in the other
		// queue.
		ResetRequest(PriorityOld);
		isNestingReport = false;
	}

	private static bool IsRebootError(int error)
	{
		return rebootError.Contains(error);
	}

	private static string ErrorPageUrl(int error)
	{
		switch (error)
		{
			case -1003:
				return GameContext.Instance.VersionUpUrl;
			case -1004:
				return GameContext.Instance.MaintenanceUrl;
			default:
				return null;
		}
	}

	/// <summary>
	/// Empties both queues and resets the priority and flags, so the next session starts with
	/// nothing pending.
	/// </summary>
	private static void CallbackBeforeReboot()
	{
		PendingMessagePriority = 0;
		PendingMessagesPrimary.Clear();
		PendingMessagesSecondary.Clear();
		isBusy = false;
		isHalt = false;
		isReboot = false;
		isNestingReport = false;
	}

	public static void Reboot()
	{
		SoundUtility.StopBgmImmediately();
		SceneLoader.Instance.RequestLoadLevel("Title", false, 2);
	}

	/// <summary>
	/// Fails the whole batch: each Callback gets a reply built from empty data with Result -1000,
	/// and the queue is then cleared. A message for which ResponseFromObject returns null gets no
	/// callback.
	/// </summary>
	private static void ResponseErrorToAllRequest( HTTP.Request request, int priority )
	{
		List<RequestParameters> PendingMessages = ( 0 == priority ) ? PendingMessagesPrimary : PendingMessagesSecondary;

		Hashtable responseData = new Hashtable();
		foreach( RequestParameters parameters in PendingMessages )
		{
			var responseMessage = BaseMessage.ResponseFromObject(parameters.Body.MessageName, responseData);

			if (null != responseMessage)
			{
				responseMessage.Result = -1000;
				parameters.Callback( responseMessage );
			}
		}

		ResetRequest(priority);
	}

	/// <summary>
	/// Builds the same replies but hands them only to CallbackBeforeDialog and keeps the queue,
	/// because the user may still choose to resend.
	/// </summary>
	private static void ResponseErrorBeforeDialogToAllRequest(HTTP.Request request, int priority)
	{
		List<RequestParameters> PendingMessages = (0 == priority) ? PendingMessagesPrimary : PendingMessagesSecondary;

		Hashtable responseData = new Hashtable();
		foreach (RequestParameters parameters in PendingMessages)
		{
			var responseMessage =
				BaseMessage.ResponseFromObject(parameters.Body.MessageName, responseData);
			if (null != responseMessage)
			{
				responseMessage.Result = -1000;
				if (parameters.CallbackBeforeDialog != null)
					parameters.CallbackBeforeDialog(responseMessage);
			}
		}
	}

	/// <summary>
	/// XORs with ProtocolCipher.KEY repeating every 256 bytes, so byte 300 uses key byte 44.
	/// Applying it twice restores the input.
	/// </summary>
	private static void xorcode(byte[] data)
	{
		for(int i=0; i<data.Length; i++)
		{
			data[i] = (byte)(data[i] ^ ProtocolCipher.KEY[i%256]);
		}
	}

	/// <summary>
	/// Decompresses a whole zlib stream in one call.
	/// </summary>
	public static byte[] Inflate(byte[] input)
	{
		return Ionic.Zlib.ZlibStream.UncompressBuffer(input);
	}
}
