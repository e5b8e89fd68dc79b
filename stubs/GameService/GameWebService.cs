// Stand-in for the game's web service at MainMenu.URL (api/client.php: friend-help requests): a loopback HTTP server that tests start and point MainMenu.URL at.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class GameWebService : IDisposable
{
	HttpListener listener;
	Thread thread;
	readonly Dictionary<string, int> accepted = new Dictionary<string, int>();
	readonly List<string> requests = new List<string>();

	// "http://127.0.0.1:PORT/api/client.php?" once started.
	public string Url { get; private set; }

	// Every request's path and query, in order (a copy).
	public List<string> Requests
	{
		get { lock (accepted) return new List<string>(requests); }
	}

	public void Start()
	{
		if (listener != null)
			return;
		for (int attempt = 1; listener == null; attempt++)
		{
			int port = FreePort();
			HttpListener l = new HttpListener();
			l.Prefixes.Add("http://127.0.0.1:" + port + "/");
			try
			{
				l.Start();
			}
			catch (HttpListenerException)
			{
				l.Close();
				if (attempt >= 5)
					throw;
				continue;
			}
			listener = l;
			Url = "http://127.0.0.1:" + port + "/api/client.php?";
		}
		thread = new Thread(Serve);
		thread.IsBackground = true;
		thread.Name = "GameWebService";
		thread.Start(listener);
	}

	public void Stop()
	{
		if (listener == null)
			return;
		HttpListener l = listener;
		listener = null;
		l.Stop();
		l.Close();
		thread.Join(5000);
		thread = null;
	}

	public void Dispose()
	{
		Stop();
	}

	// Test side: fbId now holds n more accepted friend requests.
	public void AddAcceptedRequests(string fbId, int n)
	{
		lock (accepted)
		{
			int held;
			accepted.TryGetValue(fbId, out held);
			accepted[fbId] = held + n;
		}
	}

	// Test side: how many accepted friend requests fbId holds.
	public int AcceptedRequests(string fbId)
	{
		lock (accepted)
		{
			int held;
			accepted.TryGetValue(fbId, out held);
			return held;
		}
	}

	static int FreePort()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	void Serve(object state)
	{
		HttpListener l = (HttpListener)state;
		while (true)
		{
			HttpListenerContext context;
			try
			{
				context = l.GetContext();
			}
			catch (Exception)
			{
				return; // stopped
			}
			try
			{
				Answer(context);
			}
			catch (Exception)
			{
				// the client went away; serve the next one
			}
		}
	}

	void Answer(HttpListenerContext context)
	{
		HttpListenerRequest request = context.Request;
		string method = request.QueryString["method"];
		string fbId = request.QueryString["FacebookID"] ?? "";
		int status = 200;
		string body;
		lock (accepted)
		{
			requests.Add(request.RawUrl);
			int held;
			accepted.TryGetValue(fbId, out held);
			if (request.Url.AbsolutePath != "/api/client.php")
			{
				status = 404;
				body = "{\"message\":\"Not Found\"}";
			}
			else if (method == "GetTotalAcceptRequest")
			{
				if (held > 0)
					body = "{\"message\":\"Record Found\",\"AcceptRqquestCount\":\"" + held + "\"}";
				else
					body = "{\"message\":\"Record Not Found\"}";
			}
			else if (method == "DeleteAcceptRequest")
			{
				accepted.Remove(fbId);
				body = "{\"message\":\"Record Deleted\"}";
			}
			else
				body = "{\"message\":\"Invalid Method\"}";
		}
		byte[] bytes = Encoding.UTF8.GetBytes(body);
		context.Response.StatusCode = status;
		context.Response.ContentType = "application/json; charset=utf-8";
		context.Response.ContentLength64 = bytes.Length;
		context.Response.OutputStream.Write(bytes, 0, bytes.Length);
		context.Response.Close();
	}
}
