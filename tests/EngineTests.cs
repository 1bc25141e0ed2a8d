// The engine's rules that the game's scripts rest on, each reached through a first-commit script.
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EngineTests : GameTest
{
	/// <summary>
	/// Registers the build callback under the name "test" and loads that scene at once, so the
	/// callback runs inside LoadScene and the test's captured variables are already set when Scene
	/// returns; the return value is always null.
	/// </summary>
	static GameObject Scene(System.Action build)
	{
		Engine.RegisterScene("test", 99, build);
		Engine.LoadScene("test");
		return null;
	}

	[Fact]
	public void TaoPhongSwapsThePanelsAfterThreeTenthsOfASecond()
	{
		tao_phong tp = null;
		Scene(() =>
		{
			tp = Build.Obj("Menu").AddComponent<tao_phong>();
			tp.list = Build.Obj("list", tp.transform);
			tp.taophong = Build.Obj("taophong", tp.transform);
			tp.taophong.SetActive(false);
			Build.Button("tao", tp.transform, tp, "taophonghien");
		});
		Do("press Menu/tao");
		// The constructor turned RealTime off, so each Wait advances exactly that much game time.
		// The two 0.2 s waits bracket the swap: the list is still active at 0.2 s and hidden at
		// 0.4 s, and show then lists taophong but not list.
		Wait(0.2f);
		Assert.True(tp.list.activeSelf);
		Wait(0.2f);
		Assert.False(tp.list.activeSelf);
		Assert.Contains("Menu/taophong", Do("show"));
		Assert.DoesNotContain("Menu/list", Do("show"));
	}

	[Fact]
	public void KhongHoaHidesItselfAfterOneAndAHalfSecondsAndStopsWhileHidden()
	{
		GameObject notice = null;
		Scene(() => { notice = Build.Obj("khong_hoa", null, typeof(khong_hoa)); Build.Text("label", notice.transform, "Không hòa"); });
		Assert.Contains("text=\"Không hòa\"", Do("show"));
		// 1.4 s and then 0.2 s more bracket the 1.5 s hide; once it is hidden, show has nothing to
		// print and returns an empty string.
		Wait(1.4f);
		Assert.True(notice.activeSelf);
		Wait(0.2f);
		Assert.False(notice.activeSelf);
		Assert.Equal("", Do("show"));
		// The object stays hidden for 2 s and is then reactivated. It is still visible 1.4 s
		// later, so time spent hidden does not count towards the next hide.
		Wait(2f);
		notice.SetActive(true);
		Wait(1.4f);
		Assert.True(notice.activeSelf);
	}

	[Fact]
	public void ASelectedCardRisesAndFallsBackThroughItsTween()
	{
		animotorcrip card = null;
		Scene(() => card = Build.Obj("3bich(Clone)", null, typeof(animotorcrip)).GetComponent<animotorcrip>());
		Wait(0.1f);
		// The first playselect tweens the card up to y 0.25. At 0.1 s it is partway there, and at
		// 0.3 s it sits at 0.25 to three decimals. The second call brings it back to 0 within 0.3
		// s.
		card.playselect();
		Wait(0.1f);
		Assert.InRange(card.transform.position.y, 0.01f, 0.249f);
		Wait(0.2f);
		Assert.Equal(0.25f, card.transform.position.y, 3);
		card.playselect();
		Wait(0.3f);
		Assert.Equal(0f, card.transform.position.y, 3);
	}

	[Fact]
	public void CardValuesReachTheCardThroughSendMessageUpwardsOnlyWhenActiveAndTagged()
	{
		GameObject prefab = Build.Prefab("5ro", typeof(animotorcrip));
		// The tag is set on the prefab before Instantiate, so both clones carry it.
		prefab.tag = "Player";
		dinhgiatri_tienlen values = null;
		GameObject hidden = null;
		Scene(() => values = Build.Obj("Caidatbai", null, typeof(dinhgiatri_tienlen)).GetComponent<dinhgiatri_tienlen>());
		GameObject card = Object.Instantiate(prefab);
		hidden = Object.Instantiate(prefab);
		hidden.SetActive(false);
		Assert.Equal("5ro(Clone)", card.name);
		// Only the clones named "5ro(Clone)" are found; the prefab itself is not an object in the
		// scene.
		Assert.Null(GameObject.Find("5ro"));
		// giatri_tl sets 11 on the active clone, while the deactivated clone keeps the default 0.
		values.giatri_tl();
		Assert.Equal(11, card.GetComponent<animotorcrip>().giatri);
		Assert.Equal(0, hidden.GetComponent<animotorcrip>().giatri);
	}
}
