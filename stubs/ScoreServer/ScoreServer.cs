// Stand-in for the game's score server, which can't be had: an HTTP server on 127.0.0.1 that keeps
// the scores in memory. A POST of the fields pseudo and score stores an entry; a GET answers every
// entry as score-pseudo, joined by commas, the highest score first.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

public sealed class ScoreServer
{
	readonly List<KeyValuePair<int, string>> scores = new List<KeyValuePair<int, string>>();
	readonly HttpListener listener = new HttpListener();

	public static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
		new ScoreServer(port);
		Console.WriteLine("Score server on http://127.0.0.1:" + port + "/");
		Thread.Sleep(Timeout.Infinite);
	}

	public ScoreServer(int port)
	{
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Prefixes.Add("http://localhost:" + port + "/");
		listener.Start();
		listener.BeginGetContext(Serve, null);
	}

	public void Stop() => listener.Close();

	void Serve(IAsyncResult result)
	{
		HttpListenerContext context;
		try
		{
			context = listener.EndGetContext(result);
			listener.BeginGetContext(Serve, null);
		}
		catch (Exception)
		{
			return;
		}
		string reply = "ok";
		if (context.Request.HttpMethod == "POST")
		{
			var fields = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
			if (fields["pseudo"] == null || !int.TryParse(fields["score"], out int score))
			{
				context.Response.StatusCode = 400;
				reply = "pseudo and score wanted";
			}
			else
				lock (scores)
					scores.Add(new KeyValuePair<int, string>(score, fields["pseudo"]));
		}
		else
			lock (scores)
				reply = string.Join(",", scores.OrderByDescending(s => s.Key).Select(s => s.Key + "-" + s.Value));
		byte[] bytes = Encoding.UTF8.GetBytes(reply);
		context.Response.OutputStream.Write(bytes, 0, bytes.Length);
		context.Response.Close();
	}
}
