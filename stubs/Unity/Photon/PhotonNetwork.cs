// Stand-in for Photon PUN classic's PhotonNetwork: the client side of the stand-in Photon server
// (stubs/Server/PhotonRelay.cs), reached over TCP at PHOTON_ADDRESS (host:port, 127.0.0.1:5055 when unset), one
// JSON message a line. A reader thread queues what arrives; it is handled only on the engine's frame
// (Engine.BeforeFrame), where the PUN callbacks go to every script through Engine.Broadcast. Values sent (RPC
// arguments, serialized view data, room properties) are int, float, bool and string, each tagged with its type.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Hashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// Builds its view of the room from the server's messages: the players, which player owns each
/// view, the master and the lobby's room list. It then plays PUN's callbacks from those messages.
/// Once a scene load starts within a frame, the rest of the queue waits for the next frame.
/// Messages that need a room are dequeued and dropped while no room is joined.
/// </summary>
public static class PhotonNetwork
{
	// One connection; a new one (or a disconnect) leaves the old queue unread.
	class Connection
	{
		public TcpClient tcp;
		public StreamWriter output;
		public ConcurrentQueue<string> inbox = new ConcurrentQueue<string>();
	}

	static Connection connection;
	static List<PhotonPlayer> players = new List<PhotonPlayer>();
	static Dictionary<int, int> owners = new Dictionary<int, int>();
	static RoomInfo[] roomList = new RoomInfo[0];
	static int masterId;
	static bool loading;
	static float nextSerialize;

	public static bool connected { get; private set; }
	public static bool insideLobby { get; private set; }
	public static bool automaticallySyncScene { get; set; }
	public static PhotonPlayer player { get; private set; }
	public static Room room { get; private set; }

	public static string playerName
	{
		get { return player.NickName; }
		set { player.NickName = value; }
	}

	public static PhotonPlayer[] playerList { get { return players.OrderBy(p => p.ID).ToArray(); } }
	public static PhotonPlayer[] otherPlayers { get { return playerList.Where(p => !p.IsLocal).ToArray(); } }
	public static PhotonPlayer masterClient { get { return room == null ? null : Find(masterId); } }
	public static bool isMasterClient { get { return room != null && masterId == player.ID; } }

	static PhotonNetwork()
	{
		Forget();
		Engine.BeforeFrame += Pump;
		Engine.OnReset += Forget;
	}

	// Back to the start, as when the game starts (the tests reset the engine between tests).
	static void Forget()
	{
		if (connection != null && connection.tcp != null)
		{
			connection.tcp.Close();
		}
		connection = null;
		player = new PhotonPlayer(-1, "", true);
		automaticallySyncScene = false;
		roomList = new RoomInfo[0];
		nextSerialize = 0;
		Offline();
	}

	static void Offline()
	{
		connected = false;
		insideLobby = false;
		LeftRoom();
	}

	static void LeftRoom()
	{
		room = null;
		players.Clear();
		owners.Clear();
		masterId = 0;
		player.ID = -1;
	}

	/// <summary>
	/// The gameVersion argument is never sent, so clients of any version meet in one lobby, unlike
	/// PUN, which keeps players of different game versions apart.
	/// </summary>
	public static bool ConnectUsingSettings(string gameVersion)
	{
		if (connection != null && connection.tcp != null)
		{
			connection.tcp.Close();
		}
		Offline();
		connection = new Connection();
		string address = Environment.GetEnvironmentVariable("PHOTON_ADDRESS");
		if (string.IsNullOrEmpty(address))
		{
			address = "127.0.0.1:5055";
		}
		string[] parts = address.Split(':');
		try
		{
			connection.tcp = new TcpClient(parts[0], int.Parse(parts[1]));
		}
		catch (SocketException)
		{
			connection.inbox.Enqueue("{\"t\":\"failed\"}");
			return false;
		}
		connection.output = new StreamWriter(connection.tcp.GetStream(), new UTF8Encoding(false));
		Connection c = connection;
		new Thread(() => Read(c)) { IsBackground = true }.Start();
		Send(new JsonObject { ["t"] = "hello", ["name"] = player.NickName });
		return true;
	}

	static void Read(Connection c)
	{
		try
		{
			StreamReader input = new StreamReader(c.tcp.GetStream(), Encoding.UTF8);
			string line;
			while ((line = input.ReadLine()) != null)
			{
				c.inbox.Enqueue(line);
			}
		}
		catch (Exception)
		{
		}
		c.inbox.Enqueue("{\"t\":\"closed\"}");
	}

	public static void Disconnect()
	{
		if (connection == null)
		{
			return;
		}
		if (connection.tcp != null)
		{
			connection.tcp.Close();
		}
		Offline();
		connection = new Connection();
		connection.inbox.Enqueue("{\"t\":\"closed\"}");
	}

	public static bool JoinLobby()
	{
		return Send(new JsonObject { ["t"] = "joinLobby" });
	}

	/// <summary>
	/// The lobby argument is ignored and the one default lobby is joined, unlike PUN, which joins
	/// the typed lobby given.
	/// </summary>
	public static bool JoinLobby(TypedLobby typedLobby)
	{
		return JoinLobby();
	}

	public static RoomInfo[] GetRoomList()
	{
		return roomList.ToArray();
	}

	public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
	{
		// The typedLobby argument is ignored, so the room is listed in the one lobby, unlike PUN,
		// which lists the room in the lobby given.
		return Enter("create", roomName, roomOptions);
	}

	public static bool JoinRoom(string roomName)
	{
		return Enter("join", roomName, null);
	}

	static bool Enter(string t, string roomName, RoomOptions options)
	{
		if (!connected || room != null)
		{
			return false;
		}
		if (options == null)
		{
			options = new RoomOptions();
		}
		JsonArray lobbyKeys = new JsonArray();
		foreach (string key in options.CustomRoomPropertiesForLobby ?? new string[0])
		{
			lobbyKeys.Add(key);
		}
		return Send(new JsonObject
		{
			["t"] = t,
			["room"] = roomName ?? Guid.NewGuid().ToString(),
			["name"] = player.NickName,
			["max"] = (int)options.MaxPlayers,
			["open"] = options.IsOpen,
			["visible"] = options.IsVisible,
			["props"] = Tags(options.CustomRoomProperties ?? new Hashtable()),
			["lobbyKeys"] = lobbyKeys
		});
	}

	/// <summary>Leaves at once here; OnLeftRoom (then OnConnectedToMaster) follows when the server has done it.</summary>
	public static bool LeaveRoom(bool becomeInactive = true)
	{
		// becomeInactive is ignored and nothing of it reaches the server, unlike PUN, where a
		// player leaving with it set may return to the room while the room's player time-to-live
		// lasts.
		if (room == null)
		{
			return false;
		}
		Send(new JsonObject { ["t"] = "leave" });
		LeftRoom();
		return true;
	}

	/// <summary>The master client removes a player from the room: that client leaves it (OnLeftRoom).</summary>
	public static bool CloseConnection(PhotonPlayer kickPlayer)
	{
		if (!isMasterClient || kickPlayer == null)
		{
			return false;
		}
		return Send(new JsonObject { ["t"] = "kick", ["id"] = kickPlayer.ID });
	}

	public static void LoadLevel(string levelName)
	{
		Load(levelName);
		SceneManager.LoadScene(levelName);
	}

	public static void LoadLevel(int levelNumber)
	{
		Load(levelNumber);
		SceneManager.LoadScene(levelNumber);
	}

	// The master's level goes to the room when the scene is synced; what arrives after waits for the load.
	static void Load(object level)
	{
		if (automaticallySyncScene && isMasterClient)
		{
			Send(new JsonObject { ["t"] = "scene", ["scene"] = Tag(level) });
		}
		loading = true;
	}

	internal static PhotonPlayer Find(int id)
	{
		return players.FirstOrDefault(p => p.ID == id);
	}

	internal static int OwnerOf(int viewID)
	{
		int id;
		return owners.TryGetValue(viewID, out id) ? id : 0;
	}

	internal static void TakeOver(int viewID)
	{
		if (room != null)
		{
			owners[viewID] = player.ID;
			Send(new JsonObject { ["t"] = "own", ["view"] = viewID });
		}
	}

	internal static void Rpc(PhotonView view, string method, PhotonTargets target, object[] args)
	{
		if (room == null)
		{
			return;
		}
		// Only All, Others and MasterClient are told apart. Any other target is sent as Others and
		// neither run here nor kept for later joiners, unlike PUN, whose buffered and via-server
		// targets also run locally or are stored for players who join later.
		bool here = target == PhotonTargets.All || (target == PhotonTargets.MasterClient && isMasterClient);
		bool there = target == PhotonTargets.Others || target == PhotonTargets.All || !here;
		if (there)
		{
			JsonArray list = new JsonArray();
			foreach (object a in args)
			{
				list.Add(Tag(a));
			}
			Send(new JsonObject
			{
				["t"] = "rpc",
				["view"] = view.viewID,
				["method"] = method,
				["target"] = target == PhotonTargets.MasterClient ? "MasterClient" : "Others",
				["args"] = list
			});
		}
		if (here)
		{
			Execute(view.viewID, method, args, player);
		}
	}

	internal static void SendFlags()
	{
		Send(new JsonObject { ["t"] = "flags", ["open"] = room.open, ["visible"] = room.visible });
	}

	internal static void SendProps(Hashtable props)
	{
		Send(new JsonObject { ["t"] = "props", ["props"] = Tags(props) });
	}

	internal static void Merge(Hashtable into, Hashtable props)
	{
		foreach (System.Collections.DictionaryEntry e in props)
		{
			if (e.Value == null)
			{
				into.Remove(e.Key);
			}
			else
			{
				into[e.Key] = e.Value;
			}
		}
	}

	static bool Send(JsonObject m)
	{
		if (connection == null || connection.output == null)
		{
			return false;
		}
		try
		{
			connection.output.Write(m.ToJsonString() + "\n");
			connection.output.Flush();
			return true;
		}
		catch (Exception)
		{
			return false;
		}
	}

	// The engine's frame: what arrived, then the owner's serialized views.
	static void Pump()
	{
		loading = false;
		Connection c = connection;
		string line;
		while (c != null && c == connection && !loading && c.inbox.TryDequeue(out line))
		{
			Handle(JsonNode.Parse(line).AsObject());
		}
		if (room != null && Time.time >= nextSerialize)
		{
			nextSerialize = Time.time + 0.1f;
			Serialize();
		}
	}

	static void Handle(JsonObject m)
	{
		switch ((string)m["t"])
		{
		case "failed":
			Engine.Broadcast("OnFailedToConnectToPhoton");
			break;
		case "closed":
			Offline();
			Engine.Broadcast("OnDisconnectedFromPhoton");
			break;
		case "connected":
			connected = true;
			insideLobby = false;
			Engine.Broadcast("OnConnectedToMaster");
			break;
		case "joinedLobby":
			insideLobby = true;
			Engine.Broadcast("OnJoinedLobby");
			break;
		case "rooms":
			roomList = m["rooms"].AsArray().Select(r => Info(new RoomInfo(), r.AsObject())).ToArray();
			Engine.Broadcast("OnReceivedRoomListUpdate");
			break;
		case "createFailed":
		case "joinFailed":
			object[] codeAndMsg = { (short)(int)m["code"], (string)m["msg"] };
			Engine.Broadcast((string)m["t"] == "createFailed" ? "OnPhotonCreateRoomFailed" : "OnPhotonJoinRoomFailed", (object)codeAndMsg);
			break;
		case "joined":
			Joined(m);
			break;
		case "left":
			LeftRoom();
			Engine.Broadcast("OnLeftRoom");
			break;
		}
		if (room == null)
		{
			return;
		}
		switch ((string)m["t"])
		{
		case "playerJoined":
			PhotonPlayer joined = new PhotonPlayer((int)m["id"], (string)m["name"], false);
			players.Add(joined);
			room.playerCount = players.Count;
			Engine.Broadcast("OnPhotonPlayerConnected", joined);
			break;
		case "playerLeft":
			PhotonPlayer left = Find((int)m["id"]);
			players.Remove(left);
			room.playerCount = players.Count;
			foreach (int view in owners.Where(o => o.Value == left.ID).Select(o => o.Key).ToList())
			{
				owners.Remove(view);
			}
			int oldMaster = masterId;
			masterId = (int)m["master"];
			Engine.Broadcast("OnPhotonPlayerDisconnected", left);
			if (masterId != oldMaster)
			{
				Engine.Broadcast("OnMasterClientSwitched", masterClient);
			}
			break;
		case "rpc":
			object[] args = m["args"].AsArray().Select(Untag).ToArray();
			Execute((int)m["view"], (string)m["method"], args, Sender(m));
			break;
		case "ser":
			List<object> data = m["data"].AsArray().Select(Untag).ToList();
			foreach (PhotonView view in Views((int)m["view"]).Where(v => !v.isMine))
			{
				Observe(view, new PhotonStream(false, data), Sender(m));
			}
			break;
		case "own":
			owners[(int)m["view"]] = (int)m["owner"];
			break;
		case "props":
			Merge(room.properties, Untags(m["props"].AsObject()));
			break;
		case "flags":
			room.open = (bool)m["open"];
			room.visible = (bool)m["visible"];
			break;
		case "scene":
			if (automaticallySyncScene)
			{
				Follow(Untag(m["scene"]));
			}
			break;
		}
	}

	static void Joined(JsonObject m)
	{
		room = (Room)Info(new Room(), m["room"].AsObject());
		player.ID = (int)m["actor"];
		masterId = (int)m["master"];
		players.Clear();
		foreach (JsonNode p in m["players"].AsArray())
		{
			players.Add((int)p["id"] == player.ID ? player : new PhotonPlayer((int)p["id"], (string)p["name"], false));
		}
		owners.Clear();
		foreach (KeyValuePair<string, JsonNode> o in m["owners"].AsObject())
		{
			owners[int.Parse(o.Key)] = (int)o.Value;
		}
		insideLobby = false;
		if ((bool)m["created"])
		{
			Engine.Broadcast("OnCreatedRoom");
		}
		Engine.Broadcast("OnJoinedRoom");
		object scene = Untag(m["scene"]);
		if (automaticallySyncScene && scene != null && scene.ToString() != Application.loadedLevelName && !scene.Equals(Application.loadedLevel))
		{
			Follow(scene);
		}
	}

	static void Follow(object scene)
	{
		if (scene is int)
		{
			SceneManager.LoadScene((int)scene);
		}
		else
		{
			SceneManager.LoadScene((string)scene);
		}
		loading = true;
	}

	static RoomInfo Info(RoomInfo info, JsonObject r)
	{
		info.name = (string)r["name"];
		info.playerCount = (int)r["count"];
		info.maxPlayers = (byte)(int)r["max"];
		info.open = (bool)r["open"];
		info.visible = (bool)r["visible"];
		info.properties = Untags(r["props"].AsObject());
		return info;
	}

	static PhotonPlayer Sender(JsonObject m)
	{
		int id = (int)m["sender"];
		return Find(id) ?? new PhotonPlayer(id, "", false);
	}

	// The scene's views with that ID, active or not; none when the scene lacks it (the message is dropped).
	static List<PhotonView> Views(int viewID)
	{
		return Engine.AllObjects().SelectMany(g => g.GetComponents<PhotonView>()).Where(v => v.viewID == viewID).ToList();
	}

	// Calls the [PunRPC] method of that name on each script of the view's object, with a PhotonMessageInfo last
	// when the method takes one.
	internal static void Execute(int viewID, string method, object[] args, PhotonPlayer sender)
	{
		foreach (PhotonView view in Views(viewID))
		{
			bool found = false;
			foreach (UnityEngine.MonoBehaviour mb in view.GetComponents<UnityEngine.MonoBehaviour>())
			{
				MethodInfo m = null;
				for (Type t = mb.GetType(); t != null && m == null; t = t.BaseType)
				{
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == method && x.IsDefined(typeof(PunRPC), false));
				}
				if (m == null)
				{
					continue;
				}
				found = true;
				ParameterInfo[] ps = m.GetParameters();
				object[] a = args;
				if (ps.Length == args.Length + 1 && ps[args.Length].ParameterType == typeof(PhotonMessageInfo))
				{
					a = args.Concat(new object[] { new PhotonMessageInfo(sender, view) }).ToArray();
				}
				try
				{
					object r = m.Invoke(mb, a);
					if (r is System.Collections.IEnumerator)
					{
						mb.StartCoroutine((System.Collections.IEnumerator)r);
					}
				}
				catch (TargetInvocationException e)
				{
					UnityEngine.Debug.LogException(e.InnerException);
				}
				catch (ArgumentException e)
				{
					UnityEngine.Debug.LogException(e);
				}
			}
			if (!found)
			{
				UnityEngine.Debug.LogError("PhotonView " + viewID + " has no method \"" + method + "\" marked with [PunRPC]");
			}
		}
	}

	// The views this client owns send their observed components' data to the others.
	static void Serialize()
	{
		if (players.Count < 2)
		{
			return;
		}
		foreach (PhotonView view in Engine.AllObjects().SelectMany(g => g.GetComponents<PhotonView>()).Where(v => v.isMine && v.ObservedComponents.Count > 0).ToList())
		{
			PhotonStream stream = new PhotonStream(true, null);
			Observe(view, stream, player);
			JsonArray data = new JsonArray();
			foreach (object o in stream.data)
			{
				data.Add(Tag(o));
			}
			Send(new JsonObject { ["t"] = "ser", ["view"] = view.viewID, ["data"] = data });
		}
	}

	static void Observe(PhotonView view, PhotonStream stream, PhotonPlayer sender)
	{
		foreach (Component c in view.ObservedComponents)
		{
			if (c is UnityEngine.MonoBehaviour)
			{
				Engine.Call((UnityEngine.MonoBehaviour)c, "OnPhotonSerializeView", stream, new PhotonMessageInfo(sender, view));
			}
		}
	}

	static JsonNode Tag(object v)
	{
		if (v == null)
		{
			return null;
		}
		if (v is int)
		{
			return new JsonObject { ["i"] = (int)v };
		}
		if (v is float)
		{
			return new JsonObject { ["f"] = (float)v };
		}
		if (v is bool)
		{
			return new JsonObject { ["b"] = (bool)v };
		}
		if (v is string)
		{
			return new JsonObject { ["s"] = (string)v };
		}
		// Any type other than int, float, bool and string throws here, unlike PUN, which also
		// sends types such as byte, Vector3, Quaternion, arrays and Hashtables.
		throw new NotSupportedException("the Photon stand-in does not send " + v.GetType());
	}

	static object Untag(JsonNode n)
	{
		if (n == null)
		{
			return null;
		}
		KeyValuePair<string, JsonNode> kv = n.AsObject().First();
		switch (kv.Key)
		{
		case "i":
			return (int)kv.Value;
		case "f":
			return (float)kv.Value;
		case "b":
			return (bool)kv.Value;
		default:
			return (string)kv.Value;
		}
	}

	static JsonObject Tags(Hashtable props)
	{
		JsonObject o = new JsonObject();
		foreach (System.Collections.DictionaryEntry e in props)
		{
			o[e.Key.ToString()] = Tag(e.Value);
		}
		return o;
	}

	static Hashtable Untags(JsonObject o)
	{
		Hashtable h = new Hashtable();
		foreach (KeyValuePair<string, JsonNode> kv in o)
		{
			h[kv.Key] = Untag(kv.Value);
		}
		return h;
	}
}
