// Stand-in for the game's web servers (scores.example, www.scores.example, www.stories.example,
// www.adserver.example, www.gamestudio.example), which are not reachable here.
// Usage: Server <port> [adsStatus]; port 0 takes a free one. The ready line names the address.
using System.Net;
using System.Text;

class Entry
{
	public string mName;
	public string mCountry;
	public int mScore;
}

static class Server
{
	static int _Port;
	static string _AdsStatus = "1";
	static string _Country = "Canada";
	static readonly Dictionary<string, List<Entry>> _Lists = new Dictionary<string, List<Entry>>();

	static int Main(string[] args)
	{
		if (args.Length < 1 || !int.TryParse(args[0], out _Port))
		{
			Console.Error.WriteLine("usage: Server <port> [adsStatus]");
			return 2;
		}
		if (args.Length > 1)
			_AdsStatus = args[1];
		string country = Environment.GetEnvironmentVariable("GAME_SERVER_COUNTRY");
		if (!string.IsNullOrEmpty(country))
			_Country = country;

		if (_Port == 0)
		{
			System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			_Port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
		}
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + _Port + "/");
		listener.Start();
		Console.WriteLine("listening http://127.0.0.1:" + _Port + "/");
		Console.Out.Flush();

		while (true)
		{
			HttpListenerContext context = listener.GetContext();
			try
			{
				Handle(context);
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e);
				try { context.Response.StatusCode = 500; } catch { }
			}
			try { context.Response.Close(); } catch { }
		}
	}

	// The game sends values raw (not URL-encoded), so split by hand and keep them as sent.
	static Dictionary<string, string> ParseQuery(string rawUrl)
	{
		Dictionary<string, string> query = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		int mark = rawUrl.IndexOf('?');
		if (mark < 0)
			return query;
		foreach (string pair in rawUrl.Substring(mark + 1).Split('&', StringSplitOptions.RemoveEmptyEntries))
		{
			int eq = pair.IndexOf('=');
			string key = eq < 0 ? pair : pair.Substring(0, eq);
			string value = eq < 0 ? "" : pair.Substring(eq + 1);
			query[Uri.UnescapeDataString(key)] = Uri.UnescapeDataString(value);
		}
		return query;
	}

	static void Handle(HttpListenerContext context)
	{
		string rawUrl = context.Request.RawUrl ?? "/";
		int mark = rawUrl.IndexOf('?');
		string path = Uri.UnescapeDataString(mark < 0 ? rawUrl : rawUrl.Substring(0, mark));
		Dictionary<string, string> query = ParseQuery(rawUrl);
		HttpListenerResponse response = context.Response;

		if (Is(path, "/score/TopTenScore.aspx"))
			Text(response, Score(query), "text/plain");
		else if (Is(path, "/CountryFlag/Getflag.aspx"))
			Text(response, "http://127.0.0.1:" + _Port + "/CountryFlag/flags/" + Get(query, "country") + ".png", "text/plain");
		else if (path.StartsWith("/CountryFlag/flags/", StringComparison.OrdinalIgnoreCase)
			&& path.EndsWith(".png", StringComparison.OrdinalIgnoreCase))
			File(response, "flag.png");
		else if (Is(path, "/promotion/promotion.php"))
			Text(response, System.IO.File.ReadAllText(DataPath("promotion.xml")), "text/xml");
		else if (path.StartsWith("/promotion/images/", StringComparison.OrdinalIgnoreCase))
			File(response, Path.Combine("images", path.Substring("/promotion/images/".Length)));
		else if (Is(path, "/adsserver/get_ads_visibility_status.php"))
			Text(response, _AdsStatus, "text/plain");
		else
			response.StatusCode = 404;
	}

	static string Score(Dictionary<string, string> query)
	{
		if (Get(query, "ScoreModule") == "1")
			return _Country;

		string gamecode = Get(query, "Gamecode") ?? "";
		if (!_Lists.TryGetValue(gamecode, out List<Entry> list))
		{
			list = new List<Entry>();
			_Lists[gamecode] = list;
		}

		string name = Get(query, "Name");
		string country = Get(query, "Country");
		string score = Get(query, "Score");
		if (name != null && country != null && score != null)
		{
			int.TryParse(score, out int value);
			Entry entry = new Entry { mName = name, mCountry = country, mScore = value };
			// Ties keep insertion order: the new entry goes after every entry with the same or better score.
			int index = 0;
			while (index < list.Count && list[index].mScore >= value)
				index++;
			list.Insert(index, entry);
			int place = index + 1;
			if (place <= 10)
				return entry.mName + "#" + entry.mCountry + "#" + entry.mScore + "#" + place + "<br/>";
			Entry leader = list[0];
			return leader.mName + "#" + leader.mCountry + "#" + leader.mScore + "#0<br/>";
		}

		if (!int.TryParse(Get(query, "ecount"), out int count) || count < 0)
			count = 10;
		StringBuilder builder = new StringBuilder();
		for (int i = 0; i < list.Count && i < count; i++)
			builder.Append(list[i].mName).Append('#').Append(list[i].mCountry).Append('#').Append(list[i].mScore).Append("<br/>");
		return builder.ToString();
	}

	static bool Is(string path, string route)
	{
		return string.Equals(path, route, StringComparison.OrdinalIgnoreCase);
	}

	static string Get(Dictionary<string, string> query, string key)
	{
		return query.TryGetValue(key, out string value) ? value : null;
	}

	static string DataPath(string name)
	{
		return Path.Combine(AppContext.BaseDirectory, name);
	}

	static void Text(HttpListenerResponse response, string text, string type)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(text);
		response.ContentType = type + "; charset=utf-8";
		response.ContentLength64 = bytes.Length;
		response.OutputStream.Write(bytes, 0, bytes.Length);
	}

	static void File(HttpListenerResponse response, string name)
	{
		string path = DataPath(name);
		if (!System.IO.File.Exists(path))
		{
			response.StatusCode = 404;
			return;
		}
		byte[] bytes = System.IO.File.ReadAllBytes(path);
		response.ContentType = "image/png";
		response.ContentLength64 = bytes.Length;
		response.OutputStream.Write(bytes, 0, bytes.Length);
	}
}
