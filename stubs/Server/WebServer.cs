// Stand-in for the game's web server (the PHP endpoints the scripts call with WWW): plain HTTP on
// 127.0.0.1, accounts, posts, mails and payment history kept in memory, every reply computed from
// the fields sent. transaction3.php stands in for billing and never pays.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

public class WebServer
{
	class Account
	{
		public string name, fullname, fbid, trangthai = "";
		public int coins, wins, losses, draws;
		public List<string> history = new List<string>();
	}

	class Post
	{
		public int n;
		public string id, fullname, content;
	}

	class Mail
	{
		public string idname, namenhan, idnamegui, fullnamegui, content;
	}

	// Number of music clips num.php announces: music_s picks 0.ogg .. (N-1).ogg.
	const int Clips = 3;

	static readonly object store = new object();
	static Dictionary<string, Account> accounts = new Dictionary<string, Account>();
	static List<Account> order = new List<Account>();
	static List<Post> posts = new List<Post>();
	static List<Mail> mails = new List<Mail>(); // nothing reads a mail here: every stored mail counts as unread

	HttpListener listener;
	Thread thread;

	// Starts the server on baseUrl (e.g. http://127.0.0.1:8080); Stop() ends it.
	public static WebServer Start(string baseUrl)
	{
		Uri uri = new Uri(baseUrl);
		WebServer s = new WebServer();
		s.listener = new HttpListener();
		s.listener.Prefixes.Add("http://" + uri.Host + ":" + uri.Port + "/");
		s.listener.Start();
		s.thread = new Thread(s.Loop);
		s.thread.IsBackground = true;
		s.thread.Start();
		return s;
	}

	public void Stop()
	{
		listener.Close();
		thread.Join();
	}

	// Forgets every account, post, mail and payment.
	public static void Reset()
	{
		lock (store)
		{
			accounts.Clear();
			order.Clear();
			posts.Clear();
			mails.Clear();
		}
	}

	void Loop()
	{
		while (true)
		{
			HttpListenerContext c;
			try
			{
				c = listener.GetContext();
			}
			catch (Exception)
			{
				return;
			}
			try
			{
				Serve(c);
			}
			catch (Exception e)
			{
				try
				{
					Send(c, 500, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(e.Message));
				}
				catch (Exception)
				{
				}
			}
		}
	}

	static void Serve(HttpListenerContext c)
	{
		string path = c.Request.Url.AbsolutePath;
		string page = path.Substring(path.LastIndexOf('/') + 1);
		if (page.EndsWith(".ogg") && int.TryParse(page.Substring(0, page.Length - 4), out int _))
		{
			Send(c, 200, "audio/ogg", Encoding.ASCII.GetBytes("OggS"));
			return;
		}
		NameValueCollection f = Fields(c.Request);
		string reply;
		lock (store)
		{
			reply = Answer(page, f);
		}
		if (reply == null)
		{
			Send(c, 404, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("not found"));
			return;
		}
		Send(c, 200, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(reply));
	}

	static void Send(HttpListenerContext c, int status, string type, byte[] body)
	{
		c.Response.StatusCode = status;
		c.Response.ContentType = type;
		c.Response.ContentLength64 = body.Length;
		c.Response.OutputStream.Write(body, 0, body.Length);
		c.Response.Close();
	}

	// Query string fields, then the body's: application/x-www-form-urlencoded (WWWForm) or multipart/form-data.
	static NameValueCollection Fields(HttpListenerRequest r)
	{
		NameValueCollection f = HttpUtility.ParseQueryString(r.Url.Query);
		if (!r.HasEntityBody)
		{
			return f;
		}
		string body;
		using (StreamReader sr = new StreamReader(r.InputStream, Encoding.UTF8))
		{
			body = sr.ReadToEnd();
		}
		string type = r.ContentType ?? "";
		int b = type.IndexOf("boundary=");
		if (type.StartsWith("multipart/form-data") && b >= 0)
		{
			string boundary = "--" + type.Substring(b + 9).Trim('"');
			foreach (string part in body.Split(boundary))
			{
				int head = part.IndexOf("\r\n\r\n");
				int n = part.IndexOf("name=\"");
				if (head < 0 || n < 0 || n > head)
				{
					continue;
				}
				string name = part.Substring(n + 6, part.IndexOf('"', n + 6) - n - 6);
				string value = part.Substring(head + 4);
				if (value.EndsWith("\r\n"))
				{
					value = value.Substring(0, value.Length - 2);
				}
				f[name] = value;
			}
		}
		else
		{
			NameValueCollection p = HttpUtility.ParseQueryString(body);
			foreach (string k in p.AllKeys)
			{
				f[k] = p[k];
			}
		}
		return f;
	}

	static Account Get(string name)
	{
		name = name ?? "";
		Account a;
		if (!accounts.TryGetValue(name, out a))
		{
			string start = Environment.GetEnvironmentVariable("START_COINS");
			a = new Account();
			a.name = name;
			a.fullname = name;
			a.fbid = name;
			a.coins = string.IsNullOrEmpty(start) ? 10000 : int.Parse(start);
			accounts[name] = a;
			order.Add(a);
		}
		return a;
	}

	static string Answer(string page, NameValueCollection f)
	{
		Account a, b;
		StringBuilder sb = new StringBuilder();
		switch (page)
		{
		case "getinfo3.php":
		case "getinfo4.php":
		case "getinfo5.php":
			a = Get(f["name"]);
			return a.fullname + "," + a.coins + "," + a.wins + "," + a.losses + "," + a.draws + "," + a.fbid;
		case "getinfo6.php":
			a = Get(f["name"]);
			return a.fullname + "," + a.coins + "," + a.wins + "," + a.losses + "," + a.fbid;
		case "posttrangthai.php":
			Get(f["name"]).trangthai = f["trangthai0"] ?? "";
			return "done";
		case "thangthua4.php":
			a = Get(f["namethang"]);
			b = Get(f["namethua"]);
			int socoins = int.Parse(f["socoins"]);
			if (f["xuly"] == "thang")
			{
				a.coins += socoins;
				a.wins++;
				b.coins -= socoins;
				b.losses++;
			}
			else if (f["xuly"] == "thua")
			{
				a.coins -= socoins;
				a.losses++;
				b.coins += socoins;
				b.wins++;
			}
			else if (f["xuly"] == "hoa")
			{
				a.draws++;
				b.draws++;
			}
			return "done";
		case "savediem6.php":
			a = Get(f["id"]);
			int score = int.Parse(f["score"]);
			if (f["thangthua"] == "thang")
			{
				a.coins += score;
				a.wins++;
			}
			else if (f["thangthua"] == "thua")
			{
				a.coins -= score;
				a.losses++;
			}
			return "done";
		case "listphongcho6.php":
			for (int i = 0; i < order.Count; i++)
			{
				sb.Append((i + 1) + "," + order[i].fullname + "," + order[i].name + "|");
			}
			return sb.ToString();
		case "chatbox.php":
			for (int i = posts.Count - 1; i >= 0; i--)
			{
				sb.Append(posts[i].n + "," + posts[i].id + "," + posts[i].fullname + "," + posts[i].content + "|");
			}
			return sb.ToString();
		case "sendchat.php":
			Get(f["idnamegui"]);
			Post p = new Post();
			p.n = posts.Count + 1;
			p.id = f["idnamegui"] ?? "";
			p.fullname = f["fullnamegui"] ?? "";
			p.content = f["noidunggui"] ?? "";
			posts.Add(p);
			return "done";
		case "sendmail.php":
			Get(f["idname"]);
			Get(f["idnamegui"]);
			Mail m = new Mail();
			m.idname = f["idname"] ?? "";
			m.namenhan = f["namenhan"] ?? "";
			m.idnamegui = f["idnamegui"] ?? "";
			m.fullnamegui = f["fullnamegui"] ?? "";
			m.content = f["noidunggui"] ?? "";
			mails.Add(m);
			return "done";
		case "getmailchuadoc6.php":
			a = Get(f["idname"]);
			int unread = 0;
			foreach (Mail x in mails)
			{
				if (x.idname == a.name)
				{
					unread++;
				}
			}
			return unread.ToString();
		case "lichsuthanhtoan3.php":
			a = Get(f["name"]);
			foreach (string h in a.history)
			{
				sb.Append(h + "\n");
			}
			return sb.ToString();
		case "transaction3.php":
			a = Get(f["txtuser"]);
			return a.coins + ",Thẻ không hợp lệ: nạp thẻ không thành công";
		case "congpoint.php":
			a = Get(f["txtuser"]);
			a.coins += int.Parse(f["txtxu"]);
			return a.coins.ToString();
		case "rutpoint3.php":
			a = Get(f["name"]);
			int sopoint = int.Parse(f["sopoint"]);
			if (a.coins < sopoint)
			{
				return a.coins + ",Bạn không đủ coins để đổi";
			}
			a.coins -= sopoint;
			a.history.Add("Đổi thẻ " + f["thecao"] + ": " + sopoint + " coins - đang xử lý");
			return a.coins + ",Yêu cầu đổi thẻ đã được ghi nhận";
		case "num.php":
			return "x," + Clips;
		}
		return null;
	}
}
