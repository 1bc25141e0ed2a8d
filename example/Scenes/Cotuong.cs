// The chess rooms as their scene files hold them: `cotuong` (Cờ tướng) and `coup` (Cờ úp). Main_maneger holds the
// board manager and the 2D and 3D piece prefabs in ban_moi's order (in coup also the face-down pieces and the 15
// revealed pieces a side), Scripts the seats, Canvas the room's panels and buttons, Chat the chat, with PhotonViews
// of the same IDs on every player. Pieces sit on whole board squares: x the column 0..8, y the row 0..9.
using System;
using TextFx;
using UnityEngine;
using UnityEngine.UI;

public static class Cotuong
{
	// The names player_control's chuoi gives ban_moi's 32 squares, and their kinds: x xe, m ma, t tuong, s si,
	// v vua, p phao, c chot. Red (the master) holds 0..15, black 16..31.
	static readonly string[] Ten = ("xe_1 xe_2 ma_1 ma_2 tuong_1 tuong_2 si_1 si_2 vua_do Phao_1 Phao_2 chot_1 chot_2 chot_3 chot_4 chot_5 " +
		"xe_den_1 xe_den_2 vua_den ma_den_1 ma_den_2 tuong_den_1 tuong_den_2 si_den_1 si_den_2 phao_den_1 phao_den_2 " +
		"chot_den_1 chot_den_2 chot_den_3 chot_den_4 chot_den_5").Split(' ');
	const string Loai = "xxmmttssvppccccc" + "xxvmmttssppccccc", Lat = "xxmmttssppccccc";
	static GameObject select, acct;

	public static void RegisterScenes()
	{
		Engine.RegisterScene("cotuong", 1, () => Phong(false));
		Engine.RegisterScene("coup", 3, () => Phong(true));
	}

	static void Phong(bool coup)
	{
		Build.Camera();
		// Move and capture markers: the pieces place them, a click on one moves the selected piece there.
		select = Build.Prefab("select", typeof(BoxCollider));
		acct = Build.Prefab("acct", typeof(BoxCollider));
		select.tag = acct.tag = "select";

		GameObject mg = Build.Obj("Main_maneger", null, typeof(mang_crip), typeof(ban_moi));
		View(mg, 11, null);
		var bm = mg.GetComponent<ban_moi>();
		bm.con_co = Bo(i => Ten[i], false, false);
		bm.con_co_3d = Bo(i => Ten[i], true, false);
		if (coup)
		{
			var up = mg.AddComponent<ban_moi_up>();
			up.con_co = Bo(UpTen, false, true);
			up.con_co_3d = Bo(UpTen, true, true);
			var rd = mg.AddComponent<cai_dat_up_radom>();
			rd.co_do = Lo(true, false);
			rd.co_den = Lo(false, false);
			rd.co_do_3d = Lo(true, true);
			rd.co_den_3d = Lo(false, true);
		}
		var mc = mg.GetComponent<mang_crip>();
		mc.hieu_ung_chieu = Build.Prefab("chieu", typeof(detroy_chieu));
		Build.Text("chu", mc.hieu_ung_chieu.transform, "Chiếu tướng").gameObject.AddComponent<set_panel_chieu>();

		var w = Build.Obj("Scripts", null, typeof(WorkerInGame), typeof(InRoomChat)).GetComponent<WorkerInGame>();
		View(w.gameObject, 12, null);
		w.banco_2d = Build.Obj("banco_2d");
		w.banco_3d = An(Build.Obj("banco_3d"));
		w.hinh_nen = Build.Obj("hinh_nen").transform;
		w.drlight = Build.Obj("den").transform;
		w.gocua = Build.Clip("gocua");
		w.avta = w.avta2 = Build.Sprite("avata");

		Transform cv = Build.Obj("Canvas", null, typeof(RectTransform), typeof(player_control)).transform;
		var pc = cv.GetComponent<player_control>();
		View(cv.gameObject, 13, pc);
		pc.coup = coup;
		pc.ten_loai = "3d";
		w.tentrai = Build.Text<TextFxUGUI>("tentrai", cv);
		w.coins = Build.Text<TextFxUGUI>("coins", cv);
		w.tt_hoa = Build.Text<TextFxUGUI>("tt_hoa", cv).gameObject;
		w.trai_i = Build.Image("trai_i", cv);
		w.avata_nguoi2 = Build.Obj("avata_nguoi2", cv, typeof(RectTransform));
		Transform a2 = w.avata_nguoi2.transform;
		w.tenphai = Build.Text<TextFxUGUI>("tenphai", a2);
		w.coins2 = Build.Text<TextFxUGUI>("coins2", a2);
		w.tt_hoa2 = Build.Text<TextFxUGUI>("tt_hoa2", a2).gameObject;
		w.phai_i = Build.Image("phai_i", a2);
		mc.text_thoi_gian_tong2 = Build.Text<TextFxUGUI>("thoigian2", a2);
		mc.cooldown2 = Build.Image("cooldown2", cv).gameObject;
		w.black_sreen = An(Build.Image("black_sreen", cv).gameObject);
		Build.Button("roiphong", cv, w, "leaveroom");
		Menu.Phong(cv);

		// The room's panels: ready (sansang), the settings (tuychinh) and the buttons it sets the sprites of, the
		// start notice (batdau), notices, the draw offer, the win and loss effects.
		Transform ss = Build.Element("sansang", "cotuong", cv).transform;
		pc.bat_dau = Build.Button("san_sang", ss, pc, "san_sang").gameObject;
		pc.san_sang_local = An(Build.Text("san_sang_local", cv, "Sẵn sàng").gameObject);
		pc.san_sang_nguoi2 = An(Build.Text("san_sang_nguoi2", cv, "Sẵn sàng").gameObject);
		pc.cuoc_main = Build.Text("cuoc_main", cv);
		Build.Set(pc, "hu_cuoc", pc.cuoc_main.gameObject.AddComponent<cuoc_fx>());
		pc.cuoc_main.GetComponent<cuoc_fx>().muc_cuoc_fx = pc.cuoc_main.gameObject.AddComponent<_2dxFX_Frozen>();
		Build.Button("seting", cv, pc, "seting_on_off");
		// The buttons whose sprites seting_on_off sets stay active (their Start finds their Image).
		Transform nut = Build.Obj("nut", cv, typeof(RectTransform)).transform;
		Build.Set(pc, "hu_cau_hoa", Fx<cau_hoa_fx>(Build.Button("cau_hoa", nut, pc, "cau_hoa"), "hoa"));
		Build.Set(pc, "xin_thua_f", Fx<xin_thua_fx>(Build.Button("xin_thua", nut, pc, "xin_thua"), "thua"));
		Build.Set(pc, "duoi_f", Fx<duoi_fx>(Build.Button("duoi", nut, pc, "kick_palyer"), "duoi"));
		Transform tc = Build.Element("tuychinh", "cotuong", cv).transform;
		Transform doi = Build.Button("doi3d", tc, pc, "tatmo3d").transform;
		pc.loai3d_2d = Build.Text("loai", doi);
		Build.Button("dong", tc, pc, "dong");
		Build.Element("batdau", "cotuong", cv);
		pc.thongbao = Build.Text("chu", Build.Element("thongbao", "cotuong", cv).transform);
		pc.thongbao_coins = Notice("thongbao_coins", cv, "Bạn không đủ coins");
		Build.Button("dong", pc.thongbao_coins.transform, pc, "tat_thongbao_coins");
		pc.cuoc_duoi_50 = Notice("cuoc_duoi_50", cv, "Mức cược dưới 50");
		pc.hoa = Notice("hoa", cv, "Đối thủ cầu hòa");
		Build.Button("dongy", pc.hoa.transform, pc, "hoa_dongy");
		Build.Button("huy", pc.hoa.transform, pc, "huy_hoa");
		pc.khong_hoa = Notice("khong_hoa", cv, "Không hòa");
		pc.khong_hoa.AddComponent<khong_hoa>();
		Notice("duoi_fale", cv, "Không thể đuổi khi đang chơi").AddComponent<duoi_auto_fale>();
		pc.hoa_text = Notice("hoa_text", cv, "Hòa");
		pc.thang_fx = Build.Text<TextFxUGUI>("thang_fx", cv).gameObject;
		pc.thua_fx = Build.Text<TextFxUGUI>("thua_fx", cv).gameObject;
		pc.batdau = Build.Clip("batdau");
		pc.thang = Build.Clip("thang");
		pc.thua = Build.Clip("thua");

		// Chat, and the friends lists: the add-friend panel (ketban) and the players' list, one entry prefab.
		var ch = Build.Obj("Chat", cv, typeof(chatco)).GetComponent<chatco>();
		View(ch.gameObject, 14, null);
		Build.Set(ch, "ingames", w);
		ch.chat = Build.Text("khung", ch.transform);
		ch.textnoidung = Build.Input("noidung", ch.transform);
		Build.Button("gui", ch.transform, ch, "chatsend");
		GameObject muc = Build.Prefab("banbe", typeof(RectTransform), typeof(buttonbanbe));
		muc.tag = "scbuton";
		var bb = muc.GetComponent<buttonbanbe>();
		bb.thongtin = Build.Text("thongtin", muc.transform);
		bb.id = Build.Text("id", muc.transform);
		bb.fullname = Build.Text("fullname", muc.transform);
		var pool = Build.Obj("pool", cv, typeof(SimpleObjectPool)).GetComponent<SimpleObjectPool>();
		pool.prefab = muc;
		GameObject kb = Build.Element("ketban", "cotuong", cv);
		var ga = kb.AddComponent<getlistaddbanbe>();
		ga.contentPanel = Build.Obj("ds", kb.transform, typeof(RectTransform)).transform;
		ga.buttonObjectPool = pool;
		ga.uiElement_online = ga.uiElement_banbe = kb.GetComponent<DoozyUI.UIElement>();
		Build.Set(ga, "canvas_control", pc);
		Build.Button("dong", kb.transform, ga, "close");
		Build.Set(pc, "ketban_f", Fx<ketban_fx>(Build.Button("ketban", nut, ga, "click_ketban"), "ketban"));
		var lb = Build.Obj("nguoichoi", cv, typeof(RectTransform), typeof(listbanbe)).GetComponent<listbanbe>();
		lb.contentPanel = Build.Obj("ds", lb.transform, typeof(RectTransform)).transform;
		lb.buttonObjectPool = pool;
		Build.Button("xem", lb.transform, lb, "click_ketban");

		// The view a player takes over with `doi` (change_view).
		GameObject gn = Build.Obj("goc_nhin");
		View(gn, 15, null);
		Build.Button("doi", cv, gn.AddComponent<change_view>(), "doi_mine");
	}

	static string UpTen(int i)
	{
		if (Loai[i] == 'v')
		{
			return Ten[i];
		}
		int tu = i < 16 ? 0 : 16;
		int n = Loai.Substring(tu, i - tu + 1).Split(Loai[i]).Length - 1;
		return "up_" + Kieu(Loai[i]) + (i < 16 ? "_do_" : "_den_") + n;
	}

	static string Kieu(char k) => k switch { 'x' => "xe", 'm' => "ma", 't' => "tuong", 's' => "si", 'v' => "vua", 'p' => "phao", _ => "chot" };

	// The 32 pieces of ban_moi's order; face-down ones (up) carry detroy_up and move as their square's piece.
	static GameObject[] Bo(Func<int, string> ten, bool d3, bool up)
	{
		var a = new GameObject[32];
		for (int i = 0; i < 32; i++)
		{
			a[i] = Quan(ten(i), Loai[i], i < 16, d3, false);
			if (up && Loai[i] != 'v')
			{
				a[i].AddComponent<detroy_up>();
			}
		}
		return a;
	}

	// cai_dat_up_radom's 15 revealed pieces of a side, the advisors as xi_up.
	static GameObject[] Lo(bool red, bool d3)
	{
		var a = new GameObject[15];
		for (int i = 0; i < 15; i++)
		{
			a[i] = Quan("lat_" + Kieu(Lat[i]) + (red ? "_do_" : "_den_") + i, Lat[i], red, d3, true);
		}
		return a;
	}

	// A piece prefab: its script with the side and view flags (each script names them its own way), the markers,
	// a collider; in 2D move_go and the wobble and lightning effects, in 3D click_light_3d (with move_go_3d).
	static GameObject Quan(string name, char k, bool red, bool d3, bool lat)
	{
		GameObject p = Build.Prefab(name, typeof(BoxCollider));
		p.tag = red ? "Player" : "oject_den";
		Type t = k switch
		{
			'x' => typeof(RookController), 'm' => typeof(ma), 't' => typeof(tuong), 's' => lat ? typeof(xi_up) : typeof(BoardPiece),
			'v' => typeof(KingController), 'p' => typeof(phao), _ => typeof(chot)
		};
		var c = p.AddComponent(t);
		bool rk = t == typeof(RookController) || t == typeof(KingController);
		Build.Set(c, "select", select);
		Build.Set(c, "acct", acct);
		Build.Set(c, rk ? "IsWhiteSide" : t == typeof(BoardPiece) ? "IsHomeSide" : "ben_do", red);
		Build.Set(c, rk ? "Is3D" : t == typeof(BoardPiece) ? "IsLightMode" : "d3", d3);
		if (!d3)
		{
			p.AddComponent<move_go>();
			p.AddComponent<Rigidbody>();
			p.AddComponent<xoay_nguoi2>();
			Build.Set(c, "jelly", Tat(p.AddComponent<_2dxFX_Jelly>()));
			if (t.GetField("light_all") != null)
			{
				Build.Set(c, "light_all", Tat(p.AddComponent<_2dxFX_Lightning>()));
			}
		}
		else
		{
			var l = p.AddComponent<click_light_3d>();
			p.AddComponent<MeshRenderer>().materials = new Material[2];
			l.dvde = p;
			l.partical = Build.Obj("partical", p.transform);
			l.lua = Build.Material("lua");
			l.select = Build.Material("chon");
			if (!red)
			{
				p.AddComponent<xoay_coden>();
			}
		}
		p.GetComponent<Rigidbody>().isKinematic = true;
		p.GetComponent<Rigidbody>().useGravity = false;
		return p;
	}

	static T Fx<T>(Button b, string sprite) where T : MonoBehaviour
	{
		b.gameObject.AddComponent<Image>();
		T fx = b.gameObject.AddComponent<T>();
		Build.Set(fx, "duoi_an", Build.Sprite(sprite + "_an"));
		Build.Set(fx, "duoi_hien", Build.Sprite(sprite + "_hien"));
		return fx;
	}

	static GameObject Notice(string name, Transform parent, string text)
	{
		GameObject g = Build.Obj(name, parent, typeof(RectTransform));
		Build.Text("chu", g.transform, text);
		return An(g);
	}

	static MonoBehaviour Tat(MonoBehaviour m)
	{
		m.enabled = false;
		return m;
	}

	static GameObject An(GameObject g)
	{
		g.SetActive(false);
		return g;
	}

	static void View(GameObject g, int viewID, MonoBehaviour observed)
	{
		var v = g.AddComponent<PhotonView>();
		v.viewID = viewID;
		if (observed != null)
		{
			v.ObservedComponents.Add(observed);
		}
	}
}
