// The menu's screens, each job as a player goes through it, on the game web server's stand-in: a card top-up
// (billing: always unpaid) and an invitation (Facebook: cancelled), exchanging coins for a card, the payment
// history, the news board and mail between two players, the music, and the menu's panels.
using System;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	public override void Dispose()
	{
		// Environment variables are process-wide, so START_COINS is cleared here to keep a 30000
		// start from the coin tests out of later tests. This happens before the base Dispose stops
		// the peers and resets the engine.
		Environment.SetEnvironmentVariable("START_COINS", null);
		base.Dispose();
	}

	/// <summary>
	/// Repeats show for up to Until's default 10 s and returns false on timeout, which the callers'
	/// Assert.True turns into a failure.
	/// </summary>
	static bool Shows(string text) => Until(() => Do("show").Contains(text));

	// Opens the menu's coin buttons, then the screen.
	static void Open(string screen)
	{
		// The 0.4 s wait lets the coin buttons open before the screen's button is pressed; for
		// example, Open("napcoins") presses "monapcoins".
		Do("press muacoins");
		Wait(0.4f);
		Do("press mo" + screen);
	}

	[Fact]
	public void APostAndAMailReachTheOtherPlayer()
	{
		// Binh runs in his own process and logs in by typed commands that run in the order given;
		// StartPeer switches this player to real time.
		var binh = StartPeer();
		binh.Send("type ten Binh", "press dangnhap", "wait 5", "press tintuc", "wait 0.5", "press soantin", "type soan/noidung Toi choi",
			"press dang");
		Assert.True(binh.Sees("tin(Clone)/noidung (0.00, 0.00, 0.00) text=\"Toi choi\""));
		// An logs in only after Binh's post is seen, so that pressing tai loads it.
		Login("An");
		Do("press tintuc");
		Wait(0.4f);
		Do("press tai");
		Assert.True(Shows("text=\"Toi choi\""));
		Wait(0.1f);
		Do("press tin(Clone)/traloi");
		// Replying opens the poster's details: his wins, losses and draws, and his 10000 coins.
		Assert.True(Shows("text=\"Binh\\nThắng:0Thua:0Hòa:0\\nCoins:10000\""));
		Do("type chitiet/thu Vao phong di");
		Do("press chitiet/gui");
		Do("press chitiet/dong");
		Wait(0.4f);
		// Posting an empty body adds no post under An's name.
		Do("press soantin");
		Do("press dang");
		Wait(0.5f);
		Assert.DoesNotContain("text=\"An\"", Do("show OjectDang_tin"));
		Do("type soan/noidung Ai choi co tuong");
		Do("press dang");
		Assert.True(Shows("tin(Clone)/noidung (0.00, 0.00, 0.00) text=\"Ai choi co tuong\""));
		binh.Send("press tai");
		Assert.True(binh.Sees("tin(Clone)/noidung (0.00, 0.00, 0.00) text=\"Ai choi co tuong\""));
		binh.Send("press OjectDang_tin/thoat", "wait 0.5", "press muacoins", "wait 0.5", "press molichsu", "press Lichsu/trove");
		// Binh's mail counter reads 1 once An's mail has arrived, checked after he passes through
		// the history screen and back.
		Assert.True(binh.Sees("mail/somail (0.00, 0.00, 0.00) text=\"1\""));
	}

	[Fact]
	public void ACardTopUpIsRefusedAndAnInvitationAddsNothing()
	{
		Login("An");
		Open("napcoins");
		Do("press Napcoins/viettel");
		Do("type Napcoins/pin 123456789");
		Do("press Napcoins/thanhtoan");
		Wait(1f);
		// With a pin but no serial, pressing pay shows no notice even after 1 s.
		Assert.Null(GameObject.Find("thongbao/noidung"));
		Do("type Napcoins/seri 987654321");
		Do("press Napcoins/thanhtoan");
		// With both fields filled, the balance stays at 10000 and the screen reports the failure.
		Assert.True(Shows("Napcoins/coins (0.00, 0.00, 0.00) text=\"10000\""));
		Assert.Contains("không thành công", Do("show"));
		Do("press Napcoins/gioithieu");
		Wait(1f);
		// The invitation stores nothing under saveidk, and the server still reports 10000 coins
		// for An.
		Assert.Equal("", PlayerPrefs.GetString("saveidk"));
		Assert.StartsWith("An,10000,", Get("getinfo3.php", "name", "An"));
	}

	[Fact]
	public void CoinsAreExchangedForACardOnlyWhenTheBalanceAllows()
	{
		// This is set before Login, so An's account starts with 30000 coins instead of 10000.
		Environment.SetEnvironmentVariable("START_COINS", "30000");
		Login("An");
		Open("napcoins");
		Do("press Napcoins/doithe");
		// The exchange preview works out 30000 − 20000 = 10000.
		Assert.True(Shows("text=\"Bạn có: 30000\\nĐổi 20000 coins\\nCòn Lại: 10000 coins\""));
		Do("press Napcoins/viettel");
		Do("press doithe/dongydoi");
		Assert.True(Shows("Napcoins/coins (0.00, 0.00, 0.00) text=\"10000\""));
		Assert.Contains("text=\"Yêu cầu đổi thẻ đã được ghi nhận\"", Do("show"));
		// After one exchange, the remaining 10000 is under the 20000 price, so the confirm button
		// goes away and reopening the exchange refuses.
		Assert.True(Shows("text=\"Bạn không đủ coins để tiếp tục đổi\""));
		Assert.DoesNotContain("doithe/dongydoi", Do("show"));
		Do("press Napcoins/doithe");
		Assert.True(Shows("text=\"Bạn không đủ coins để đổi\""));
		Do("press dongnapcoins");
		Do("press modoithuong");
		Assert.True(Shows("Doithuong/coins (0.00, 0.00, 0.00) text=\"10000\""));
		Do("press Doithuong/vina");
		Do("press Doithuong/xacnhan/dongy");
		// The reward screen refuses at 10000 too, and the server query confirms that no coins
		// moved.
		Assert.True(Shows("Doithuong/thongbao/noidung (0.00, 0.00, 0.00) text=\"Bạn không đủ coins để đổi\""));
		Assert.StartsWith("An,10000,", Get("getinfo3.php", "name", "An"));
	}

	[Fact]
	public void TheHistoryListsARewardAndItsBackButtonReturnsToTheMenu()
	{
		Environment.SetEnvironmentVariable("START_COINS", "30000");
		Login("An");
		Open("doithuong");
		Assert.True(Shows("Doithuong/coins (0.00, 0.00, 0.00) text=\"30000\""));
		Do("press Doithuong/viettel");
		Do("press Doithuong/xacnhan/dongy");
		Assert.True(Shows("Doithuong/coins (0.00, 0.00, 0.00) text=\"10000\""));
		Do("press dongdoithuong");
		Do("press molichsu");
		// The history lists the 20000 Viettel reward, and its back button loads DemoWorker-Scene
		// with the balance of 10000.
		Assert.True(Shows("Viettel: 20000"));
		Do("press Lichsu/trove");
		Assert.True(Until(() => Application.loadedLevelName == "DemoWorker-Scene"));
		Assert.True(Shows("Thongtin/coins (0.00, 0.00, 0.00) text=\"10000\""));
	}

	[Fact]
	public void TheMusicStartsAfterThreeSecondsAndItsSwitchesStopItAndAreKept()
	{
		Login("An");
		AudioSource nen = GameObject.Find("Nhacnen").GetComponent<AudioSource>(), nhac = GameObject.Find("Nhac").GetComponent<AudioSource>();
		// Neither track plays at login; Shows and Until then wait for each to start.
		Assert.False(nen.isPlaying);
		Assert.True(Shows("Nhacnen (0.00, 0.00, 0.00) playing=nhacnen"));
		Assert.True(Until(() => nhac.isPlaying));
		Do("press Nhac/tatmo");
		Wait(0.1f);
		Assert.False(nhac.isPlaying);
		Do("press Nhac/tatmo");
		Assert.True(Until(() => nhac.isPlaying));
		Do("press Nhacnen/tatmo");
		Assert.False(nen.isPlaying);
		// The switch is stored as "1" under nhacnen. After menugame reloads and 3.5 s pass, the
		// track stays off and the switch label reads "Mở" until it is pressed.
		Assert.Equal("1", PlayerPrefs.GetString("nhacnen"));
		Engine.LoadScene("menugame");
		Wait(3.5f);
		Assert.Contains("Nhacnen/tatmo/tatmo (0.00, 0.00, 0.00) text=\"Mở\"", Do("show"));
		Assert.DoesNotContain("playing=nhacnen", Do("show"));
		Do("press Nhacnen/tatmo");
		Assert.Contains("playing=nhacnen", Do("show"));
	}

	[Fact]
	public void TheMenuPanelsSwapAndTheTextsFade()
	{
		Login("An");
		Do("press tintuc");
		Wait(0.2f);
		// At 0.2 s the post panel is not yet shown, and by 0.4 s the Morong/ds list has gone.
		Assert.DoesNotContain("OjectDang_tin", Do("show"));
		Wait(0.2f);
		Assert.DoesNotContain("Morong/ds", Do("show"));
		Do("press soantin");
		Do("type soan/noidung Ai choi");
		Do("press dang");
		Assert.True(Shows("tin(Clone)"));
		Do("press OjectDang_tin/thoat");
		// Leaving removes the posts within 0.1 s, but the panel itself lingers until 0.4 s.
		Wait(0.1f);
		Assert.DoesNotContain("tin(Clone)", Do("show"));
		Assert.Contains("OjectDang_tin", Do("show"));
		Wait(0.3f);
		Assert.DoesNotContain("OjectDang_tin", Do("show"));
		Do("press muacoins");
		Wait(0.4f);
		Do("press trolai");
		Wait(0.4f);
		Assert.Contains("Morong/ds/muacoins", Do("show"));
		Assert.DoesNotContain("molichsu", Do("show"));
		Do("press Huongdan/mo");
		Assert.Contains("Huongdan/noidung", Do("show"));
		Do("press Huongdan/noidung/dong");
		Assert.DoesNotContain("Huongdan/noidung", Do("show"));
		Open("napcoins");
		Do("press Napcoins/doithe");
		Assert.True(Shows("text=\"Bạn không đủ coins để đổi\""));
		Do("press thongbao/dong");
		Wait(0.4f);
		Assert.DoesNotContain("thongbao/noidung", Do("show"));
		Do("press thangthua/xem");
		Assert.True(Shows("thangthua/thua (0.00, 0.00, 0.00) text=\"Thua\"\n"));
		// The result text fades until its alpha reaches 0.
		Assert.True(Until(() => GameObject.Find("thangthua/thua").GetComponent<UnityEngine.UI.Text>().color.a <= 0f));
	}

	/// <summary>
	/// Posts a one-field form straight to a server page, without the menu, and waits up to 10 s for
	/// the reply text.
	/// </summary>
	static string Get(string page, string field, string value)
	{
		var f = new WWWForm();
		f.AddField(field, value);
		var w = new WWW("http://gameserver.example/" + page, f);
		Until(() => w.isDone);
		return w.text;
	}
}
