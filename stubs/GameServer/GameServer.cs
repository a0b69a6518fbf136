// Stand-in for the game's server (no game rules): listens on 127.0.0.1 only and takes the game's POSTs directly
// and as an HTTP proxy (absolute URIs; CONNECT, and TLS on a self-signed certificate made at start). It undoes the
// game's framing with the game's own ProtocolCipher and answers every line "name json", in order, with result 0 and
// that message's fields from GameServerData.json (a name without an entry is answered with the fields it was sent
// with, so a set_* message's answer carries the values set), xor'd and deflated as ServerConnection expects, with
// the X-DF-Session-Key/Nonce/User-Id headers. The `service` answer's front points at the stand-in itself.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

public class GameServer
{
	TcpListener listener;
	X509Certificate2 certificate;
	JsonObject data;
	string sessionKey = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32));
	string sessionNonce = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32));

	/// <summary>The port listened on (the one chosen by the system when started with 0).</summary>
	public int Port { get; private set; }

	/// <summary>Called with each message name answered.</summary>
	public Action<string> Log;

	public void Start(int port)
	{
		data = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "GameServerData.json"))).AsObject();
		using (var key = ECDsa.Create(ECCurve.NamedCurves.nistP256))
		{
			var request = new CertificateRequest("CN=127.0.0.1", key, HashAlgorithmName.SHA256);
			var names = new SubjectAlternativeNameBuilder();
			names.AddIpAddress(IPAddress.Loopback);
			request.CertificateExtensions.Add(names.Build());
			using (var made = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1)))
			{
				certificate = X509CertificateLoader.LoadPkcs12(made.Export(X509ContentType.Pfx), null);
			}
		}
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Port = ((IPEndPoint)listener.LocalEndpoint).Port;
		Task.Run(Accept);
	}

	public void Stop()
	{
		listener.Stop();
	}

	async Task Accept()
	{
		while (true)
		{
			TcpClient client;
			try
			{
				client = await listener.AcceptTcpClientAsync();
			}
			catch (Exception)
			{
				return; // stopped
			}
			_ = Task.Run(() => Serve(client));
		}
	}

	async Task Serve(TcpClient client)
	{
		using (client)
		{
			try
			{
				Stream stream = client.GetStream();
				var first = new byte[1];
				if (client.Client.Receive(first, 0, 1, SocketFlags.Peek) == 1 && first[0] == 0x16)
				{
					stream = await Secure(stream); // TLS straight to this port (https front)
				}
				string[] head = ReadHead(stream);
				if (head == null)
				{
					return;
				}
				if (head[0].StartsWith("CONNECT ", StringComparison.Ordinal))
				{
					Write(stream, "HTTP/1.1 200 Connection established\r\n\r\n", null);
					stream = await Secure(stream);
					head = ReadHead(stream);
					if (head == null)
					{
						return;
					}
				}
				Answer(stream, head);
			}
			catch (Exception e) when (e is IOException || e is SocketException || e is System.Security.Authentication.AuthenticationException)
			{
			}
		}
	}

	async Task<Stream> Secure(Stream stream)
	{
		var ssl = new SslStream(stream);
		await ssl.AuthenticateAsServerAsync(certificate);
		return ssl;
	}

	static string[] ReadHead(Stream stream)
	{
		var bytes = new List<byte>();
		while (bytes.Count < 4 || bytes[bytes.Count - 4] != '\r' || bytes[bytes.Count - 3] != '\n' || bytes[bytes.Count - 2] != '\r' || bytes[bytes.Count - 1] != '\n')
		{
			int b = stream.ReadByte();
			if (b < 0)
			{
				return null;
			}
			bytes.Add((byte)b);
		}
		return Encoding.ASCII.GetString(bytes.ToArray()).Split("\r\n", StringSplitOptions.RemoveEmptyEntries);
	}

	void Answer(Stream stream, string[] head)
	{
		if (!head[0].StartsWith("POST ", StringComparison.Ordinal))
		{
			Write(stream, "HTTP/1.1 404 Not Found\r\nContent-Length: 0\r\nConnection: close\r\n\r\n", null);
			return;
		}
		int length = 0;
		foreach (string line in head)
		{
			if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
			{
				length = int.Parse(line.Substring(15).Trim());
			}
		}
		var body = new byte[length];
		stream.ReadExactly(body, 0, length);
		Xor(body);

		var answer = new StringBuilder();
		foreach (string line in Encoding.UTF8.GetString(body).Split('\n'))
		{
			string[] parts = line.Split(' ', 2);
			if (parts.Length == 2)
			{
				answer.Append(parts[0]).Append(' ').Append(Response(parts[0], parts[1]).ToJsonString()).Append('\n');
				if (Log != null)
				{
					Log(parts[0]);
				}
			}
		}
		byte[] bytes = Encoding.UTF8.GetBytes(answer.ToString());
		Xor(bytes);
		bytes = Ionic.Zlib.ZlibStream.CompressBuffer(bytes);
		Write(stream, "HTTP/1.1 200 OK\r\nContent-Type: application/octet-stream\r\nContent-Length: " + bytes.Length +
			"\r\nX-DF-Session-Key: " + sessionKey + "\r\nX-DF-Session-Nonce: " + sessionNonce + "\r\nX-DF-User-Id: 1\r\nConnection: close\r\n\r\n", bytes);
	}

	JsonObject Response(string name, string request)
	{
		JsonNode entry;
		JsonObject response = data.TryGetPropertyValue(name, out entry) ? entry.DeepClone().AsObject() : JsonNode.Parse(request) as JsonObject ?? new JsonObject();
		response["result"] = 0;
		if (name == "service")
		{
			response["front"] = "http://127.0.0.1:" + Port + "/";
		}
		return response;
	}

	static void Xor(byte[] bytes)
	{
		for (int i = 0; i < bytes.Length; i++)
		{
			bytes[i] ^= ProtocolCipher.KEY[i % 256];
		}
	}

	static void Write(Stream stream, string head, byte[] body)
	{
		byte[] bytes = Encoding.ASCII.GetBytes(head);
		stream.Write(bytes, 0, bytes.Length);
		if (body != null)
		{
			stream.Write(body, 0, body.Length);
		}
		stream.Flush();
	}

	public static void Main(string[] args)
	{
		int port = 8080;
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--port")
			{
				port = int.Parse(args[i + 1]);
			}
		}
		var server = new GameServer { Log = name => Console.WriteLine(name) };
		server.Start(port);
		Console.WriteLine("game server stand-in on http://127.0.0.1:" + server.Port + "/");
		System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
	}
}
