// Stand-in for the Rehearsals and Returns game server (not the real service): answers the game's requests from its own data files and what it has stored.
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace RehearsalsServer;

/// <summary>A tiny HTTP/1.1 server on 127.0.0.1: one request per connection, then close.</summary>
public class Server
{
	const int MaxHead = 16 * 1024;
	const int MaxBody = 1024 * 1024;

	readonly TcpListener listener;
	readonly Store store;
	Thread acceptThread;

	public int Port { get; }

	Server(TcpListener listener, Store store)
	{
		this.listener = listener;
		this.store = store;
		Port = ((IPEndPoint)listener.LocalEndpoint).Port;
	}

	public static Server Start(int port, string dataDir = null)
	{
		dataDir ??= Path.Combine(AppContext.BaseDirectory, "Resources", "offline");
		if (!Directory.Exists(dataDir))
			throw new DirectoryNotFoundException("RehearsalsServer: no data folder " + dataDir);
		var listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		var server = new Server(listener, new Store(dataDir));
		server.acceptThread = new Thread(server.AcceptLoop) { IsBackground = true, Name = "RehearsalsServer" };
		server.acceptThread.Start();
		return server;
	}

	public void Stop()
	{
		listener.Stop();
		acceptThread.Join();
	}

	void AcceptLoop()
	{
		while (true)
		{
			TcpClient client;
			try
			{
				client = listener.AcceptTcpClient();
			}
			catch (SocketException) { return; }
			catch (ObjectDisposedException) { return; }
			catch (InvalidOperationException) { return; }
			Task.Run(() => Handle(client));
		}
	}

	void Handle(TcpClient client)
	{
		using (client)
		{
			try
			{
				client.ReceiveTimeout = 10000;
				client.SendTimeout = 10000;
				var stream = client.GetStream();
				Reply reply;
				try
				{
					reply = Answer(stream);
				}
				catch (IOException) { return; }
				catch (Exception e) { reply = Reply.Text(500, "server error: " + e.Message); }
				Write(stream, reply);
			}
			catch (IOException) { }
			catch (SocketException) { }
			catch (ObjectDisposedException) { }
		}
	}

	Reply Answer(NetworkStream stream)
	{
		var input = new BufferedStream(stream);
		string head = ReadHead(input);
		if (head == null)
			return Reply.Text(400, "bad request");
		var lines = head.Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
		var parts = lines[0].Split(' ');
		if (parts.Length != 3)
			return Reply.Text(400, "bad request");
		string method = parts[0].ToUpperInvariant();
		string target = parts[1];

		int length = 0;
		foreach (var line in lines.Skip(1))
		{
			int colon = line.IndexOf(':');
			if (colon <= 0)
				continue;
			string name = line[..colon].Trim();
			string value = line[(colon + 1)..].Trim();
			if (name.Equals("Content-Length", StringComparison.OrdinalIgnoreCase))
			{
				if (!int.TryParse(value, out length) || length < 0 || length > MaxBody)
					return Reply.Text(400, "bad Content-Length");
			}
		}
		var body = new byte[length];
		input.ReadExactly(body);

		var (path, query) = SplitTarget(target);
		if (path == null)
			return Reply.Text(200, "ok");
		return Route(method, Uri.UnescapeDataString(path), query, Encoding.UTF8.GetString(body));
	}

	Reply Route(string method, string path, string query, string body)
	{
		if (method == "GET")
		{
			if (Is(path, "/GetFigures.ashx"))
				return store.Figures(Form(query).GetValueOrDefault("editionID"));
			if (Is(path, "/GetStatements.ashx"))
				return store.Statements();
			const string minimal = "/minimal/";
			if (path.StartsWith(minimal, StringComparison.OrdinalIgnoreCase) && path.EndsWith(".txt", StringComparison.OrdinalIgnoreCase))
				return store.Minimal(path[minimal.Length..]);
		}
		else if (method == "POST")
		{
			if (Is(path, "/CreatePlayer.ashx"))
				return store.CreatePlayer(Form(body));
			if (Is(path, "/LogPlayerAction.ashx"))
				return store.LogPlayerAction(Form(body));
		}
		return Reply.Text(200, "ok");
	}

	static bool Is(string path, string wanted) => path.Equals(wanted, StringComparison.OrdinalIgnoreCase);

	// Absolute form (proxy requests, any host) or origin form; null path when it is neither.
	static (string path, string query) SplitTarget(string target)
	{
		if (target.StartsWith('/'))
		{
			int q = target.IndexOf('?');
			return q < 0 ? (target, "") : (target[..q], target[(q + 1)..]);
		}
		if (Uri.TryCreate(target, UriKind.Absolute, out var uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
			return (uri.AbsolutePath, uri.Query.TrimStart('?'));
		return (null, null);
	}

	// application/x-www-form-urlencoded (also used for query strings); the first value of a name wins.
	static Dictionary<string, string> Form(string text)
	{
		var form = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		foreach (var pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
		{
			int eq = pair.IndexOf('=');
			string name = eq < 0 ? pair : pair[..eq];
			string value = eq < 0 ? "" : pair[(eq + 1)..];
			form.TryAdd(Decode(name), Decode(value));
		}
		return form;
	}

	static string Decode(string s) => Uri.UnescapeDataString(s.Replace('+', ' '));

	// Reads up to and including the blank line that ends the headers; null on early close or oversize.
	static string ReadHead(Stream input)
	{
		var bytes = new List<byte>();
		while (bytes.Count < MaxHead)
		{
			int b = input.ReadByte();
			if (b < 0)
				return null;
			bytes.Add((byte)b);
			int n = bytes.Count;
			if (b == '\n' && n >= 2 && (bytes[n - 2] == '\n' || (n >= 3 && bytes[n - 2] == '\r' && bytes[n - 3] == '\n')))
				return Encoding.Latin1.GetString(bytes.ToArray()).TrimEnd('\r', '\n');
		}
		return null;
	}

	static void Write(Stream stream, Reply reply)
	{
		var body = Encoding.UTF8.GetBytes(reply.Body);
		string head = "HTTP/1.1 " + reply.Status + " " + Reason(reply.Status) + "\r\n"
			+ "Content-Type: " + reply.ContentType + "\r\n"
			+ "Content-Length: " + body.Length + "\r\n"
			+ "Connection: close\r\n\r\n";
		var headBytes = Encoding.ASCII.GetBytes(head);
		stream.Write(headBytes, 0, headBytes.Length);
		stream.Write(body, 0, body.Length);
		stream.Flush();
	}

	static string Reason(int status) => status switch
	{
		200 => "OK",
		400 => "Bad Request",
		404 => "Not Found",
		_ => "Internal Server Error",
	};
}

record Reply(int Status, string ContentType, string Body)
{
	public static Reply Text(int status, string text) => new(status, "text/plain; charset=utf-8", text);
	public static Reply Json(string json) => new(200, "application/json; charset=utf-8", json);
}
