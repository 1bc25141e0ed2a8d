// Stand-in for Photon PUN classic: the player, room, room-option and lobby types and Photon's Hashtable.
// Players and rooms are what the stand-in server (stubs/Server/PhotonRelay.cs) reports; PhotonNetwork keeps them.
using System.Linq;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace ExitGames.Client.Photon
{
	/// <summary>Photon's property table: a missing key reads as null.</summary>
	public class Hashtable : System.Collections.Hashtable
	{
	}
}

public class PhotonPlayer
{
	public int ID { get; internal set; }
	public string NickName { get; set; }
	public bool IsLocal { get; private set; }
	public bool IsMasterClient { get { return PhotonNetwork.masterClient == this; } }

	internal PhotonPlayer(int id, string name, bool isLocal)
	{
		ID = id;
		NickName = name;
		IsLocal = isLocal;
	}

	public override string ToString()
	{
		return "#" + ID.ToString("00") + " '" + NickName + "'";
	}
}

/// <summary>A room as the lobby lists it: only the properties named for the lobby.</summary>
public class RoomInfo
{
	internal string name;
	internal int playerCount;
	internal byte maxPlayers;
	internal bool open = true, visible = true;
	internal Hashtable properties = new Hashtable();

	public string Name { get { return name; } }
	public int PlayerCount { get { return playerCount; } }
	public byte MaxPlayers { get { return maxPlayers; } }
	public bool IsOpen { get { return open; } }
	public bool IsVisible { get { return visible; } }
	public Hashtable CustomProperties { get { return properties; } }
}

/// <summary>The room the local player is in: changes go to the server, which tells the room and the lobby.</summary>
public class Room : RoomInfo
{
	public Hashtable customProperties { get { return properties; } }

	public new bool IsOpen
	{
		get { return open; }
		set { open = value; PhotonNetwork.SendFlags(); }
	}

	public new bool IsVisible
	{
		get { return visible; }
		set { visible = value; PhotonNetwork.SendFlags(); }
	}

	/// <summary>Sets the properties here at once (null removes one) and on the server.</summary>
	public void SetCustomProperties(Hashtable propertiesToSet, Hashtable expectedValues = null, bool webForward = false)
	{
		PhotonNetwork.Merge(properties, propertiesToSet);
		PhotonNetwork.SendProps(propertiesToSet);
	}
}

public class RoomOptions
{
	public byte MaxPlayers;
	public bool IsOpen = true;
	public bool IsVisible = true;
	public Hashtable CustomRoomProperties;
	public string[] CustomRoomPropertiesForLobby;
}

public class TypedLobby
{
	public static readonly TypedLobby Default = new TypedLobby();
}
