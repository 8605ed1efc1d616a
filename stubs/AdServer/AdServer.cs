// Stand-in for the publisher's web server (local_ad.php and local_icons/), not the real one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class AdServer
{
	// A blank 1x1 transparent PNG, served for every known icon name.
	static readonly byte[] PLACEHOLDER_PNG = {
		0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0x00, 0x00, 0x00, 0x0D, 0x49, 0x48, 0x44, 0x52,
		0x00, 0x00, 0x00, 0x01, 0x00, 0x00, 0x00, 0x01, 0x08, 0x06, 0x00, 0x00, 0x00, 0x1F, 0x15, 0xC4,
		0x89, 0x00, 0x00, 0x00, 0x0B, 0x49, 0x44, 0x41, 0x54, 0x78, 0xDA, 0x63, 0x60, 0x00, 0x02, 0x00,
		0x00, 0x05, 0x00, 0x01, 0xE9, 0xFA, 0xDC, 0xD8, 0x00, 0x00, 0x00, 0x00, 0x49, 0x45, 0x4E, 0x44,
		0xAE, 0x42, 0x60, 0x82
	};

	private TcpListener listener;
	private List<string[]> apps = new List<string[]>();	// platform, language, name, description, icon, url
	private HashSet<string> icons = new HashSet<string>();

	public int Port { get; private set; }

	public static AdServer Start(int port, string dataFile)
	{
		AdServer server = new AdServer();
		foreach(string line in File.ReadAllLines(dataFile, Encoding.UTF8))
		{
			if(line.Trim().Length == 0 || line.StartsWith("#"))
				continue;
			string[] fields = line.Split('|');
			if(fields.Length != 6)
				throw new FormatException("apps.txt: expected 6 fields in line: " + line);
			server.apps.Add(fields);
			server.icons.Add(fields[4]);
		}
		server.listener = new TcpListener(IPAddress.Loopback, port);
		server.listener.Start();
		server.Port = ((IPEndPoint)server.listener.LocalEndpoint).Port;
		Thread thread = new Thread(server.AcceptLoop);
		thread.IsBackground = true;
		thread.Start();
		return server;
	}

	public void Stop()
	{
		listener.Stop();
	}

	private void AcceptLoop()
	{
		while(true)
		{
			TcpClient client;
			try
			{
				client = listener.AcceptTcpClient();
			}
			catch(Exception)
			{
				return;		// listener stopped
			}
			try
			{
				using(client)
				{
					client.ReceiveTimeout = 5000;
					Handle(client.GetStream());
				}
			}
			catch(Exception e)
			{
				Console.Error.WriteLine("ad server: " + e.Message);
			}
		}
	}

	private void Handle(NetworkStream stream)
	{
		// Request line and headers, up to the blank line.
		string[] requestLine = ReadLine(stream).Split(' ');
		int contentLength = 0;
		string header;
		while((header = ReadLine(stream)).Length > 0)
		{
			int colon = header.IndexOf(':');
			if(colon > 0 && header.Substring(0, colon).Trim().Equals("Content-Length", StringComparison.OrdinalIgnoreCase))
				contentLength = int.Parse(header.Substring(colon + 1).Trim());
		}
		byte[] body = new byte[contentLength];
		stream.ReadExactly(body, 0, contentLength);
		if(requestLine.Length < 2)
			return;

		// Proxy form "http://host/path?query" or origin form "/path?query".
		string method = requestLine[0];
		Uri uri = new Uri(new Uri("http://127.0.0.1/"), requestLine[1]);
		string path = WebUtility.UrlDecode(uri.AbsolutePath);
		string query = uri.Query.TrimStart('?');

		int iconAt = path.IndexOf("/local_icons/");
		if(path.EndsWith("local_ad.php") && (method == "POST" || method == "GET"))
		{
			Dictionary<string, string> form = ParseForm(method == "POST" ? Encoding.UTF8.GetString(body) : query);
			string platform, language;
			form.TryGetValue("platform", out platform);
			form.TryGetValue("language", out language);
			List<string> fields = new List<string>();
			foreach(string[] app in apps)
			{
				if(app[0] == platform && app[1] == language)
					fields.AddRange(new string[] { app[2], app[3], app[4], app[5] });
			}
			Respond(stream, 200, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(string.Join("|", fields)));
		}
		else if(iconAt >= 0 && method == "GET" && icons.Contains(path.Substring(iconAt + 13)))
		{
			Respond(stream, 200, "image/png", PLACEHOLDER_PNG);
		}
		else
		{
			Respond(stream, 404, "text/plain", Encoding.UTF8.GetBytes("Not Found"));
		}
	}

	private static string ReadLine(NetworkStream stream)
	{
		List<byte> bytes = new List<byte>();
		int b;
		while((b = stream.ReadByte()) >= 0 && b != '\n')
		{
			if(b != '\r')
				bytes.Add((byte)b);
		}
		return Encoding.UTF8.GetString(bytes.ToArray());
	}

	private static Dictionary<string, string> ParseForm(string text)
	{
		Dictionary<string, string> form = new Dictionary<string, string>();
		foreach(string pair in text.Split('&'))
		{
			int eq = pair.IndexOf('=');
			if(eq > 0)
				form[WebUtility.UrlDecode(pair.Substring(0, eq))] = WebUtility.UrlDecode(pair.Substring(eq + 1));
		}
		return form;
	}

	private static void Respond(NetworkStream stream, int status, string contentType, byte[] body)
	{
		string head = "HTTP/1.1 " + (status == 200 ? "200 OK" : "404 Not Found") + "\r\n"
			+ "Content-Type: " + contentType + "\r\n"
			+ "Content-Length: " + body.Length + "\r\n"
			+ "Connection: close\r\n\r\n";
		byte[] headBytes = Encoding.ASCII.GetBytes(head);
		stream.Write(headBytes, 0, headBytes.Length);
		stream.Write(body, 0, body.Length);
		stream.Flush();
	}

	static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 8089;
		AdServer server = Start(port, Path.Combine(AppContext.BaseDirectory, "apps.txt"));
		Console.WriteLine("ad server on 127.0.0.1:" + server.Port);
		Thread.Sleep(Timeout.Infinite);
	}
}
