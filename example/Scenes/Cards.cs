// The two card rooms as their scene files hold them: `tienlen` (Tiến lên) and `cao` (Bài cào). Both have the
// table's seats on Workingame, the dealer Caidatbai with the card back and the 52 card prefabs, the round
// manager and the seat dealer, and PhotonViews with the same IDs on every player.
using System.Linq;
using TMPro;
using UnityEngine;

public static class Cards
{
	static readonly string[] Ranks = { "3", "4", "5", "6", "7", "8", "9", "10", "j", "q", "k", "ac", "2" };
	static readonly string[] Suits = { "bich", "nhep", "ro", "co" };
	static readonly Vector3 CardSize = new Vector3(0.24f, 0.4f, 0.01f);

	public static void RegisterScenes()
	{
		Engine.RegisterScene("tienlen", 4, Tienlen);
		Engine.RegisterScene("cao", 5, Cao);
	}

	static void Tienlen()
	{
		Build.Camera();
		var w = Build.Obj("Workingame", null, typeof(ingame_tienlen)).GetComponent<ingame_tienlen>();
		w.loai = "tienlen";
		Transform[] s = Seats(w, "vong", "ko_luoc");
		GameObject back = Back();
		caidatbai c = Dealer("tienlen", back, 41);
		var mg = Build.Obj("maingame", null, typeof(maingame)).GetComponent<maingame>();
		var ik = Build.Obj("insankhack", null, typeof(insankhack)).GetComponent<insankhack>();
		var pg = Build.Obj("playergame", null, typeof(playergame)).GetComponent<playergame>();
		View(mg, 42, false);
		View(pg, 43, false);
		Build.Set(c, "ingames", w);
		Build.Set(c, "maingames", mg);
		Build.Set(c, "insankhacks", ik);
		Build.Set(mg, "cai_dat", c);
		Build.Set(mg, "ingames", w);
		Build.Set(mg, "insankhacks", ik);
		mg.m_batdau = Tmp("m_batdau", s[0]);
		Build.Set(ik, "ingames", w);
		Build.Set(ik, "maingames", mg);
		ik.bai_kack = back;
		Build.Button("danh", s[0], pg, "danh");
		Build.Button("roiphong", s[0], w, "leaveroom");
		Menu.Phong(s[0]);
	}

	static void Cao()
	{
		Build.Camera();
		var w = Build.Obj("Workingame", null, typeof(ingame)).GetComponent<ingame>();
		w.loai = "cao";
		Transform[] s = Seats(w);
		GameObject back = Back();
		caidatbai c = Dealer("cao", back, 51);
		var mc = Build.Obj("maingamecao", null, typeof(maingamecao)).GetComponent<maingamecao>();
		var ic = Build.Obj("insankhachcao", null, typeof(insankhachcao)).GetComponent<insankhachcao>();
		View(mc, 52, false);
		Build.Set(w, "maingamecaos", mc);
		Build.Set(c, "ingames_cao", w);
		Build.Set(c, "maingamecaos", mc);
		Build.Set(c, "insankhachcaos", ic);
		Build.Set(mc, "cai_dat", c);
		Build.Set(mc, "ingames", w);
		Build.Set(mc, "insankhachcaos", ic);
		Build.Set(ic, "ingames", w);
		Build.Set(ic, "maingames", mc);
		ic.bai_kack = back;
		// Each seat: the coins won or lost (text_avatN), the hand's points and the dealer and bell markers. The
		// points of seat 1 are texmes2, of seat 2 texmes3, of seat 3 texmes1, as maingamecao writes them.
		for (int i = 0; i <= 3; i++)
		{
			string n = i == 0 ? "local" : i.ToString(), text = i == 0 ? "text_local" : "text_avat" + n;
			string mes = "texmes" + (i == 0 ? n : (i % 3 + 1).ToString());
			Build.Set(mc, text, Hidden(Build.Text(text, s[i]).gameObject));
			Build.Set(mc, mes, Tmp(mes, s[i]));
			Build.Set(mc, "nhacai" + n, Marker("nhacai" + n, s[i], "nhacai"));
			Build.Set(mc, "chuong" + n, Marker("chuong" + n, s[i], "chuong"));
		}
		mc.cooldowcao = Build.Image("cooldowcao", s[0]).gameObject;
		mc.m_batdau = Tmp("m_batdau", s[0]);
		mc.eff_an = Hidden(Build.Obj("eff_an", s[0], typeof(ParticleSystem)));
		foreach (string clip in new[] { "anbai", "thuabai", "startx", "vaop", "rap", "chonbai" })
		{
			Build.Set(mc, clip, Build.Clip(clip));
		}
		Build.Button("roiphong", s[0], mc, "roiphong");
		Menu.Phong(s[0]);
	}

	// The seats on Workingame's script (ingame and ingame_tienlen name them alike): the local player's texts
	// on the canvas, and avata1..3 for the others, each with its texts, image, chat bubble and the extra
	// objects named (vong1, ko_luoc1 ...). Returns the canvas and the three avatars.
	static Transform[] Seats(MonoBehaviour w, params string[] extra)
	{
		Transform[] s = new Transform[4];
		s[0] = Build.Obj("Canvas", null, typeof(RectTransform)).transform;
		foreach (string f in new[] { "nameloc", "coinslocal", "thanglocal", "thualocal", "cuoc_main" })
		{
			Build.Set(w, f, Build.Text(f, s[0]));
		}
		Build.Set(w, "localimage", Build.Image("localimage", s[0]));
		Build.Set(w, "chat_textlocal", Build.Obj("chat_textlocal", s[0]));
		Build.Set(w, "black_sreen", Hidden(Build.Image("black_sreen", s[0]).gameObject));
		Build.Set(w, "avtas", Build.Sprite("avata"));
		for (int i = 1; i <= 3; i++) Build.Set(w, "avtas" + i, Build.Sprite("avata"));
		for (int i = 1; i <= 3; i++)
		{
			s[i] = Build.Obj("avata" + i, s[0], typeof(RectTransform)).transform;
			Build.Set(w, "avta" + i, s[i].gameObject);
			foreach (string f in new[] { "nav", "coins", "thang", "thua" })
			{
				Build.Set(w, f + i, Build.Text(f + i, s[i]));
			}
			Build.Set(w, "image" + i, Build.Image("image" + i, s[i]));
			foreach (string f in new[] { "chat_text" }.Concat(extra))
			{
				Build.Set(w, f + i, Build.Obj(f + i, s[i]));
			}
		}
		return s;
	}

	// Caidatbai: the deal, its PhotonView observing the dealt hands and the countdown.
	static caidatbai Dealer(string loai, GameObject back, int viewID)
	{
		var c = Build.Obj("Caidatbai", null, typeof(caidatbai)).GetComponent<caidatbai>();
		c.loai = loai;
		c.bai_kack = back;
		c.matbai_chia = Hidden(Build.Obj("matbai_chia", null, new Vector3(0.356f, 0.996f, 0.23f)));
		c.chiacham = Build.Clip("chiacham");
		c.la = new GameObject[52];
		for (int i = 0; i < 52; i++)
		{
			// Card i is worth i + 1 in dinhgiatri_tienlen. The prefab's model child carries the prefab's name
			// and the collider: playergame finds the card by the hit name plus "(Clone)".
			string name = Ranks[i / 4] + Suits[i % 4];
			c.la[i] = Build.Prefab(name, typeof(animotorcrip));
			c.la[i].tag = "Player";
			Build.Obj(name, c.la[i].transform, typeof(BoxCollider)).GetComponent<BoxCollider>().size = CardSize;
		}
		View(c, viewID, true);
		return c;
	}

	static GameObject Back()
	{
		GameObject b = Build.Prefab("matsau", typeof(BoxCollider));
		b.tag = "Player";
		b.GetComponent<BoxCollider>().size = CardSize;
		return b;
	}

	static void View(MonoBehaviour m, int viewID, bool observed)
	{
		var v = m.gameObject.AddComponent<PhotonView>();
		v.viewID = viewID;
		if (observed)
		{
			v.ObservedComponents.Add(m);
		}
	}

	static GameObject Tmp(string name, Transform parent) => Hidden(Build.Obj(name, parent, typeof(TextMeshPro)));

	static GameObject Marker(string name, Transform parent, string tag)
	{
		GameObject g = Build.Image(name, parent).gameObject;
		g.tag = tag;
		return g;
	}

	static GameObject Hidden(GameObject g)
	{
		g.SetActive(false);
		return g;
	}
}
