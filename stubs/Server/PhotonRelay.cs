// Stand-in for the Photon server that PUN classic talks to: a room relay over TCP on 127.0.0.1, one JSON
// message a line. It keeps the players (NickName, actor ID 1, 2, 3 ... in join order per room), a lobby whose
// members get the room list pushed, and rooms (name, MaxPlayers, IsOpen, IsVisible, custom properties). It
// relays RPCs, serialized view data, ownership, property changes and the master's scene to the players of a
// room without looking inside them. The master client is the lowest actor ID present.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

public class PhotonRelay
{
	class Client
	{
		public TcpClient tcp;
		public StreamWriter output;
		public string name = "";
		public bool inLobby;
		public Room room;
		public int actor;
	}

	class Room
	{
		public string name;
		public int max;
		public bool open, visible;
		public JsonObject props, owners = new JsonObject();
		public JsonArray lobbyKeys;
		public JsonNode scene;
		public int nextActor = 1;
		public List<Client> players = new List<Client>();
		public int Master { get { return players.Count == 0 ? 0 : players.Min(p => p.actor); } }
	}

	readonly TcpListener listener;
	readonly object gate = new object();
	readonly List<Client> clients = new List<Client>();
	readonly Dictionary<string, Room> rooms = new Dictionary<string, Room>();

	public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

	PhotonRelay(string host, int port)
	{
		listener = new TcpListener(IPAddress.Parse(host), port);
	}

	// PHOTON_ADDRESS is host:port, 127.0.0.1:5055 when unset.
	public static PhotonRelay StartFromSettings()
	{
		string address = Environment.GetEnvironmentVariable("PHOTON_ADDRESS");
		if (string.IsNullOrEmpty(address))
		{
			address = "127.0.0.1:5055";
		}
		string[] parts = address.Split(':');
		Console.WriteLine("photon stand-in on " + address);
		return Start(parts[0], int.Parse(parts[1]));
	}

	public static PhotonRelay Start(string host, int port)
	{
		PhotonRelay relay = new PhotonRelay(host, port);
		relay.listener.Start();
		new Thread(relay.Accept) { IsBackground = true }.Start();
		return relay;
	}

	// Closes every connection and forgets every room.
	public void Stop()
	{
		listener.Stop();
		lock (gate)
		{
			foreach (Client c in clients)
			{
				c.tcp.Close();
			}
			clients.Clear();
			rooms.Clear();
		}
	}

	void Accept()
	{
		while (true)
		{
			TcpClient tcp;
			try
			{
				tcp = listener.AcceptTcpClient();
			}
			catch (Exception)
			{
				return;
			}
			Client c = new Client { tcp = tcp, output = new StreamWriter(tcp.GetStream(), new UTF8Encoding(false)) };
			lock (gate)
			{
				clients.Add(c);
			}
			new Thread(() => Serve(c)) { IsBackground = true }.Start();
		}
	}

	void Serve(Client c)
	{
		try
		{
			StreamReader input = new StreamReader(c.tcp.GetStream(), Encoding.UTF8);
			string line;
			while ((line = input.ReadLine()) != null)
			{
				JsonObject m = JsonNode.Parse(line).AsObject();
				lock (gate)
				{
					Handle(c, m);
				}
			}
		}
		catch (Exception)
		{
		}
		lock (gate)
		{
			if (c.room != null)
			{
				Leave(c, false);
			}
			clients.Remove(c);
			c.tcp.Close();
		}
	}

	void Handle(Client c, JsonObject m)
	{
		string t = (string)m["t"];
		Room r = c.room;
		switch (t)
		{
		case "hello":
			c.name = (string)m["name"];
			Send(c, new JsonObject { ["t"] = "connected" });
			break;
		case "joinLobby":
			c.inLobby = true;
			Send(c, new JsonObject { ["t"] = "joinedLobby" });
			Send(c, RoomList());
			break;
		case "create":
		case "join":
			if (r == null)
			{
				Enter(c, m);
			}
			break;
		case "leave":
			if (r != null)
			{
				Leave(c, true);
			}
			break;
		case "kick":
			Client target = r == null ? null : r.players.Find(p => p.actor == (int)m["id"]);
			if (target != null && target != c && c.actor == r.Master)
			{
				Leave(target, true);
			}
			break;
		case "rpc":
		case "ser":
			if (r != null)
			{
				m["sender"] = c.actor;
				string line = m.ToJsonString();
				foreach (Client p in r.players.ToList())
				{
					// Any target but MasterClient goes to the room's other players, and nothing is
					// kept for later joiners, unlike Photon, which caches buffered RPCs and hands
					// them to players who join afterwards.
					bool to = (string)m["target"] == "MasterClient" ? p.actor == r.Master : p != c;
					if (to)
					{
						Send(p, line);
					}
				}
			}
			break;
		case "own":
			if (r != null)
			{
				r.owners[m["view"].ToJsonString()] = c.actor;
				Relay(c, new JsonObject { ["t"] = "own", ["view"] = m["view"].DeepClone(), ["owner"] = c.actor });
			}
			break;
		case "props":
			if (r != null)
			{
				foreach (KeyValuePair<string, JsonNode> kv in m["props"].AsObject())
				{
					if (kv.Value == null)
					{
						r.props.Remove(kv.Key);
					}
					else
					{
						r.props[kv.Key] = kv.Value.DeepClone();
					}
				}
				Relay(c, m);
				PushList();
			}
			break;
		case "flags":
			if (r != null)
			{
				r.open = (bool)m["open"];
				r.visible = (bool)m["visible"];
				Relay(c, m);
				PushList();
			}
			break;
		case "scene":
			if (r != null)
			{
				r.scene = m["scene"].DeepClone();
				Relay(c, m);
			}
			break;
		}
	}

	// create or join a room.
	void Enter(Client c, JsonObject m)
	{
		c.name = (string)m["name"];
		string name = (string)m["room"];
		bool created = (string)m["t"] == "create";
		Room r;
		rooms.TryGetValue(name, out r);
		string refused = null;
		int code = 0;
		if (created && r != null)
		{
			code = 32766;
			refused = "A game with the specified id already exist.";
		}
		else if (!created && r == null)
		{
			code = 32758;
			refused = "Game does not exist";
		}
		else if (!created && !r.open)
		{
			code = 32764;
			refused = "Game closed";
		}
		else if (!created && r.max > 0 && r.players.Count >= r.max)
		{
			code = 32765;
			refused = "Game full";
		}
		if (refused != null)
		{
			Send(c, new JsonObject { ["t"] = created ? "createFailed" : "joinFailed", ["code"] = code, ["msg"] = refused });
			return;
		}
		if (created)
		{
			r = new Room
			{
				name = name,
				max = (int)m["max"],
				open = (bool)m["open"],
				visible = (bool)m["visible"],
				props = m["props"].DeepClone().AsObject(),
				lobbyKeys = m["lobbyKeys"].DeepClone().AsArray()
			};
			rooms[name] = r;
		}
		c.room = r;
		c.actor = r.nextActor++;
		c.inLobby = false;
		r.players.Add(c);
		JsonArray players = new JsonArray();
		foreach (Client p in r.players)
		{
			players.Add(new JsonObject { ["id"] = p.actor, ["name"] = p.name });
		}
		Send(c, new JsonObject
		{
			["t"] = "joined",
			["created"] = created,
			["actor"] = c.actor,
			["master"] = r.Master,
			["players"] = players,
			["room"] = RoomState(r, true),
			["owners"] = r.owners.DeepClone(),
			["scene"] = r.scene == null ? null : r.scene.DeepClone()
		});
		Relay(c, new JsonObject { ["t"] = "playerJoined", ["id"] = c.actor, ["name"] = c.name });
		PushList();
	}

	// The player leaves its room (LeaveRoom, CloseConnection or a lost connection); tell tells the player too.
	void Leave(Client c, bool tell)
	{
		Room r = c.room;
		r.players.Remove(c);
		c.room = null;
		foreach (KeyValuePair<string, JsonNode> kv in r.owners.ToList())
		{
			if ((int)kv.Value == c.actor)
			{
				r.owners.Remove(kv.Key);
			}
		}
		if (r.players.Count == 0)
		{
			rooms.Remove(r.name);
		}
		foreach (Client p in r.players.ToList())
		{
			Send(p, new JsonObject { ["t"] = "playerLeft", ["id"] = c.actor, ["master"] = r.Master });
		}
		if (tell)
		{
			Send(c, new JsonObject { ["t"] = "left" });
			Send(c, new JsonObject { ["t"] = "connected" });
		}
		PushList();
	}

	JsonObject RoomState(Room r, bool all)
	{
		JsonObject props = new JsonObject();
		foreach (KeyValuePair<string, JsonNode> kv in r.props)
		{
			if (all || r.lobbyKeys.Any(k => (string)k == kv.Key))
			{
				props[kv.Key] = kv.Value.DeepClone();
			}
		}
		return new JsonObject
		{
			["name"] = r.name,
			["count"] = r.players.Count,
			["max"] = r.max,
			["open"] = r.open,
			["visible"] = r.visible,
			["props"] = props,
			["lobbyKeys"] = r.lobbyKeys.DeepClone()
		};
	}

	// The lobby sees the visible rooms with the properties listed for it.
	JsonObject RoomList()
	{
		JsonArray list = new JsonArray();
		foreach (Room r in rooms.Values.Where(r => r.visible))
		{
			list.Add(RoomState(r, false));
		}
		return new JsonObject { ["t"] = "rooms", ["rooms"] = list };
	}

	void PushList()
	{
		string line = RoomList().ToJsonString();
		foreach (Client c in clients.Where(c => c.inLobby).ToList())
		{
			Send(c, line);
		}
	}

	// To the other players of the sender's room.
	void Relay(Client c, JsonObject m)
	{
		string line = m.ToJsonString();
		foreach (Client p in c.room.players.ToList())
		{
			if (p != c)
			{
				Send(p, line);
			}
		}
	}

	void Send(Client c, JsonObject m)
	{
		Send(c, m.ToJsonString());
	}

	void Send(Client c, string line)
	{
		try
		{
			c.output.Write(line + "\n");
			c.output.Flush();
		}
		catch (Exception)
		{
			// the player's connection is gone: its reader ends and drops it
		}
	}
}
