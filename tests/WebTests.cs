// Issue 4, accounts on the game web server's stand-in, reached through the menu's own screens: the news board
// and mail, a card top-up (billing: always unpaid), a reward taken from the balance and its payment history.
using System;
using UnityEngine;
using Xunit;

public class WebTests : GameTest
{
	public override void Dispose()
	{
		Environment.SetEnvironmentVariable("START_COINS", null);
		base.Dispose();
	}

	static bool Shows(string text) => Until(() => Do("show").Contains(text));

	[Fact]
	public void APostIsListedOnTheNewsBoardAndAMailToItsAuthorCountsAsUnread()
	{
		Login("An");
		Do("press OjectDang_tin/huongdan/soantin");
		Do("type OjectDang_tin/soan/noidung Ai choi co tuong");
		Do("press OjectDang_tin/soan/dang");
		Assert.True(Shows("tin(Clone)/noidung (0.00, 0.00, 0.00) text=\"Ai choi co tuong\""));
		Assert.Contains("tin(Clone)/ten (0.00, 0.00, 0.00) text=\"An\"", Do("show"));
		Wait(0.1f);
		Do("press tin(Clone)/traloi");
		Assert.True(Shows("Coins:10000"));
		Do("type OjectDang_tin/chitiet/thu Toi choi");
		Do("press OjectDang_tin/chitiet/gui");
		Wait(1f);
		Engine.LoadScene("menugame");
		Assert.True(Shows("mail/somail (0.00, 0.00, 0.00) text=\"1\""));
	}

	[Fact]
	public void ACardTopUpIsRefusedAndTheBalanceStays()
	{
		Login("An");
		Do("press monapcoins");
		Wait(0.1f);
		Do("press Napcoins/viettel");
		Do("type Napcoins/pin 123456789");
		Do("type Napcoins/seri 987654321");
		Do("press Napcoins/thanhtoan");
		Assert.True(Shows("Napcoins/coins (0.00, 0.00, 0.00) text=\"10000\""));
		Assert.Contains("không thành công", Do("show"));
		Assert.StartsWith("An,10000,", Get("getinfo3.php", "name", "An"));
	}

	[Fact]
	public void ARewardIsTakenFromTheBalanceOnlyWhenItAllowsAndShownInTheHistory()
	{
		Environment.SetEnvironmentVariable("START_COINS", "30000");
		Login("An");
		Do("press modoithuong");
		Assert.True(Shows("Doithuong/coins (0.00, 0.00, 0.00) text=\"30000\""));
		Do("press Doithuong/viettel");
		Do("press Doithuong/xacnhan/dongy");
		Assert.True(Shows("Doithuong/coins (0.00, 0.00, 0.00) text=\"10000\""));
		Wait(0.5f);
		Do("press Doithuong/viettel");
		Do("press Doithuong/xacnhan/dongy");
		Assert.True(Shows("text=\"Bạn không đủ coins để đổi\""));
		Assert.StartsWith("An,10000,", Get("getinfo3.php", "name", "An"));
		Do("press dongdoithuong");
		Do("press molichsu");
		Assert.True(Shows("Viettel: 20000"));
	}

	static string Get(string page, string field, string value)
	{
		var f = new WWWForm();
		f.AddField(field, value);
		var w = new WWW("http://gameserver.example/" + page, f);
		Until(() => w.isDone);
		return w.text;
	}
}
