// Stand-in for the HTTP client the game bundled (HTTP.Request / HTTP.Response): a small replacement on
// System.Net.Http.HttpClient with the members ServerConnection calls. Send() runs in the background; IsDone,
// Exception, ResponseStatus, response headers and bytes are real. Server certificates are taken as they come
// (the game server stand-in answers TLS with a self-signed certificate).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace HTTP
{
	public class Request
	{
		string method;
		string uri;
		Dictionary<string, string> headers = new Dictionary<string, string>();
		IWebProxy proxy;
		CancellationTokenSource cancel;
		volatile bool isDone;

		public byte[] bytes;
		public Response response;
		public Exception Exception;

		public Request(string method, string uri)
		{
			this.method = method;
			this.uri = uri;
		}

		public bool IsDone { get { return isDone; } }

		public int ResponseStatus { get { return response == null ? 0 : response.status; } }

		public void SetHeader(string name, string value)
		{
			headers[name] = value;
		}

		public void SetProxy(string host, int port)
		{
			proxy = new WebProxy(host, port);
		}

		public void Send()
		{
			isDone = false;
			Exception = null;
			response = null;
			CancellationTokenSource mine = cancel = new CancellationTokenSource();
			CancellationToken token = mine.Token;
			Task.Run(async () =>
			{
				try
				{
					var handler = new HttpClientHandler
					{
						Proxy = proxy,
						UseProxy = proxy != null,
						ServerCertificateCustomValidationCallback = (message, certificate, chain, errors) => true,
					};
					using (var client = new HttpClient(handler))
					using (var message = new HttpRequestMessage(new HttpMethod(method), uri))
					{
						foreach (var header in headers)
						{
							message.Headers.TryAddWithoutValidation(header.Key, header.Value);
						}
						if (bytes != null)
						{
							message.Content = new ByteArrayContent(bytes);
						}
						using (var answer = await client.SendAsync(message, token))
						{
							var received = new Response((int)answer.StatusCode, answer, await answer.Content.ReadAsByteArrayAsync(token));
							if (cancel == mine)
							{
								response = received;
							}
						}
					}
				}
				catch (Exception e)
				{
					if (cancel == mine && !token.IsCancellationRequested)
					{
						Exception = e;
					}
				}
				finally
				{
					if (cancel == mine)
					{
						isDone = true;
					}
				}
			});
		}

		public void Abort()
		{
			if (cancel != null)
			{
				cancel.Cancel();
			}
		}
	}

	public class Response
	{
		internal int status;
		Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		public byte[] bytes;

		internal Response(int status, HttpResponseMessage message, byte[] bytes)
		{
			this.status = status;
			this.bytes = bytes;
			foreach (var header in message.Headers)
			{
				headers[header.Key] = string.Join(",", header.Value);
			}
			foreach (var header in message.Content.Headers)
			{
				headers[header.Key] = string.Join(",", header.Value);
			}
		}

		public string GetHeader(string name)
		{
			string value;
			return headers.TryGetValue(name, out value) ? value : "";
		}
	}
}
