// The card rooms: Tiến lên's play rules (kimetrabaitienlen), Bài cào's scoring (tinhdiemcao through
// maingamecao), then each room's jobs through its scene. This process is the room's creator (the master, "101");
// the other players ("102", "103": Bài cào names its cards after the player, so names are numbers) are example
// processes that log in and join the room from the lobby.
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives the card scenes as the master process and checks both the rule helpers, called directly,
/// and what each screen shows. Room and Join bring players into a room through menu presses; Deal
/// builds on them for the Bài cào round tests. Text, Cards, Peek and Names turn a screen or a deal
/// list into card object names, so assertions compare names rather than values. Peers are driven by
/// the command strings they are sent and observed through Output and Sees, and most waits poll with
/// Until and assert its result.
/// </summary>
public class CardTests : GameTest
{
	// This player logs in, makes a room of that type and bet from the menu and lands in its scene.
	static void Room(string loai, string cuoc = "100")
	{
		Login("101");
		Do("press taomoi");
		// The wait after taomoi lets the panel show before the type button (named as loai) and the
		// bet button (cuoc plus the bet, e.g. cuoc100) are pressed.
		Wait(0.4f);
		Do("press " + loai);
		Do("press cuoc" + cuoc);
		Do("press tao");
		// A loaded scene is not enough: the coins text must also be non-empty, so each test starts
		// with this player's coins shown.
		Assert.True(Until(() => Application.loadedLevelName == loai && Text("Canvas/coinslocal") != "", 20));
	}

	// Another player logs in and joins the room from the lobby's list.
	Peer Join(string name)
	{
		// The count the room must reach, one more than now: 2 when only the master is in, 3 for
		// the second Join of the deal test.
		int n = PhotonNetwork.playerList.Length + 1;
		Peer p = StartPeer();
		// The peer logs in, waits 4 for the lobby's list and presses the phong(Clone) entry, the
		// room Room made.
		p.Send("type ten " + name, "press dangnhap", "wait 4", "press phong(Clone)");
		Assert.True(Until(() => PhotonNetwork.playerList.Length == n, 30));
		return p;
	}

	static string Text(string path)
	{
		GameObject g = GameObject.Find(path);
		// A missing object reads as "" so Until conditions can poll before the scene is built;
		// otherwise a UI Text is read when present, else a TextMeshPro.
		return g == null ? "" : g.GetComponent<Text>() ? g.GetComponent<Text>().text : g.GetComponent<TextMeshPro>().text;
	}

	// The face-up cards in a `show` (left to right when they are on this screen).
	static List<string> Cards(string show) => show.Split('\n').Where(l => l.Contains("(Clone) [Player]") || l.Contains("(Clone) [Finish]")).Select(l => l.Split(' ')[0])
		.Where(n => n != "matsau(Clone)").OrderBy(n => GameObject.Find(n) ? GameObject.Find(n).transform.position.x : 0).ToList();

	static List<string> Peek(Peer p)
	{
		// Only output after this point is parsed, so cards from an earlier show don't count.
		int from = p.Output.Length;
		p.Send("show");
		// Waits for a full hand of 13, then 0.2 more; the result isn't asserted, so a short hand
		// shows up in the caller's comparison instead.
		Until(() => Cards(p.Output.Substring(from)).Count >= 13, 5);
		Wait(0.2f);
		return Cards(p.Output.Substring(from));
	}

	static caidatbai Bai => GameObject.Find("Caidatbai").GetComponent<caidatbai>();

	/// <summary>
	/// Deal lists start with a comma, e.g. ",24,28,32": Skip(1) drops the empty part before it, and
	/// each index becomes the name of Bai.la's card there plus (Clone), its object's name in the
	/// scene.
	/// </summary>
	static List<string> Names(string list) => list.Split(',').Skip(1).Select(i => Bai.la[int.Parse(i)].name + "(Clone)").ToList();

	// A play of card values (1 = 3bich .. 52 = 2co): its kind and highest value, or "" when it is no play.
	static string Play(params int[] v)
	{
		int giatri = 0;
		string tenkt = "";
		// kiemtradanhs fills kind and highest value through ref; values go four to a rank, so 12
		// and 9 are a pair (doi12) while 9 and 13 are no play.
		return new kimetrabaitienlen().kiemtradanhs(v.ToList(), ref giatri, ref tenkt) ? tenkt + giatri : "";
	}

	static bool Beats(int[] table, int[] play)
	{
		bool xet = false;
		// xet starts false and is whatever kiemtraan leaves in it through ref.
		new kimetrabaitienlen().kiemtraan(table.ToList(), play.ToList(), ref xet);
		return xet;
	}

	[Fact]
	public void TienLenPlaysAreSinglesSetsStraightsWithoutTwosAndConsecutivePairs()
	{
		Assert.Equal("don5", Play(5));
		Assert.Equal("doi12", Play(12, 9));
		Assert.Equal("", Play(9, 13));
		Assert.Equal("xamco3", Play(3, 1, 2));
		Assert.Equal("tuquy8", Play(5, 6, 7, 8));
		// 9, 14 and 17 fall in consecutive ranks (9..12, 13..16, 17..20), so in any order they are
		// a straight whose highest value is 17.
		Assert.Equal("sanh17", Play(17, 9, 14));
		Assert.Equal("sanh45", Play(33, 37, 41, 45, 29));
		Assert.Equal("", Play(9, 14, 21));
		// 41, 45, 49 would run king, ace, two: a straight with a two is no play.
		Assert.Equal("", Play(41, 45, 49));
		Assert.Equal("3doithong10", Play(1, 2, 5, 6, 9, 10));
		Assert.Equal("", Play(1, 2, 5, 6, 13, 14));
		Assert.Equal("4doithong14", Play(1, 2, 5, 6, 9, 10, 13, 14));
		// Pairs of twos, threes and fours don't wrap into consecutive pairs, with three or four
		// pairs.
		Assert.Equal("", Play(49, 50, 1, 2, 5, 6));
		Assert.Equal("", Play(49, 50, 1, 2, 5, 6, 9, 10));
		Assert.True(Beats(new[] { 5 }, new[] { 6 }));
		Assert.False(Beats(new[] { 6 }, new[] { 5 }));
		// A pair beats a lower pair: 13,14 over 9,12, one rank up.
		Assert.True(Beats(new[] { 9, 12 }, new[] { 13, 14 }));
		Assert.False(Beats(new[] { 13, 14 }, new[] { 9, 12 }));
		// A pair on a single is refused: the kinds differ.
		Assert.False(Beats(new[] { 5 }, new[] { 13, 14 }));
	}

	[Fact]
	public void BaiCaoScoresTheLastDigitAndTheDealerPaysOrTakesTheBet()
	{
		Room("cao");
		var mc = GameObject.Find("maingamecao").GetComponent<maingamecao>();
		mc.waitthoigiangiam();
		// la[] index = rank * 4 + suit, ranks 3 .. 10, j, q, k, ac, 2
		string Hand(params int[] la)
		{
			// Hand puts three la indices in list_sauchia and moall shows their score. E.g. 44, 48,
			// 0 are ranks 11, 12, 0 (index / 4): ace, two, three, 1 + 2 + 3 = 6, so 6nút.
			Bai.list_sauchia = la.ToList();
			mc.moall();
			return Text("Canvas/texmeslocal");
		}
		Assert.Equal("6nút", Hand(44, 48, 0));
		Assert.Equal("4nút", Hand(24, 20, 16));
		// 28, 32, 36 are ten, jack, queen, ten each, 30, last digit 0, bù; 8, 9, 40 below are
		// five, five, king, 20, bù as well.
		Assert.Equal("bù", Hand(28, 32, 36));
		Assert.Equal("bù", Hand(8, 9, 40));
		// Jack, queen, king together score 3cào rather than a digit.
		Assert.Equal("3cào", Hand(32, 36, 40));
		// The dealer (this player, the master) against a player on seat 1 who holds 9 points.
		GameObject.Find("Workingame").GetComponent<ingame>().item["102"] = 1;
		// Dealer's hand and the player's result: jack-queen-king (3cào) beats 9nút, -100;
		// eight-three-four (15, 5nút) loses to it, +100; nine-ten-ten is 9nút too, a draw, 0.
		foreach (var (dealer, result) in new[] { (new[] { 32, 36, 40 }, "-100"), (new[] { 20, 0, 4 }, "+100"), (new[] { 24, 29, 30 }, "0") })
		{
			Bai.list_sauchia = dealer.ToList();
			mc.kiemdauban();
			// The waits after kiemdauban and kiemtrabai give their frames time to run before the
			// next step reads their result.
			Wait(0.1f);
			// 102's cards, 24, 28, 32, are nine, ten, jack, 29, so the player shows 9nút in every
			// case.
			Engine.Call(mc, "kiemtrabai", 1, "102", ",24,28,32");
			Wait(0.5f);
			mc.name_sangsang = new List<string> { "101", "102" };
			Engine.Call(mc, "tinhdiem");
			Assert.Equal("9nút", mc.texmes2.GetComponent<TextMeshPro>().text);
			Assert.Equal(result, mc.text_avat1.GetComponent<Text>().text);
		}
	}

	[Fact]
	public void TienLenSeatsEachPlayerAtTheBottomWithNamesAndCoins()
	{
		Room("tienlen");
		Peer p = Join("102");
		Assert.True(Until(() => Text("Canvas/avata1/nav1") == "102" && Text("Canvas/avata1/coins1") == "10000"));
		// The other screen seats its viewer at the bottom: 102 sees itself in nameloc and the
		// master on avata3, while here 102 is on avata1.
		Assert.True(p.Sees("Canvas/nameloc (0.00, 0.00, 0.00) text=\"102\""));
		Assert.True(p.Sees("Canvas/avata3/nav3 (0.00, 0.00, 0.00) text=\"101\""));
	}

	[Fact]
	public void TienLenSendsAPlayerWithTooFewCoinsBackToTheMenu()
	{
		Room("tienlen", "1000");
		// The 1000 bet is refused for this player: the notice shows and the room is left.
		Assert.True(Until(() => Text("Menu/thongbao/noidung") == "Bạn không đủ coins", 10));
		Assert.Null(PhotonNetwork.room);
	}

	[Fact]
	public void TienLenDealsThirteenCardsFromOneDeckToThreePlayersAndSortsEachHand()
	{
		Room("tienlen");
		Peer p2 = Join("102"), p3 = Join("103");
		var mg = GameObject.Find("maingame").GetComponent<maingame>();
		Assert.True(Until(() => Text("Canvas/m_batdau").StartsWith("Sãn Sàng:")));
		Assert.True(Until(() => GameObject.Find("1021") && GameObject.Find("1031"), 30));
		// Each name_vasobai carries, after ';', a comma-led list of la indices as Names reads it.
		Assert.True(Until(() => mg.name_vasobai1 != "" && mg.name_vasobai2 != "" && mg.name_vasobai3 != "", 30));
		List<string> h1 = Names(mg.name_vasobai1.Split(';')[1]), h2 = Names(mg.name_vasobai2.Split(';')[1]), h3 = Names(mg.name_vasobai3.Split(';')[1]);
		// 39 distinct names over 3 hands of 13: no card was dealt twice.
		Assert.Equal(39, h1.Concat(h2).Concat(h3).Distinct().Count());
		List<string> mine = Cards(Do("show"));
		Assert.Equal(13, mine.Count);
		// Hand 1 is this player's; both sides are sorted by name since show orders by position.
		Assert.Equal(h1.OrderBy(n => n), mine.OrderBy(n => n));
		var values = mine.Select(n => GameObject.Find(n).GetComponent<animotorcrip>().giatri).ToList();
		// Left to right the giatri values ascend: the hand is sorted.
		Assert.Equal(values.OrderBy(v => v), values);
		Assert.Equal(h2.OrderBy(n => n), Peek(p2).OrderBy(n => n));
		Assert.Equal(h3.OrderBy(n => n), Peek(p3).OrderBy(n => n));
	}

	// A click on a card of this player's hand: it rises, or falls back.
	static void Click(string card)
	{
		Do(System.FormattableString.Invariant($"click {GameObject.Find(card).transform.position.x} 0.1"));
		Wait(0.3f);
	}

	[Fact]
	public void TienLenPlaysAValidSelectionThatBeatsTheTableOnEveryPlayersTable()
	{
		Room("tienlen");
		Peer p = Join("102");
		var mg = GameObject.Find("maingame").GetComponent<maingame>();
		Assert.True(Until(() => mg.name_vasobai1 != "" && mg.name_vasobai2 != "", 50));
		List<string> hand = Cards(Do("show"));
		int lowest = mg.name_vasobai2.Split(';')[1].Split(',').Skip(1).Select(int.Parse).Min();
		// The play below needs hand[11] above the other's lowest card value, so that card can't
		// beat it.
		Assert.True(lowest + 1 < GameObject.Find(hand[11]).GetComponent<animotorcrip>().giatri);

		// Two cards of different ranks are no play: they stay in the hand, raised.
		Click(hand[0]);
		Click(hand[12]);
		Do("press danh");
		Wait(1f);
		// Still tagged Player, so neither card left the hand; 0.25 is the raised height checked
		// next.
		Assert.Equal(new[] { "Player", "Player" }, new[] { GameObject.Find(hand[0]).tag, GameObject.Find(hand[12]).tag });
		Assert.Equal(0.25f, GameObject.Find(hand[12]).transform.position.y, 2);
		// Clicking both again lowers them before the single is chosen.
		Click(hand[0]);
		Click(hand[12]);

		// A single reaches both tables; the other's lowest card does not beat it and stays in that hand, a higher one does.
		Click(hand[11]);
		Do("press danh");
		// On the other screen the played card lies on the table at (0, 1, 0.28) as a Finish card.
		Assert.True(p.Sees(hand[11] + " [Finish] (0.00, 1.00, 0.28)"));
		// -1.4 is the leftmost card on the other screen, its lowest since hands are sorted.
		p.Send("click -1.4 0.1", "wait 0.3", "press danh", "wait 1");
		// Refused: the card is still in that hand, raised to 0.25.
		Assert.True(p.Sees(Bai.la[lowest].name + "(Clone) [Player] (-1.40, 0.25, 0.00)"));
		// The other's hand isn't shown here, so no object of that name exists.
		Assert.Null(GameObject.Find(Bai.la[lowest].name + "(Clone)"));
		Wait(1f);
		// This player then plays hand[12], above hand[11] in the sorted hand.
		Click(hand[12]);
		Do("press danh");
		Assert.True(p.Sees(hand[12] + " [Finish] (0.00, 1.00, 0.28)"));
	}

	[Fact]
	public void TienLenFreesTheSeatOfAPlayerWhoLeaves()
	{
		Room("tienlen");
		Peer p = Join("102");
		Assert.True(Until(() => Text("Canvas/avata1/nav1") == "102"));
		p.Send("press roiphong");
		Assert.True(Until(() => PhotonNetwork.playerList.Length == 1, 10));
		// The seat's avatar is removed rather than left with the old name.
		Assert.Null(GameObject.Find("Canvas/avata1"));
		Join("103");
		// The next joiner takes the freed seat 1.
		Assert.True(Until(() => Text("Canvas/avata1/nav1") == "103"));
	}

	[Fact]
	public void BaiCaoSeatsThePlayersAndMarksTheMasterAsDealer()
	{
		Room("cao");
		Peer p = Join("102");
		Assert.True(Until(() => Text("Canvas/avata1/nav1") == "102" && Text("Canvas/avata1/coins1") == "10000"));
		Assert.True(p.Sees("Canvas/avata1/nav1 (0.00, 0.00, 0.00) text=\"101\""));
		// On 102's screen the master is on avata1 and marked with the nhacai tag as dealer.
		Assert.True(p.Sees("Canvas/avata1/101master [nhacai] (0.00, 0.00, 0.00) image="));
	}

	[Fact]
	public void BaiCaoSendsAPlayerWithTooFewCoinsBackToTheMenu()
	{
		Room("cao", "5000");
		Assert.True(Until(() => Text("Menu/thongbao/noidung") == "Bạn không đủ coins", 10));
		Assert.Null(PhotonNetwork.room);
	}

	[Fact]
	public void BaiCaoAsksForTheCoinsAgainWhenTheWebServerDidNotAnswerAsTheRoomOpened()
	{
		Login("101");
		Do("press taomoi");
		Wait(0.4f);
		Do("press cao");
		Do("press cuoc5000");
		// Nothing answers the room's first requests.
		System.Environment.SetEnvironmentVariable("GAME_WEB_URL", "http://127.0.0.1:1");
		try
		{
			Do("press tao");
			Assert.True(Until(() => Application.loadedLevelName == "cao", 20));
			Wait(0.5f);
		}
		finally
		{
			System.Environment.SetEnvironmentVariable("GAME_WEB_URL", Web);
		}
		// Once the URL is back, the coins are asked for again and the 5000 bet is refused as with
		// a working server.
		Assert.True(Until(() => Text("Menu/thongbao/noidung") == "Bạn không đủ coins", 10));
		Assert.Null(PhotonNetwork.room);
	}

	// Two players until the cards are dealt: each has three face-down cards from one deck.
	Peer Deal()
	{
		Room("cao");
		Peer p = Join("102");
		Assert.True(Until(() => Text("Canvas/m_batdau").StartsWith("Sãn Sàng:")));
		// Card objects are named player plus 1..3, so 1013 and 1023 are each player's third card:
		// both hands are dealt.
		Assert.True(Until(() => GameObject.Find("1013") && GameObject.Find("1023"), 30));
		Wait(0.5f);
		return p;
	}

	[Fact]
	public void BaiCaoDealsThreeFaceDownCardsToEachPlayerInTheRound()
	{
		Peer p = Deal();
		Assert.Equal(new[] { "select", "select", "select" }, new[] { "1011", "1012", "1013" }.Select(n => GameObject.Find(n).tag));
		// This player's three cards lie 0.25 apart.
		Assert.Equal(new[] { -0.3, -0.05, 0.2 }, new[] { "1011", "1012", "1013" }.Select(n => System.Math.Round(GameObject.Find(n).transform.position.x, 2)));
		// The two hands' la index lists share no card.
		Assert.Empty(Bai.list_bai1.Split(',').Skip(1).Intersect(Bai.list_bai2.Split(',').Skip(1)));
		Assert.True(p.Sees("1013 [Player]"));
	}

	[Fact]
	public void BaiCaoTurnsAClickedCardForEveryoneAndTheRestAfterTheCountdown()
	{
		Peer p = Deal();
		List<string> mine = Names(Bai.list_bai1), theirs = Names(Bai.list_bai2);
		// A click at the first card's x turns it: 1011 goes and the real card stands at -0.3; the
		// others stay down until the countdown turns them, theirs[2] included.
		Do("click -0.3 0");
		Wait(0.1f);
		Assert.Null(GameObject.Find("1011"));
		Assert.Equal(-0.3f, GameObject.Find(mine[0]).transform.position.x, 3);
		Assert.True(p.Sees(mine[0] + " [Player]"));
		Assert.NotNull(GameObject.Find("1012"));
		Assert.True(Until(() => GameObject.Find("1012") == null && GameObject.Find(theirs[2]), 10));
		Assert.True(mine.Concat(theirs).All(n => GameObject.Find(n)));
	}

	[Fact]
	public void BaiCaoScoresEveryHandTheSameOnBothScreensMovesTheBetAndDealsAgain()
	{
		Peer p = Deal();
		Assert.True(Until(() => Text("Canvas/text_local") != "", 15));
		string dealer = Text("Canvas/text_local"), player = Text("Canvas/avata1/text_avat1"), points = Text("Canvas/texmeslocal");
		Assert.Contains(dealer, new[] { "+100", "-100", "0" });
		// The player's result is the dealer's negated: dealer +100 shows -100 on the seat.
		Assert.Equal(dealer == "0" ? "0" : (dealer[0] == '+' ? "-100" : "+100"), player);
		// The other screen shows each result from its own side: its text_local is the player's
		// result.
		Assert.True(p.Sees("Canvas/text_local (0.00, 0.00, 0.00) text=\"" + player + "\""));
		Assert.True(p.Sees("Canvas/avata1/texmes2 (0.00, 0.00, 0.00) text=\"" + points + "\""));
		// Coins move by the bet: dealer +100 gives 10100 here and 20000 - 10100 = 9900 there, the
		// total staying 20000.
		int coins = 10000 + (dealer == "0" ? 0 : int.Parse(dealer));
		Assert.True(Until(() => Text("Canvas/coinslocal") == coins.ToString(), 5));
		Assert.True(p.Sees("Canvas/coinslocal (0.00, 0.00, 0.00) text=\"" + (20000 - coins) + "\""));
		// The ready countdown starts again at 14 for the next deal.
		Assert.True(Until(() => Text("Canvas/m_batdau") == "Sãn Sàng:14", 10));
	}

	[Fact]
	public void BaiCaoPlayerLeavingTheRoundPaysFourBetsAndTheLoneTableClears()
	{
		Peer p = Deal();
		p.Send("press roiphong");
		// Leaving mid-round pays four bets: 10000 + 4 × 100 = 10400.
		Assert.True(Until(() => Text("Canvas/coinslocal") == "10400", 10));
		Assert.True(p.Sees("Menu/Lobby", 30));
		// With one player left no card remains, face-down (select) or turned (Player).
		Assert.Empty(GameObject.FindGameObjectsWithTag("select").Concat(GameObject.FindGameObjectsWithTag("Player")));
	}

	[Fact]
	public void BaiCaoLeaveButtonReturnsToTheMenu()
	{
		Room("cao");
		Do("press roiphong");
		// Both the scene change and leaving the room are waited for.
		Assert.True(Until(() => Application.loadedLevelName == "menugame" && PhotonNetwork.room == null, 5));
	}
}
