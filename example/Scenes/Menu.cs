// The start's scenes as their scene files hold them: `Login` (build index 0: the name and the log-in button) and
// `menugame` (the lobby: name and coins, room list and create-room panel, invitations, notices, the coin screens,
// the news board, music), opened as `DemoWorker-Scene` too by the coin screens' back buttons. Phong() adds to a
// room scene its invitation list (Listonline) and its leave and start buttons.
using UnityEngine;
using UnityEngine.UI;

public static class Menu
{
	const string Cat = "Example 1 - SimpleScene";

	public static void RegisterScenes()
	{
		// menugame and DemoWorker-Scene share the Lobby builder, so the coin screens' back buttons
		// reopen the same lobby.
		Engine.RegisterScene("Login", 0, Login);
		Engine.RegisterScene("menugame", 2, Lobby);
		Engine.RegisterScene("DemoWorker-Scene", 6, Lobby);
	}

	static void Login()
	{
		var l = Build.Obj("Login", null, typeof(RectTransform), typeof(bl_Login)).GetComponent<bl_Login>();
		l.UserName = Build.Input("ten", l.transform);
		Build.Button("dangnhap", l.transform, l, "Login");
		Loading(l.transform);
	}

	static void Lobby()
	{
		Transform m = Build.Obj("Menu", null, typeof(RectTransform)).transform;
		// Name and category must match the pair LobbyNetwork.thong_bao shows and hides, or its
		// notices never appear.
		GameObject tb = Build.Element("thongbao", Cat, m);
		Text thongbao = Build.Text("noidung", tb.transform);
		tb.AddComponent<dong_thongbao_cuoc>().dong = tb;
		Build.Button("dong", tb.transform, tb.GetComponent<dong_thongbao_cuoc>(), "dong_cuoc");
		// This one Text is shared: thongbao_static, LobbyNetwork and napcoins_s all write their
		// notices into it.
		Build.Obj("Thongbao", m, typeof(thongbao_static)).GetComponent<thongbao_static>().thongbao = thongbao;
		Loading(m);
		var lobby = Build.Obj("Lobby", m, typeof(LobbyNetwork), typeof(MainCanvasManager)).GetComponent<LobbyNetwork>();
		// The string names MainCanvasManager's private _lobbyNetwork field; renaming either one
		// breaks the link.
		Build.Set(lobby.GetComponent<MainCanvasManager>(), "_lobbyNetwork", lobby);
		lobby.thongbao = thongbao;

		var sc = Build.Obj("Thongtin", m, typeof(showcoinbai)).GetComponent<showcoinbai>();
		sc.use_name = Build.Text("ten", sc.transform);
		sc.showcoins_v = Build.Text("coins", sc.transform);
		sc.avtas = Build.Sprite("avata");
		sc.localimage = Build.Image("avata", sc.transform, sc.avtas);
		sc.mail = Build.Obj("mail", sc.transform);
		sc.somail = Build.Text("somail", sc.mail.transform);
		var tt = Build.Obj("thangthua", sc.transform, typeof(showthangthua)).GetComponent<showthangthua>();
		tt.thang = Build.Text("thang", tt.transform, "Thắng");
		tt.thua = Build.Text("thua", tt.transform, "Thua");
		// Alpha 0: the win and loss counts start transparent while their objects stay active.
		tt.thang.color = tt.thua.color = new Color(1f, 1f, 1f, 0f);
		Build.Button("xem", tt.transform, tt, "show");

		var tp = Build.Obj("Phong", m, typeof(tao_phong)).GetComponent<tao_phong>();
		Transform list = (tp.list = Build.Obj("danhsach", tp.transform)).transform;
		Transform tao = (tp.taophong = Build.Obj("taophong", tp.transform)).transform;
		tp.taophong.SetActive(false);
		// LobbyNetwork parents each room entry here and rebuilds them all on every room list
		// update.
		lobby.contentPanel = Build.Obj("phong", list).transform;
		// Same name rule as _lobbyNetwork: the string must match LobbyNetwork's private
		// _roomListingPrefab.
		Build.Set(lobby, "_roomListingPrefab", Listing("phong", "Untagged"));
		Build.Set(Build.Obj("thumoi", list, typeof(groupthumoi)).GetComponent<groupthumoi>(), "_roomListingPrefab", Listing("moi", "thumoi"));
		Build.Button("taomoi", list, tp, "taophonghien");
		// Each value becomes the room's theloai, which OnJoinedRoom loads as a scene name, so each
		// must be a scene's name. cotuong and coup rooms get MaxPlayers 10, the rest 4.
		foreach (string loai in new[] { "cotuong", "coup", "tienlen", "cao" }) Build.Button(loai, tao, lobby, "chon_loai", loai);
		// Button names join the prefix and the amount, e.g. cuoc500. The amount goes to chon_cuoc
		// as the string 500 and becomes the room's muccuoc.
		foreach (string cuoc in new[] { "100", "500", "1000", "5000" }) Build.Button("cuoc" + cuoc, tao, lobby, "chon_cuoc", cuoc);
		Build.Button("tao", tao, lobby, "OnClickCreateRoom");
		Build.Button("huy", tao, tp, "antaophong");

		// The menu's list (dieukhienpanel_morong) opens the news board or the coin screens' buttons; the help text.
		var mr = Build.Obj("Morong", m, typeof(dieukhienpanel_morong)).GetComponent<dieukhienpanel_morong>();
		mr.list_morong = Build.Obj("ds", mr.transform);
		Build.Button("tintuc", mr.list_morong.transform, mr, "hienchitiet_all");
		Build.Button("muacoins", mr.list_morong.transform, mr, "show_mua");
		mr.mua_coins = Build.Obj("muacoins", mr.transform);
		Build.Button("trolai", mr.mua_coins.transform, mr, "hile_mua");
		// The coin screens hang under the menu, but the buttons that open them hang under
		// mua_coins.
		Screens(m, mr.mua_coins.transform, thongbao);
		mr.chi_tiet = News(m, mr);
		mr.mua_coins.SetActive(false);
		mr.chi_tiet.SetActive(false);
		var hd = Build.Obj("Huongdan", m, typeof(huong_dan_crip)).GetComponent<huong_dan_crip>();
		Build.Button("mo", hd.transform, hd, "show_text");
		hd.huongdan_text = Build.Text("noidung", hd.transform, "Tạo mới: chọn loại phòng và mức cược rồi bấm Tạo").gameObject;
		Build.Button("dong", hd.huongdan_text.transform, hd, "hie_text");
		hd.huongdan_text.SetActive(false);
		var nhac = Build.Obj("Nhac", m, typeof(AudioSource), typeof(music_s)).GetComponent<music_s>();
		Build.Button("tatmo", nhac.transform, nhac, "tat_mo_nhac");
		var nen = Build.Obj("Nhacnen", m, typeof(AudioSource), typeof(nhac_nen)).GetComponent<nhac_nen>();
		nen.nhac = nen.GetComponent<AudioSource>();
		nen.nhac.clip = Build.Clip("nhacnen");
		nen.ten_loai = "nhacnen";
		// on_off is the label Text placed on the tatmo button itself.
		nen.on_off = Build.Text("tatmo", Build.Button("tatmo", nen.transform, nen, "tatnonhac").transform);
	}

	// A room entry: the room list's (untagged) and the invitations' (tagged thumoi) are alike.
	static GameObject Listing(string name, string tag)
	{
		var p = Build.Prefab(name, typeof(RectTransform), typeof(thumoi_listing), typeof(Button));
		// Unity throws when a tag is not in the project's tag list, so thumoi, scbuton and
		// buton_online must be defined there.
		p.tag = tag;
		var l = p.GetComponent<thumoi_listing>();
		l.button = p.GetComponent<Button>();
		Build.Set(l, "_roomNameText", Build.Text("ten", p.transform));
		l.theloai = Build.Text("theloai", p.transform);
		l.muccuoc = Build.Text("muccuoc", p.transform);
		l.songuoi_max = Build.Text("songuoi", p.transform);
		l.anh = Build.Image("anh", p.transform, Build.Sprite("nguoi")).gameObject;
		l.gio = Build.Image("gio", p.transform, Build.Sprite("gio")).gameObject;
		return p;
	}

	static void Loading(Transform parent)
	{
		Image i = Build.Image("loading", parent, Build.Sprite("loading"));
		// Alpha 0 keeps the loading image invisible while it stays active.
		i.color = new Color(1f, 1f, 1f, 0f);
		i.gameObject.AddComponent<bl_LoadingEffect>();
	}

	// The coin screens, each a panel opened from the menu: top up (napcoins_s), rewards (doithuong_c), history.
	static void Screens(Transform m, Transform nut, Text thongbao)
	{
		var nap = Panel<napcoins_s>("Napcoins", m, nut);
		Transform t = nap.transform;
		nap.pin = Build.Input("pin", t);
		nap.seri = Build.Input("seri", t);
		nap.textthongbao = thongbao;
		nap.coins_update = Build.Text("coins", t);
		nap.viettel_cheat = Build.Image("chon_viettel", t);
		nap.vina_cheat = Build.Image("chon_vina", t);
		nap.mobi_cheat = Build.Image("chon_mobi", t);
		// Method names join the network and a suffix: viettel_click here, viettelrut on the
		// rewards screen. They must match the methods of napcoins_s and doithuong_c.
		foreach (string mang in new[] { "viettel", "vina", "mobi" }) Build.Button(mang, t, nap, mang + "_click");
		Build.Button("thanhtoan", t, nap, "thanhtoanvv");
		Build.Button("gioithieu", t, nap, "goithieu");
		Build.Button("doithe", t, nap, "doithe");
		Build.Text("bang", Build.Element("tygia", Cat, t, true).transform, "20000 coins = thẻ 100000");
		GameObject doi = Build.Element("doithe", Cat, t);
		nap.xac_nhan = Build.Text("xacnhan", doi.transform);
		Build.Button("dongydoi", doi.transform, nap, "dongydoi");

		var dt = Panel<doithuong_c>("Doithuong", m, nut);
		t = dt.transform;
		dt.coins_main = Build.Text("coins", t);
		dt.viettel_cheat = Build.Image("chon_viettel", t);
		dt.vina_cheat = Build.Image("chon_vina", t);
		dt.mobi_cheat = Build.Image("chon_mobi", t);
		foreach (string mang in new[] { "viettel", "vina", "mobi" }) Build.Button(mang, t, dt, mang + "rut");
		dt.thongbaorutsm = Build.Obj("xacnhan", t);
		dt.rutcoins_text = Build.Text("noidung", dt.thongbaorutsm.transform);
		Build.Button("dongy", dt.thongbaorutsm.transform, dt, "rutcoins");
		Build.Button("huy", dt.thongbaorutsm.transform, dt, "cancelrutcoins");
		dt.errott = Build.Obj("thongbao", t);
		dt.thongbaott = Build.Text("noidung", dt.errott.transform);
		Build.Button("dong", dt.errott.transform, dt, "taterro");
		Build.Button("trove", t, dt, "trove");

		var ls = Panel<lichsuthanhtoan>("Lichsu", m, nut);
		ls.lichsu_txt = Build.Text("noidung", ls.transform);
		Build.Button("xem", ls.transform, ls, "lichsu_click");
		Build.Button("trove", ls.transform, ls, "trove");
	}

	// A closed panel with the menu's button that opens it (under nut) and its own close button.
	static T Panel<T>(string name, Transform m, Transform nut) where T : Component
	{
		GameObject p = Build.Obj(name, m, typeof(RectTransform), typeof(T));
		p.SetActive(false);
		// Button names join mo or dong with the lowercased name, so Napcoins gives monapcoins and
		// dongnapcoins. The last argument, true or false, is SetActive's.
		Build.Button("mo" + name.ToLower(), nut, p, "SetActive", "true");
		Build.Button("dong" + name.ToLower(), p.transform, p, "SetActive", "false");
		return p.GetComponent<T>();
	}

	// The news board: posts (pooled entries tagged scbuton), writing a post, an author's details and a mail to them;
	// its close button goes back to the menu's list.
	static GameObject News(Transform m, dieukhienpanel_morong mr)
	{
		var d = Build.Obj("OjectDang_tin", m, typeof(RectTransform), typeof(dangtin_cirp)).GetComponent<dangtin_cirp>();
		Transform t = d.transform;
		d.scrollRect = Build.Obj("tin", t, typeof(ScrollRect)).GetComponent<ScrollRect>();
		d.contentPanel = Build.Obj("ds", d.scrollRect.transform).transform;
		var p = Build.Prefab("tin", typeof(RectTransform), typeof(dangtinlabe_crip));
		p.tag = "scbuton";
		var e = p.GetComponent<dangtinlabe_crip>();
		e.Ten = Build.Text("ten", p.transform);
		e.noidung = Build.Text("noidung", p.transform);
		e.traloi = Build.Button("traloi", p.transform, null, null);
		d.buttonObjectPool = Build.Obj("pool", t, typeof(SimpleObjectPool)).GetComponent<SimpleObjectPool>();
		// SimpleObjectPool.GetObject always instantiates a fresh copy of this prefab.
		d.buttonObjectPool.prefab = p;
		Build.Button("tai", t, d, "load_tindang");
		d.huong_dan = Build.Obj("huongdan", t);
		Build.Button("soantin", d.huong_dan.transform, d, "hien_soan_tindang");
		d.san_tin_dang = Build.Obj("soan", t);
		d.noidung_dang = Build.Input("noidung", d.san_tin_dang.transform);
		Build.Button("dang", d.san_tin_dang.transform, d, "dangtin");
		Build.Button("dong", d.san_tin_dang.transform, d, "dong_soan_tin");
		d.guoi_lai = Build.Obj("chitiet", t);
		d.chitietdang = Build.Text("thongtin", d.guoi_lai.transform);
		d.noidung_guoi = Build.Input("thu", d.guoi_lai.transform);
		Build.Button("gui", d.guoi_lai.transform, d, "dangtin_guoi");
		Build.Button("dong", d.guoi_lai.transform, d, "an_chitiet");
		Build.Button("thoat", t, mr, "an_chitiet_all");
		d.san_tin_dang.SetActive(false);
		d.guoi_lai.SetActive(false);
		return d.gameObject;
	}

	/// <summary>What every room scene holds for the start: the invitation list of online players (Listonline, its
	/// entries tagged buton_online), the leave button (LeaveCurrentMatch) and the start button (CurrentRoomCanvas).</summary>
	public static void Phong(Transform parent)
	{
		var lo = Build.Obj("Listonline", parent, typeof(RectTransform), typeof(listonline)).GetComponent<listonline>();
		lo.contentPanel = Build.Obj("ds", lo.transform).transform;
		var p = Build.Prefab("online", typeof(RectTransform), typeof(Toggle), typeof(samplebuttonbai));
		p.tag = "buton_online";
		var s = p.GetComponent<samplebuttonbai>();
		s.check = p.GetComponent<Toggle>();
		s.nameLabel = Build.Text("ten", p.transform);
		lo.buttonObjectPool = Build.Obj("pool", lo.transform, typeof(SimpleObjectPool)).GetComponent<SimpleObjectPool>();
		lo.buttonObjectPool.prefab = p;
		// No target is given here. The handler component is added to the button and becomes the
		// persistent listener's target, so each room scene holds one LeaveCurrentMatch and one
		// CurrentRoomCanvas, each on its own button.
		Button b = Build.Button("thoatphong", parent, null, null);
		b.onClick.AddPersistentListener(b.gameObject.AddComponent<LeaveCurrentMatch>(), "OnClick_LeaveMatch");
		b = Build.Button("vaotran", parent, null, null);
		b.onClick.AddPersistentListener(b.gameObject.AddComponent<CurrentRoomCanvas>(), "OnClickStartSync");
	}
}
