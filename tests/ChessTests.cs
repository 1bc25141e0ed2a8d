// The chess rooms: each piece's rules on mang_crip's board (targets, blocking, the river, the palace), check,
// kings facing each other and checkmate; then the room's jobs through the cotuong and coup scenes.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Hashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// Plays the chess scenes as the master, red: rule tests put a position on the board through chuoi
/// and read the markers a selected piece places or the check indicator, while room tests bring in
/// peers and drive both boards with clicks. Enter connects, creates the room with its lobby
/// properties, loads the scene directly and caches mc, which Board, Targets, Move and the turn
/// helpers all read, so every test calls Enter first. Turns are tracked through mc.luoc_di: Red
/// waits for it to turn false after red's move, Black for it to come back true.
/// </summary>
public class ChessTests : GameTest
{
	static mang_crip mc;

	// This player (the master, red) comes alone into a new room of that type and the room's scene opens.
	static void Enter(string name, string loai = "cotuong", string thoigian = "10", string cuoc = "100")
	{
		Engine.RealTime = true;
		PhotonNetwork.playerName = name;
		PhotonNetwork.ConnectUsingSettings("1");
		Assert.True(Until(() => PhotonNetwork.connected));
		// Named for the lobby so the joining peer's room list carries bet, type, creator, time and
		// listid.
		var props = new Hashtable { { "muccuoc", cuoc }, { "theloai", loai }, { "showname", name }, { "thoigian", thoigian }, { "listid", "" } };
		var o = new RoomOptions { MaxPlayers = 10, CustomRoomProperties = props, CustomRoomPropertiesForLobby = new[] { "muccuoc", "theloai", "showname", "thoigian", "listid" } };
		// The room is named player plus type, e.g. 201cotuong, so each test's room has its own
		// name.
		PhotonNetwork.CreateRoom(name + loai, o, null);
		Assert.True(Until(() => PhotonNetwork.room != null));
		Engine.LoadScene(loai);
		Wait(0.5f);
		mc = GameObject.Find("Main_maneger").GetComponent<mang_crip>();
	}

	// Sets up a position from a chuoi ("name,x,y:...") as a player switching view does, and starts its pieces.
	static void Board(string chuoi)
	{
		// A position is name,x,y entries each closed by ':', e.g. xe_1,0,0:.
		mc.chuoi = chuoi;
		mc.setup_2d_select();
		// One short wait lets the pieces be created.
		Wait(0.04f);
	}

	// The squares a piece's markers cover ("xy", "x" added on a capture), as it places them when selected.
	static string Targets(string piece)
	{
		// Old markers are destroyed and waited on, since Unity destroys at frame end, so only this
		// piece's markers are counted.
		foreach (GameObject m in GameObject.FindGameObjectsWithTag("select"))
		{
			Object.Destroy(m);
		}
		Wait(0.02f);
		GameObject.Find(piece + "(Clone)").SendMessage("xet_select_ht", 0);
		// Each marker reads as its integer x then y, with x added when its name starts acct, a
		// capture; sorted so the string is fixed. E.g. xe_1 on 0,0 with its own chot on 0,3 and
		// xe_den_1 on 2,0 gives 01 02 10 20x.
		return string.Join(" ", GameObject.FindGameObjectsWithTag("select")
			.Select(m => (int)m.transform.position.x + "" + (int)m.transform.position.y + (m.name.StartsWith("acct") ? "x" : "")).OrderBy(s => s));
	}

	// A move as it arrives from the room (the move RPC), then the frame that checks it.
	static void Move(int x1, int y1, int x2, int y2)
	{
		Engine.Call(mc, "di_quan_rpc", x1, y1, x2, y2, -1);
		// The wait lets the frame that checks the move run.
		Wait(0.04f);
	}

	static bool Check() => GameObject.Find("chieu(Clone)") != null;

	// Another player logs in and comes into this player's room from the lobby's room list.
	Peer Join(string name)
	{
		int n = PhotonNetwork.playerList.Length;
		Peer p = StartPeer("Login");
		p.Send("type ten " + name, "press dangnhap");
		Assert.True(p.Sees("phong/phong(Clone)", 30));
		p.Send("press Menu/Phong/danhsach/phong/phong(Clone)");
		Assert.True(Until(() => PhotonNetwork.playerList.Length > n, 20));
		// Only the first joiner (n is 1) is awaited at the ready panel; a later one joins a room
		// of two, as the watcher in the spectator tests does.
		Assert.True(n > 1 || p.Sees("Canvas/sansang", 20));
		return p;
	}

	// Both players press ready: the pieces are placed and the clock starts.
	static void Ready(Peer p)
	{
		Do("press Canvas/sansang/san_sang");
		p.Send("press Canvas/sansang/san_sang");
		// clock_giam_while turns true once both are ready and the game runs.
		Assert.True(Until(() => mc.clock_giam_while, 20));
	}

	// A move by clicks: red here (this player, the master), black on the other player's screen.
	static void Red(int x1, int y1, int x2, int y2)
	{
		Do("click " + x1 + " " + y1);
		Wait(0.1f);
		Do("click " + x2 + " " + y2);
		// luoc_di false: the move was taken and the turn passed to black.
		Assert.True(Until(() => !mc.luoc_di, 2));
		Wait(0.1f);
	}

	static void Black(Peer p, int x1, int y1, int x2, int y2)
	{
		// The first wait lets the peer's board take red's move before it clicks.
		p.Send("wait 0.5", "click " + x1 + " " + y1, "wait 0.3", "click " + x2 + " " + y2);
		Assert.True(Until(() => mc.luoc_di, 10));
	}

	/// <summary>
	/// Pieces whose names contain den carry the oject_den tag, the rest Player; At("vua_den", 4, 9)
	/// is vua_den(Clone) [oject_den] (4.00, 9.00, 0.00).
	/// </summary>
	static string At(string piece, int x, int y) => piece + "(Clone) [" + (piece.Contains("den") ? "oject_den" : "Player") + "] (" + x + ".00, " + y + ".00, 0.00)";

	/// <summary>
	/// Unlike the card tests' Text, a missing object throws here.
	/// </summary>
	static string Text(string path) => GameObject.Find(path).GetComponent<Text>().text;

	static WorkerInGame W => GameObject.Find("Scripts").GetComponent<WorkerInGame>();

	[Fact]
	public void ChariotsHorsesCannonsAndSoldiersReachTheirSquaresAndCaptureOnlyTheOtherSide()
	{
		Enter("201");
		Board("xe_1,0,0:chot_1,0,3:xe_den_1,2,0:");
		Assert.Equal("01 02 10 20x", Targets("xe_1"));
		Board("ma_1,4,4:chot_1,4,5:ma_den_1,6,5:");
		// Own chot on 4,5 blocks the leg toward 36 and 56; ma_den_1 on 6,5 is a capture.
		Assert.Equal("23 25 32 52 63 65x", Targets("ma_1"));
		Board("ma_1,1,0:chot_1,1,1:ma_den_1,3,1:");
		// With the leg on 1,1 blocked only 31 remains, a capture.
		Assert.Equal("31x", Targets("ma_1"));
		Board("Phao_1,1,2:chot_1,1,5:ma_den_1,1,7:xe_den_1,1,8:tuong_den_1,3,2:");
		// The cannon slides to empty squares (13, 14 up to its screen) and captures only over one
		// screen: chot_1 on 1,5 screens 17x and 1,8 is out of reach; tuong_den_1 on 3,2 has no
		// screen, so 22 stops short of it.
		Assert.Equal("02 10 11 13 14 17x 22", Targets("Phao_1"));
		Board("chot_1,0,3:chot_2,4,5:chot_den_1,5,5:");
		// A soldier on its own side moves only forward; chot_2 on 4,5 also reaches 35 sideways and
		// captures on 55. chot_den_1 moves down to 54.
		Assert.Equal("04", Targets("chot_1"));
		Assert.Equal("35 46 55x", Targets("chot_2"));
		Assert.Equal("54", Targets("chot_den_1"));
	}

	[Fact]
	public void ElephantsStayOnTheirSideAndAdvisorsAndKingsInThePalace()
	{
		Enter("202", "coup");
		Board("tuong_1,2,4:tuong_2,6,0:si_1,7,1:si_2,4,1:si_den_1,4,8:");
		Assert.Equal("02 42", Targets("tuong_1"));
		// tuong_2 on 6,0 loses 82 because si_1 on 7,1 sits between.
		Assert.Equal("42", Targets("tuong_2"));
		Assert.Equal("30 32 50 52", Targets("si_2"));
		Assert.Equal("37 39 57 59", Targets("si_den_1"));
		Board("lat_si_do_6,4,5:");
		// lat_si_do_6 is not held to the palace: on 4,5 it reaches all four diagonals.
		Assert.Equal("34 36 54 56", Targets("lat_si_do_6"));
		Board("vua_do,3,2:vua_den,5,7:");
		// From 3,2 the king's squares 22 and 33 lie outside the palace.
		Assert.Equal("31 42", Targets("vua_do"));
		Assert.Equal("47 58", Targets("vua_den"));
	}

	[Fact]
	public void AMoveOntoTheKingsLineShowsCheckAndAMoveLeavingTheOwnKingAttackedIsRefused()
	{
		Enter("203");
		Board("vua_do,4,0:vua_den,3,9:xe_1,0,5:");
		Move(0, 5, 1, 5);
		Assert.False(Check());
		Move(1, 5, 3, 5);
		Assert.True(Check());
		// The move is kept: chuoi has the rook on 3,5.
		Assert.Equal("vua_do,4,0:vua_den,3,9:xe_1,3,5:", mc.chuoi);
		// By 2.4 later the indicator is gone.
		Wait(2.4f);
		Assert.False(Check());

		// Clicked by red: opening the file between the kings, then leaving a check unanswered, are refused;
		// blocking the check is played.
		foreach (string di in new[] { "vua_do,4,0:vua_den,4,9:xe_1,4,5:|4 5|0 5", "vua_do,4,0:vua_den,3,9:xe_den_1,4,8:xe_1,0,5:|0 5|0 6" })
		{
			// First case: xe_1 on 4,5 is the only piece between the kings; second: xe_den_1 on 4,8
			// checks the red king and 0,6 doesn't block it.
			string chuoi = di.Split('|')[0];
			Board(chuoi);
			// Makes it red's turn so the clicks are taken.
			mc.luoc_di = mc.co_do = true;
			Do("click " + di.Split('|')[1]);
			Wait(0.1f);
			Do("click " + di.Split('|')[2]);
			Wait(0.1f);
			// Refused: still red's turn, position and rook unchanged.
			Assert.True(mc.luoc_di);
			Assert.Equal(chuoi, mc.chuoi);
			Assert.NotNull(GameObject.Find("xe_1(Clone)"));
		}
		// 4,5 blocks the check on file 4, so it is played.
		Red(0, 5, 4, 5);
		Assert.Equal("vua_do,4,0:vua_den,3,9:xe_den_1,4,8:xe_1,4,5:", mc.chuoi);
	}

	[Fact]
	public void CheckmateOnlyWhenNoMoveOfThePieceOrTheKingGetsOutOfCheck()
	{
		Enter("204");
		Board("vua_do,4,0:vua_den,3,9:xe_den_1,0,1:xe_den_2,8,5:xe_1,8,3:");
		// xe_den_2 to 8,0 checks along rank 0, but red's xe_1 on 8,3 can take it: no mate, red
		// keeps the turn.
		Move(8, 5, 8, 0);
		Assert.True(Check());
		Assert.False(mc.bi_all);
		Assert.True(mc.luoc_di);
		// Without it, xe_den_1 holds rank 1 so the king has no square: bi_all set, the turn ends.
		Board("vua_do,4,0:vua_den,3,9:xe_den_1,0,1:xe_den_2,8,5:");
		Move(8, 5, 8, 0);
		Assert.True(mc.bi_all);
		Assert.False(mc.luoc_di);
	}

	[Fact]
	public void EnteringSeatsBothPlayersWithTheirAccountsAndTurnsTheBoardForTheSecond()
	{
		Enter("211");
		Peer p = Join("212");
		// The joiner's account fills the second seat: coins, name and record.
		Assert.True(Until(() => Text("Canvas/avata_nguoi2/coins2") == "$:10000", 10));
		Assert.Equal("212", Text("Canvas/avata_nguoi2/tenphai"));
		Assert.Equal("Thắng: 0\nThua: 0\nHòa: 0", Text("Canvas/avata_nguoi2/tt_hoa2"));
		// The second player's board is turned, as the hinh_nen position shows.
		Assert.True(p.Sees("hinh_nen (4.38, 4.87, 0.80)"));
		Assert.True(p.Sees("tenphai (0.00, 0.00, 0.00) text=\"211\""));
	}

	[Fact]
	public void BothReadyPlaceThePiecesOnBothBoardsStartTheClockAndShowBatdau()
	{
		Enter("213");
		Peer p = Join("214");
		Ready(p);
		Assert.NotNull(GameObject.Find("Canvas/batdau"));
		// All 32 pieces stand, red tagged Player and black oject_den.
		Assert.Equal(32, GameObject.FindGameObjectsWithTag("Player").Length + GameObject.FindGameObjectsWithTag("oject_den").Length);
		Wait(1f);
		// A second in, the clock's fill has begun to fall but is far from empty.
		Assert.InRange(mc.cooldown2.GetComponent<Image>().fillAmount, 0.9f, 0.999f);
		Assert.True(p.Sees(At("vua_den", 4, 9)));
	}

	[Fact]
	public void ABetAboveThePlayersCoinsIsRefused()
	{
		Enter("215", cuoc: "20000");
		// Waits for the coins to be loaded before pressing ready.
		Assert.True(Until(() => GameObject.Find("Scripts").GetComponent<WorkerInGame>().coins_local > 0));
		Do("press Canvas/sansang/san_sang");
		Assert.NotNull(GameObject.Find("Canvas/thongbao_coins"));
		Assert.Null(GameObject.Find("Canvas/san_sang_local"));
	}

	[Fact]
	public void AGameIsPlayedToCheckmateOnBothBoardsAndTheSpectatorsAndTheResultIsPosted()
	{
		Enter("216");
		Peer p = Join("217");
		Ready(p);
		// A fixed line: red's cannon goes to 4,2, then takes chot_den_3 on 4,6, and Phao_2 to 4,4
		// ends it in mate.
		Red(1, 2, 4, 2);
		Assert.True(p.Sees(At("Phao_1", 4, 2)));
		Black(p, 2, 9, 0, 7);
		Red(4, 2, 4, 6);
		// A third player joins mid-game and watches.
		Peer s = Join("218");
		// The piece taken on 4,6 is gone within a few seconds.
		Assert.True(Until(() => GameObject.Find("chot_den_3(Clone)") == null, 4));
		Assert.True(s.Sees(At("Phao_1", 4, 6)));
		Assert.Contains("218:đang xem", Text("Canvas/Chat/khung"));
		Black(p, 6, 9, 8, 7);
		Red(4, 6, 4, 7);
		Black(p, 0, 6, 0, 5);
		Red(7, 2, 7, 4);
		Black(p, 8, 6, 8, 5);
		Red(7, 4, 4, 4);
		Assert.True(Check());
		Assert.True(s.Sees(At("Phao_2", 4, 4)));
		Assert.True(Until(() => GameObject.Find("Canvas/thang_fx") != null, 5));
		Assert.True(s.Sees("Thua"));
		// The winner gains the 100 bet: $:10100.
		Assert.True(Until(() => Text("Canvas/coins") == "$:10100", 10));
	}

	[Fact]
	public void TheClockRunningOutLosesTheGame()
	{
		// A clock of 0.05 runs out within the wait; this player, red, loses.
		Enter("219", thoigian: "0.05");
		Peer p = Join("220");
		Ready(p);
		Assert.True(Until(() => GameObject.Find("Canvas/thua_fx") != null, 8));
		Assert.True(p.Sees("Canvas/thang_fx"));
		Assert.True(p.Sees("thoigian2 (0.00, 0.00, 0.00) text=\"0:00\""));
	}

	[Fact]
	public void ResigningPostsTheLossAndANewGameCanStartAfterTwoSeconds()
	{
		Enter("221");
		Peer p = Join("222");
		Ready(p);
		Do("press Canvas/nut/xin_thua");
		Assert.True(p.Sees("Canvas/thang_fx"));
		// The ready panel is back and the board string empty for a new game.
		Assert.True(Until(() => GameObject.Find("Canvas/sansang") != null && mc.chuoi == "", 4));
		// The resigner pays the bet: 9900 here, 10100 for the other.
		Assert.True(Until(() => Text("Canvas/coins") == "$:9900", 10));
		Assert.True(p.Sees("Canvas/coins (0.00, 0.00, 0.00) text=\"$:10100\""));
	}

	[Fact]
	public void ADrawOfferIsRefusedThenAcceptedAndPostedForBothAndNeverShownToASpectator()
	{
		Enter("223");
		Peer p = Join("224");
		Ready(p);
		Peer s = Join("236");
		Red(0, 3, 0, 4);
		Black(p, 0, 6, 0, 5);
		Red(8, 3, 8, 4);
		Do("press Canvas/nut/cau_hoa");
		Assert.True(p.Sees("Canvas/hoa/huy"));
		p.Send("press Canvas/hoa/huy");
		// The refused offer shows khong_hoa here, which hides itself by 1.6 later.
		Assert.True(Until(() => GameObject.Find("Canvas/khong_hoa") != null, 5));
		Wait(1.6f);
		Assert.Null(GameObject.Find("Canvas/khong_hoa"));
		Black(p, 8, 6, 8, 5);
		Red(2, 3, 2, 4);
		Black(p, 2, 6, 2, 5);
		Red(6, 3, 6, 4);
		Do("press Canvas/nut/cau_hoa");
		Assert.True(p.Sees("Canvas/hoa/dongy"));
		Assert.True(s.Sees("Canvas/roiphong"));
		// The spectator's screen is up, yet no output of its names the hoa panel.
		Assert.DoesNotContain("Canvas/hoa/", s.Output);
		p.Send("press Canvas/hoa/dongy");
		Assert.True(Until(() => GameObject.Find("Canvas/hoa_text") != null, 5));
		// The draw is counted: the record ends Hòa: 1.
		Assert.True(Until(() => W.tt_hoa.GetComponent<Text>().text.EndsWith("Hòa: 1"), 10));
	}

	[Fact]
	public void PressingDoiMakesThePresserTheSharedViewsOwner()
	{
		Enter("237");
		Peer p = Join("238");
		PhotonView view = GameObject.Find("goc_nhin").GetComponent<PhotonView>();
		// goc_nhin is a scene view: owner 0 until someone takes it.
		Assert.Equal(0, view.ownerId);
		p.Send("press Canvas/doi");
		// The peer's press takes it over for actor 2, the room's second player.
		Assert.True(Until(() => view.ownerId == 2, 10));
		Do("press Canvas/doi");
		// No wait: RequestOwnership takes the view over at once on the presser's client.
		Assert.Equal(1, view.ownerId);
	}

	[Fact]
	public void TheMasterKicksTheOtherPlayerBackToTheMenuBeforeAGame()
	{
		Enter("225");
		Peer p = Join("226");
		Do("press Canvas/nut/duoi");
		Assert.True(p.Sees("Bạn đã bị đuổi", 20));
		// Only the master is left in the room.
		Assert.Single(PhotonNetwork.playerList);
	}

	[Fact]
	public void TheSettingsPanelSetsEachButtonsSpriteAndNoticesHideThemselves()
	{
		Enter("227");
		Do("press Canvas/seting");
		string s = Do("show Canvas/nut");
		foreach (string b in new[] { "cau_hoa hoa_an", "xin_thua thua_an", "duoi duoi_hien", "ketban ketban_an" })
		{
			// Each button with its sprite, e.g. cau_hoa with hoa_an, in the show line form.
			Assert.Contains(b.Replace(" ", " (0.00, 0.00, 0.00) button image="), s);
		}
		Assert.False(GameObject.Find("Canvas/cuoc_main").GetComponent<_2dxFX_Frozen>().enabled);
		Assert.NotNull(GameObject.Find("Canvas/tuychinh"));
		// The settings panel replaces the ready panel while open; closing brings it back.
		Assert.Null(GameObject.Find("Canvas/sansang"));
		Do("press Canvas/tuychinh/dong");
		Assert.Null(GameObject.Find("Canvas/tuychinh"));
		Assert.NotNull(GameObject.Find("Canvas/sansang"));
		GameObject fale = GameObject.Find("Canvas").transform.Find("duoi_fale").gameObject;
		fale.SetActive(true);
		// duoi_fale hides itself between 1.6 and 1.8 after being shown.
		Wait(1.6f);
		Assert.True(fale.activeSelf);
		Wait(0.2f);
		Assert.False(fale.activeSelf);
	}

	[Fact]
	public void SwitchingTo3DRebuildsTheBoardIn3DAndACapturedPieceFliesOff()
	{
		Enter("228");
		Board("vua_do,4,0:vua_den,3,9:xe_1,3,5:ma_den_1,3,7:");
		Do("press Canvas/seting");
		Do("press Canvas/tuychinh/doi3d");
		Wait(1.2f);
		// The choice is saved as the string true and the button now offers 2D.
		Assert.Equal("true", PlayerPrefs.GetString("3d"));
		Assert.Equal("2D", Text("Canvas/tuychinh/doi3d/loai"));
		Assert.NotNull(GameObject.Find("banco_3d"));
		Assert.NotNull(GameObject.Find("xe_1(Clone)").GetComponent<click_light_3d>());
		GameObject ma = GameObject.Find("ma_den_1(Clone)");
		// Black's pieces are turned 180 about z in 3D.
		Assert.Equal(180, Mathf.RoundToInt(ma.transform.eulerAngles.z));
		Move(3, 5, 3, 7);
		Wait(1f);
		// The taken piece lifts off, z below -1, before being destroyed.
		Assert.True(ma.transform.position.z < -1f);
		Assert.True(Until(() => ma == null, 4));
		Assert.Equal("vua_do,4,0:vua_den,3,9:xe_1,3,7:", mc.chuoi);
	}

	[Fact]
	public void ChatReachesThePlayersAndTheFriendsListsShowTheOther()
	{
		Enter("229");
		Peer p = Join("230");
		p.Send("type Canvas/Chat/noidung xin chao", "press Canvas/Chat/gui");
		// The peer's chat shows here as name:message.
		Assert.True(Until(() => Text("Canvas/Chat/khung").Contains("230:xin chao"), 10));
		Do("press Canvas/nut/ketban");
		Assert.True(Until(() => GameObject.Find("Canvas/ketban/ds/banbe(Clone)/fullname") != null, 10));
		Assert.Equal("230", Text("Canvas/ketban/ds/banbe(Clone)/fullname"));
		Do("press Canvas/nguoichoi/xem");
		Assert.True(Until(() => GameObject.Find("Canvas/nguoichoi/ds/banbe(Clone)/thongtin") != null, 10));
		// The players list shows the peer's name, record and coins.
		Assert.Equal("230\nThắng:0Thua:0Hòa:0\nCoins:10000", Text("Canvas/nguoichoi/ds/banbe(Clone)/thongtin"));
	}

	[Fact]
	public void TheOpponentLeavingMidGameMakesThePlayerWinAndTheLeaverIsBackInTheMenu()
	{
		Enter("231");
		Peer p = Join("232");
		Ready(p);
		p.Send("press Canvas/roiphong");
		Assert.True(Until(() => GameObject.Find("Canvas/thang_fx") != null, 10));
		Assert.True(p.Sees("Menu/Phong"));
		// The one who stays gains the bet: $:10100.
		Assert.True(Until(() => Text("Canvas/coins") == "$:10100", 10));
	}

	[Fact]
	public void ARevealPicksEachOfASidesFifteenPiecesOnceAndANewGameClearsThePicks()
	{
		Enter("235", "coup");
		var rd = mc.GetComponent<cai_dat_up_radom>();
		for (int i = 0; i < 15; i++)
		{
			rd.get_radomtemp_den();
			// Fifteen picks laid on rows 5 and 6: i % 9 and 5 + i / 9 give nine, then six.
			rd.caidat_up_den(i % 9, 5 + i / 9, rd.tem_den);
		}
		Assert.Equal(15, rd.list_den.Distinct().Count());
		string kinds = string.Concat(rd.list_den.Select(i => rd.co_den[i].name[4]).OrderBy(c => c));
		// Sorted, the picks' name[4] letters are five c and two each of m, p, s, t, x: no piece of
		// the side picked twice.
		Assert.Equal("cccccmmppssttxx", kinds);
		mc.ban_moi();
		// ban_moi empties the picks for a new game.
		Assert.Empty(rd.list_den);
	}

	[Fact]
	public void ACoupGameStartsFaceDownAndAFirstMoveRevealsTheSamePieceOnBothBoards()
	{
		Enter("233", "coup");
		Peer p = Join("234");
		Ready(p);
		// 30 of the 32 pieces start face-down with detroy_up; vua_den stands on 4,9.
		Assert.Equal(30, GameObject.FindGameObjectsWithTag("Player").Concat(GameObject.FindGameObjectsWithTag("oject_den")).Count(g => g.GetComponent<detroy_up>()));
		Assert.True(p.Sees(At("up_xe_do_1", 0, 0)));
		Assert.True(p.Sees(At("vua_den", 4, 9)));
		Red(1, 2, 1, 1);
		// The moved piece is revealed under a lat_ name, read from chuoi at 1,1; the peer shows
		// the same name there.
		string ten = mc.chuoi.Split(':').First(q => q.EndsWith(",1,1")).Split(',')[0];
		Assert.StartsWith("lat_", ten);
		Assert.True(p.Sees(At(ten, 1, 1)));
		Black(p, 1, 7, 1, 8);
		Assert.StartsWith("lat_", mc.chuoi.Split(':').First(q => q.EndsWith(",1,8")));
		Do("click 1 1");
		Wait(0.1f);
		// A click on the piece places markers; the first one is a legal target.
		Vector3 to = GameObject.FindGameObjectsWithTag("select")[0].transform.position;
		Red(1, 1, (int)to.x, (int)to.y);
		Assert.True(p.Sees(At(ten, (int)to.x, (int)to.y)));
		Do("press Canvas/nut/xin_thua");
		Assert.True(p.Sees("Canvas/thang_fx"));
	}
}
