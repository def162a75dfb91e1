// Stand-in for the game's PHP server (PvPBattle.php): a small HTTP server on this machine, state in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Threading;

public class GameServer {
	class Player {
		public string Id, Name, Country;
		public int Power, Rank, Level;
		public DateTime Claimed;
		public List<string> Battles = new List<string>();
	}

	Dictionary<string, Player> players = new Dictionary<string, Player>();
	HttpListener listener = new HttpListener();
	int battleId;

	public GameServer(int port) {
		foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "players.txt"))) {
			string[] f = line.Trim().Split('#');
			if (f.Length == 6)
				players[f[0]] = new Player { Id = f[0], Name = f[1], Power = int.Parse(f[2]), Rank = int.Parse(f[3]), Level = int.Parse(f[4]), Country = f[5] };
		}
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	public static int FreePort() {
		var l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint) l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	void Serve() {
		while (listener.IsListening) {
			try {
				var ctx = listener.GetContext();
				string body = null;
				try { lock (players) body = Handle(ctx.Request); } catch (Exception) { }
				byte[] b = Encoding.UTF8.GetBytes(body ?? "");
				ctx.Response.StatusCode = body == null ? 400 : 200;
				ctx.Response.ContentType = "text/plain; charset=utf-8";
				ctx.Response.ContentLength64 = b.Length;
				ctx.Response.OutputStream.Write(b, 0, b.Length);
				ctx.Response.Close();
			} catch (Exception) { }
		}
	}

	static void Parse(string s, Dictionary<string, string> q) {
		foreach (string kv in s.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries)) {
			string[] p = kv.Split('=', 2);
			q[Dec(p[0])] = p.Length > 1 ? Dec(p[1]) : "";
		}
	}

	static string Dec(string s) => Uri.UnescapeDataString(s.Replace('+', ' '));

	Player Get(Dictionary<string, string> q, string key) =>
		q.TryGetValue(key, out string id) && players.TryGetValue(id, out Player p) ? p : null;

	void Record(Player p, Player o, int victory, int attack) {
		p.Battles.Add($"<battle><idBattle>{battleId}</idBattle><idComperit>{o.Id}</idComperit><nameComperit>{SecurityElement.Escape(o.Name)}</nameComperit>"
			+ $"<rankComperit>{o.Rank}</rankComperit><powerComperit>{o.Power}</powerComperit><countryComperit>{o.Country}</countryComperit>"
			+ $"<victory>{victory}</victory><isAttack>{attack}</isAttack></battle>");
	}

	string Handle(HttpListenerRequest req) {
		if (req.Url.AbsolutePath != "/PvPBattle.php")
			return null;
		var q = new Dictionary<string, string>();
		Parse(req.Url.Query, q);
		if (req.HasEntityBody)
			Parse(new StreamReader(req.InputStream).ReadToEnd(), q);
		Player u = Get(q, "userID"), c = Get(q, "comperitID");
		if (q.ContainsKey("getTop"))
			return string.Concat(players.Values.OrderBy(p => p.Rank).Take(10)
				.Select(p => string.Join("#", p.Id, p.Name, p.Power, p.Rank, p.Level, p.Country) + ":"));
		if (q.ContainsKey("pvpHistory") && !q.ContainsKey("victory")) {
			if (u == null)
				return null;
			return u.Battles.Count == 0 ? "" : "<history>" + string.Concat(u.Battles.TakeLast(10)) + "</history>";
		}
		if (q.ContainsKey("pvpHistory")) {
			if (u == null || c == null || !int.TryParse(q["victory"], out int v))
				return null;
			battleId++;
			Record(u, c, v, 1);
			Record(c, u, 1 - v, 0);
			return "1";
		}
		if (q.ContainsKey("changeRank")) {
			Player m = Get(q, "myID");
			if (m == null || c == null)
				return null;
			if (c.Rank < m.Rank)
				(m.Rank, c.Rank) = (c.Rank, m.Rank);
			return "1";
		}
		bool claimed = u != null && u.Claimed == DateTime.Now.Date;
		if (q.ContainsKey("getRankReward") && u != null)
			return claimed ? "0" : "1";
		if (q.ContainsKey("postRankReward") && u != null) {
			u.Claimed = DateTime.Now.Date;
			return claimed ? "0" : "1";
		}
		return null;
	}
}
