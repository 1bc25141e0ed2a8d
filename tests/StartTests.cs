// Issue 5, the start: log in, the lobby's rooms, invitations, panels, coming back from a room, the loading
// spinner; each job as a player does it, through the Login and menugame scenes and the rooms' scenes.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest
{
	public StartTests()
	{
		Engine.RealTime = true;
	}

	/// <summary>
	/// Presses through the create-room panel in order: taomoi opens it, then the type button named
	/// by loai, the bet button "cuoc" + cuoc (Create("cao", "100") presses cuoc100), then tao. It
	/// passes only once a room exists and the loaded scene has the type's name.
	/// </summary>
	static void Create(string loai, string cuoc)
	{
		Do("press taomoi");
		// Gives the panel 0.4 seconds to swap in before its buttons are pressed.
		Wait(0.4f);
		Do("press " + loai);
		Do("press cuoc" + cuoc);
		Do("press tao");
		Assert.True(Until(() => PhotonNetwork.room != null && Application.loadedLevelName == loai));
	}

	/// <summary>
	/// Logs a second peer in by typing the name into ten and pressing dangnhap. It returns only
	/// after that peer sees the lobby's taomoi button, so callers get a peer already in the menu.
	/// </summary>
	Peer Player(string name)
	{
		Peer p = StartPeer();
		p.Send("type ten " + name, "press dangnhap");
		Assert.True(p.Sees("Menu/Phong/danhsach/taomoi"));
		return p;
	}

	// Room scenes hold Menu.Phong (the invitation list, leave and start buttons); added here if a room lacks it.
	static void Phong()
	{
		// Listonline decides whether Menu.Phong runs, so a scene that already has it is left as
		// is.
		if (GameObject.Find("Listonline") == null) Menu.Phong(null);
	}

	/// <summary>
	/// Needs PhotonNetwork.room to be non-null, so call it only while inside a room.
	/// </summary>
	static string Prop(string key) => PhotonNetwork.room.CustomProperties[key].ToString();

	[Fact]
	public void LoggingInByNameShowsTheNameCoinsAndUnreadMailAndEmptyLists()
	{
		WWWForm f = new WWWForm();
		// Only idname gets "An"; every other field is "x".
		foreach (string k in new[] { "idname", "namenhan", "idnamegui", "fullnamegui", "noidunggui" }) f.AddField(k, k == "idname" ? "An" : "x");
		WWW mail = new WWW("http://gameserver.example/sendmail.php", f);
		// The result is not asserted; this only holds the test until the post is finished.
		Until(() => mail.isDone);
		Login("An");
		// Polls the scene dump because the mail count and coins text fill in after the menu
		// appears.
		Assert.True(Until(() => Do("show").Contains("Menu/Thongtin/mail/somail (0.00, 0.00, 0.00) text=\"1\"") && Do("show").Contains("coins (0.00, 0.00, 0.00) text=")));
		string s = Do("show");
		Assert.Contains("Menu/Thongtin/ten (0.00, 0.00, 0.00) text=\"An\"", s);
		Assert.Contains("Menu/Thongtin/coins (0.00, 0.00, 0.00) text=\"10000\"", s);
		// No cloned entries means the room and invitation lists are empty.
		Assert.DoesNotContain("(Clone)", s);
		bl_SaveInfo info = GameObject.Find("PlayerInfo").GetComponent<bl_SaveInfo>();
		// One tuple checks the saved name, score, login id and bool_login together.
		Assert.Equal(("An", 10000, "An", false), (info.m_UserName, info.Score, fb_crip.id_namelogin, fb_crip.bool_login));
	}

	[Fact]
	public void ARoomOfEachTypeIsCreatedWithItsBetAndTheCreatorLandsInItsScene()
	{
		Login("An");
		foreach (string loai in new[] { "cotuong", "coup", "tienlen", "cao" })
		{
			Create(loai, "100");
			// Each room carries the bet, its type, the creator's name, thoigian "10" and an empty
			// listid.
			Assert.Equal(new[] { "100", loai, "An", "10", "" }, new[] { "muccuoc", "theloai", "showname", "thoigian", "listid" }.Select(Prop));
			// Types starting with "co" (cotuong, coup) allow 10 players; tienlen and cao allow 4.
			Assert.Equal(loai.StartsWith("co") ? 10 : 4, PhotonNetwork.room.MaxPlayers);
			PhotonNetwork.LeaveRoom();
			Engine.LoadScene("menugame");
			// Create presses lobby buttons, so the next pass waits until the client is back in the
			// lobby.
			Assert.True(Until(() => PhotonNetwork.insideLobby));
		}
	}

	[Fact]
	public void AListedRoomIsJoinedByPressingItAndAFullOneIsRefused()
	{
		Login("An");
		// A room built directly with MaxPlayers 1 is full as soon as An is in it. The same lobby
		// keys make it list like one made by Create.
		var o = new RoomOptions { MaxPlayers = 1, CustomRoomPropertiesForLobby = new[] { "muccuoc", "theloai", "showname", "thoigian", "listid" } };
		o.CustomRoomProperties = new ExitGames.Client.Photon.Hashtable { { "muccuoc", "100" }, { "theloai", "cao" }, { "showname", "An" }, { "thoigian", "10" }, { "listid", "" } };
		PhotonNetwork.CreateRoom("day", o, TypedLobby.Default);
		Assert.True(Until(() => Application.loadedLevelName == "cao"));
		Peer b = Player("Binh");
		Assert.True(b.Sees("songuoi (0.00, 0.00, 0.00) text=\"1/1\""));
		b.Send("press phong(Clone)");
		Assert.True(b.Sees("text=\"Phòng đã đầy\""));
		PhotonNetwork.LeaveRoom();
		Engine.LoadScene("menugame");
		// Roles swap: Binh now makes a tienlen room at bet 500, which An joins from the menu.
		b.Send("press taomoi", "wait 0.5", "press tienlen", "press cuoc500", "press tao");
		Assert.True(Until(() => Do("show").Contains("phong(Clone)/muccuoc (0.00, 0.00, 0.00) text=\"$:500\"")));
		Do("press phong(Clone)");
		Assert.True(Until(() => Application.loadedLevelName == "tienlen" && PhotonNetwork.playerList.Length == 2));
	}

	[Fact]
	public void AnInvitedPlayerSeesTheRoomInTheLobbyAndJoinsThroughIt()
	{
		Peer b = Player("Binh");
		Login("An");
		Create("cao", "100");
		Phong();
		Assert.True(Until(() => Object.FindObjectsOfType<samplebuttonbai>().Any(x => x.idc == "Binh")));
		Wait(0.1f);
		// Ticking Binh's check appends ",Binh" to listid, which goes from "" to ",Binh".
		Object.FindObjectsOfType<samplebuttonbai>().First(x => x.idc == "Binh").check.isOn = true;
		Assert.Equal(",Binh", Prop("listid"));
		// The invitation shows 4, matching cao's player limit.
		Assert.True(b.Sees("moi(Clone)/songuoi (0.00, 0.00, 0.00) text=\"4\""));
		Assert.Contains("moi(Clone)/theloai (0.00, 0.00, 0.00) text=\"Bài Cào\"", b.Output);
		b.Send("press moi(Clone)");
		Assert.True(Until(() => PhotonNetwork.playerList.Length == 2));
		// After Binh joins through the invitation, listid must return to "", given the longer
		// limit of 25.
		Assert.True(Until(() => Prop("listid") == "", 25));
	}

	[Fact]
	public void TheCreateRoomPanelAndTheRoomListSwap()
	{
		Engine.LoadScene("menugame");
		Do("press taomoi");
		Wait(0.4f);
		Assert.Contains("Menu/Phong/taophong/tao", Do("show"));
		Assert.DoesNotContain("danhsach", Do("show"));
		Do("press huy");
		Wait(0.4f);
		Assert.Contains("Menu/Phong/danhsach/taomoi", Do("show"));
		Assert.DoesNotContain("taophong", Do("show"));
	}

	[Fact]
	public void LeavingARoomReturnsToTheMenuWithoutTheNameAndShowsTheRoomsNotice()
	{
		Login("An");
		GameObject info = GameObject.Find("PlayerInfo");
		Create("cao", "5000");
		// A cao room at bet 5000 loads but sends the creator back to menugame with the coins
		// notice.
		Assert.True(Until(() => Application.loadedLevelName == "menugame" && Do("show").Contains("text=\"Bạn không đủ coins\"")));
		Create("tienlen", "100");
		Phong();
		// Set before leaving so the menu shows the kicked notice instead of a plain return.
		thongbao_static.duoi = true;
		Do("press thoatphong");
		Assert.True(Until(() => Application.loadedLevelName == "menugame" && Do("show").Contains("text=\"Bạn đã bị đuổi\"")));
		// PlayerInfo must be the same object after two room round trips.
		Assert.Same(info, GameObject.Find("PlayerInfo"));
	}

	[Fact]
	public void OnlyTheMasterStartsTheMatchAndEveryoneFollows()
	{
		Peer a = Player("Binh");
		a.Send("press taomoi", "wait 0.5", "press tienlen", "press cuoc100", "press tao");
		Login("An");
		Assert.True(Until(() => GameObject.Find("phong(Clone)") != null));
		Do("press phong(Clone)");
		Assert.True(Until(() => Application.loadedLevelName == "tienlen"));
		Peer c = Player("Chi");
		Assert.True(c.Sees("phong(Clone)"));
		c.Send("press phong(Clone)");
		Assert.True(Until(() => PhotonNetwork.playerList.Length == 3));
		Phong();
		Do("press vaotran");
		Wait(1);
		// An is not the master, so pressing vaotran leaves the scene unchanged.
		Assert.Equal("tienlen", Application.loadedLevelName);
		a.Send("quit");
		// Binh made the room, so An becomes master only after Binh quits.
		Assert.True(Until(() => PhotonNetwork.isMasterClient));
		Do("press vaotran");
		// Starting a tienlen room loads cotuong, and Chi follows into it.
		Assert.True(Until(() => Application.loadedLevelName == "cotuong"));
		Assert.True(c.Sees("Main_maneger"));
	}

	[Fact]
	public void TheLoadingSpinnerTurnsWhileTheLoginRequestRuns()
	{
		Engine.LoadScene("Login");
		Transform spin = GameObject.Find("loading").transform;
		Do("type ten An");
		Do("press dangnhap");
		Assert.True(bl_LoadingEffect.Loading);
		Engine.Frame();
		// One frame after the request starts, the spinner has already turned.
		Assert.NotEqual(0f, spin.eulerAngles.z);
		Assert.True(Until(() => !bl_LoadingEffect.Loading));
		Assert.True(Until(() => Application.loadedLevelName == "menugame"));
		Wait(0.2f);
		// Once loading ends, the menu's spinner rests at zero.
		Assert.Equal(0f, GameObject.Find("Menu/loading").transform.eulerAngles.z);
	}
}
