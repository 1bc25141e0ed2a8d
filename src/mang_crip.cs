using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Photon;
using TextFx;

/// <summary>
/// Board manager on Main_maneger. bb is [row y, column x]: 0 empty, 1 red piece, 2 red king, 3 black
/// piece, 4 black king. Red pieces are tagged "Player", black ones "oject_den", markers "select".
/// The master plays red, the second player black.
/// </summary>
public class mang_crip : Photon.MonoBehaviour
{
	public static int[,] bb = new int[10, 9];
	public List<string> List_tong = new List<string>();
	public bool luoc_di;		// lượt của máy này
	public bool co_do;		// đỏ đang đi
	public string chuoi = string.Empty;
	public int so_nuoc_di;
	public bool bi_all;
	public bool xet_tro_lai;	// đang thử nước đi giả
	public bool xem_1 = true;	// người xem còn chờ chuoi
	public bool xem_2 = true;	// người xem chưa dựng bàn
	public bool clock_giam_while;
	public bool luocdi_xong;	// hết giờ của máy này
	public bool luocdi_xong_ss;	// hết giờ của đối thủ
	public GameObject cooldown2;
	public TextFxUGUI text_thoi_gian_tong2;
	public string choinhankac = string.Empty;	// tên quân đang chọn
	public GameObject hieu_ung_chieu;
	WorkerInGame ingame;
	player_control playcs;
	float tong;
	float tg_minh;
	float tg_ban;
	bool dang_chieu;
	bool chieu_1lan = true;

	void Awake()
	{
		ingame = GameObject.Find("Scripts").GetComponent<WorkerInGame>();
		playcs = GameObject.Find("Canvas").GetComponent<player_control>();
	}

	void Update()
	{
		if (luoc_di && Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;
			if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity))
			{
				chon(hit.collider.gameObject);
			}
		}
	}

	void chon(GameObject g)
	{
		GameObject quan = choinhankac != string.Empty ? GameObject.Find(choinhankac) : null;
		if (g.tag == "select" && quan != null)
		{
			// A move that leaves the mover's own king attacked (kings facing each other too) is refused.
			xet_tro_lai = true;
			bool an_toan = thu(lam_tron(quan.transform.position.x), lam_tron(quan.transform.position.y), lam_tron(g.transform.position.x), lam_tron(g.transform.position.y), quan.tag == "Player");
			xet_tro_lai = false;
			if (!an_toan)
			{
				return;
			}
			int up = -1;
			if (quan.GetComponent<detroy_up>())
			{
				cai_dat_up_radom rd = GetComponent<cai_dat_up_radom>();
				if (quan.tag == "Player") { rd.get_radomtemp_do(); up = rd.tem_do; }
				else { rd.get_radomtemp_den(); up = rd.tem_den; }
			}
			luoc_di = false;
			xoa_select();
			photonView.RPC("di_quan_rpc", PhotonTargets.All, lam_tron(quan.transform.position.x), lam_tron(quan.transform.position.y),
				lam_tron(g.transform.position.x), lam_tron(g.transform.position.y), up);
		}
		else if (g.tag == (co_do ? "Player" : "oject_den"))
		{
			xoa_select();
			choinhankac = g.name;
			g.SendMessage("xet_select_ht", 0);
			g.SendMessage("bat_jelly");
			if (g.GetComponent<click_light_3d>())
			{
				g.GetComponent<click_light_3d>().batlight_select();
			}
		}
	}

	/// <summary>
	/// Makes the move on every board. up is the revealed piece's index in cai_dat_up_radom (-1: none).
	/// </summary>
	[PunRPC]
	void di_quan_rpc(int x1, int y1, int x2, int y2, int up)
	{
		GameObject quan = tim_quan(x1, y1);
		if (quan == null)
		{
			sua_chuoi(x1, y1, x2, y2, string.Empty);
			return;
		}
		bool do_di = quan.tag == "Player";
		xoa_select();
		GameObject an = tim_quan(x2, y2);
		if (an != null)
		{
			an.tag = "Untagged";
			an.GetComponent<Collider>().enabled = false;
			an.SendMessage("batlua", SendMessageOptions.DontRequireReceiver);
			an.SendMessage("go_x", true, SendMessageOptions.DontRequireReceiver);
		}
		quan.SendMessage("bo_vt_hientai", SendMessageOptions.DontRequireReceiver);
		bb[y1, x1] = 0;//vua khong co bo_vt_hientai
		string ten = string.Empty;
		if (up >= 0)
		{
			cai_dat_up_radom rd = GetComponent<cai_dat_up_radom>();
			quan.tag = "Untagged";
			quan.GetComponent<detroy_up>().destroy_up_x();
			if (do_di)
			{
				if (ingame.co3d) { rd.caidat_up_do_3d(x2, y2, up); } else { rd.caidat_up_do(x2, y2, up); }
				ten = rd.co_do[up].name;
			}
			else
			{
				if (ingame.co3d) { rd.caidat_up_den_3d(x2, y2, up); } else { rd.caidat_up_den(x2, y2, up); }
				ten = rd.co_den[up].name;
			}
			quan = tim_quan(x2, y2);
		}
		else
		{
			quan.transform.position = new Vector3(x2, y2, quan.transform.position.z);
		}
		quan.SendMessage("get_vt_hientai");
		sua_chuoi(x1, y1, x2, y2, ten);
		so_nuoc_di++;
		co_do = !do_di;
		StartCoroutine(sau_nuoc_di(do_di));
	}

	/// <summary>
	/// One frame later (a revealed piece has run Start): check by the side that moved, then
	/// checkmate on the board of the player to move.
	/// </summary>
	IEnumerator sau_nuoc_di(bool do_di)
	{
		yield return null;
		refesh_chieu();
		quan_ben(do_di, 2);
		if (dang_chieu)
		{
			quan_ben(do_di, 1);
		}
		bool toi_luot = (ingame.master && !do_di) || (ingame.nguoi_2 && do_di);
		if (toi_luot && dang_chieu && het_duong(!do_di))
		{
			bi_all = true;
			playcs.thua_main();
		}
		luoc_di = toi_luot && !bi_all;
	}

	public void chieu_no_ef()
	{
		dang_chieu = true;
		if (!xet_tro_lai && chieu_1lan)
		{
			chieu_1lan = false;
			Instantiate(hieu_ung_chieu);
		}
	}

	public void refesh_chieu()
	{
		chieu_1lan = true;
		dang_chieu = false;
		foreach (GameObject g in ds_quan())
		{
			if (g.GetComponent<click_light_3d>())
			{
				g.GetComponent<click_light_3d>().chieu1lan_all();
			}
		}
	}

	/// <summary>
	/// True when no move of side do_ gets it out of check: every piece's mode-3 list and the
	/// king's steps are tried on bb and undone.
	/// </summary>
	bool het_duong(bool do_)
	{
		xet_tro_lai = true;
		List_tong.Clear();
		GameObject vua = null;
		foreach (GameObject g in ds_ben(do_))
		{
			if (g.GetComponent<KingController>())
			{
				vua = g;
				continue;
			}
			g.SendMessage("clear_list");
			g.SendMessage("xet_select_ht", 3);
			g.SendMessage("add_to_main");
		}
		bool het = true;
		foreach (string s in List_tong)
		{
			string[] a = s.Split(',');
			Vector3 p = GameObject.Find(a[0]).transform.position;
			if (thu(lam_tron(p.x), lam_tron(p.y), int.Parse(a[2]), int.Parse(a[1]), do_))
			{
				het = false;
			}
		}
		int x = lam_tron(vua.transform.position.x);
		int y = lam_tron(vua.transform.position.y);
		int[] buoc = { 1, 0, -1, 0, 0, 1, 0, -1 };
		for (int i = 0; i < 8; i += 2)
		{
			int x2 = x + buoc[i];
			int y2 = y + buoc[i + 1];
			bool trong_cung = x2 >= 3 && x2 <= 5 && (do_ ? y2 >= 0 && y2 <= 2 : y2 >= 7 && y2 <= 9);
			if (trong_cung && (bb[y2, x2] == 0 || (bb[y2, x2] > 2) == do_) && thu(x, y, x2, y2, do_))
			{
				het = false;
			}
		}
		xet_tro_lai = false;
		return het;
	}

	bool thu(int x1, int y1, int x2, int y2, bool do_)
	{
		int quan = bb[y1, x1];
		int an = bb[y2, x2];
		bb[y1, x1] = 0;
		bb[y2, x2] = quan;
		dang_chieu = false;
		quan_ben(!do_, 2);
		bb[y1, x1] = quan;
		bb[y2, x2] = an;
		return !dang_chieu;
	}

	public void caidat_mang()
	{
		System.Array.Clear(bb, 0, bb.Length);
		foreach (GameObject g in ds_quan())
		{
			g.SendMessage("get_vt_hientai");
		}
	}

	public void ban_moi()
	{
		xoa_select();
		foreach (GameObject g in ds_quan())
		{
			bo_quan(g);
		}
		System.Array.Clear(bb, 0, bb.Length);
		List_tong.Clear();
		clock_giam_while = false;
		if (GetComponent<cai_dat_up_radom>())
		{
			GetComponent<cai_dat_up_radom>().clear();
		}
	}

	public void thoi_giangiam()
	{
		if (!ingame.master && !ingame.nguoi_2)
		{
			return;
		}
		if (!luoc_di)
		{
			co_do = ingame.nguoi_2;
		}
		tong = float.Parse(PhotonNetwork.room.customProperties["thoigian"].ToString()) * 60f;
		tg_minh = tong;
		tg_ban = tong;
		clock_giam_while = true;
		StartCoroutine(dem_gio());
	}

	IEnumerator dem_gio()
	{
		Image anh = cooldown2.GetComponent<Image>();
		while (clock_giam_while)
		{
			if (luoc_di && !luocdi_xong)
			{
				tg_minh -= Time.deltaTime;
				if (tg_minh <= 0)
				{
					tg_minh = 0;
					luocdi_xong = true;
					playcs.xin_thua();
				}
			}
			if (!luoc_di && !luocdi_xong_ss)
			{
				tg_ban -= Time.deltaTime;
				if (tg_ban <= 0)
				{
					tg_ban = 0;
					luocdi_xong_ss = true;
				}
			}
			anh.fillAmount = tg_minh / tong;
			text_thoi_gian_tong2.SetText((int)tg_ban / 60 + ":" + ((int)tg_ban % 60).ToString("00"));
			yield return null;
		}
	}

	public void nguoi_xem()
	{
		if (!ingame.master && !ingame.nguoi_2 && xem_1)
		{
			xem_1 = false;
			StartCoroutine(cho_xem());
		}
	}

	IEnumerator cho_xem()
	{
		yield return new WaitUntil(() => chuoi != string.Empty);
		if (xem_2)
		{
			xem_2 = false;
			dung_ban(ingame.co3d);
		}
	}

	public void setup_2d_select()
	{
		dung_ban(false);
	}

	public void setup_3d_select()
	{
		dung_ban(true);
	}

	/// <summary>
	/// Rebuilds the pieces from chuoi with the 2D or 3D prefabs of the same names.
	/// </summary>
	void dung_ban(bool d3)
	{
		xoa_select();
		foreach (GameObject g in ds_quan())
		{
			bo_quan(g);
		}
		List<GameObject> mau = new List<GameObject>();
		if (GetComponent<ban_moi>())
		{
			mau.AddRange(d3 ? GetComponent<ban_moi>().con_co_3d : GetComponent<ban_moi>().con_co);
		}
		if (GetComponent<ban_moi_up>())
		{
			mau.AddRange(d3 ? GetComponent<ban_moi_up>().con_co_3d : GetComponent<ban_moi_up>().con_co);
		}
		cai_dat_up_radom rd = GetComponent<cai_dat_up_radom>();
		if (rd)
		{
			mau.AddRange(d3 ? rd.co_do_3d : rd.co_do);
			mau.AddRange(d3 ? rd.co_den_3d : rd.co_den);
		}
		foreach (string p in chuoi.Split(':'))
		{
			if (p != string.Empty)
			{
				string[] a = p.Split(',');
				Instantiate(mau.Find(m => m.name == a[0]), new Vector3(int.Parse(a[1]), int.Parse(a[2]), 0), Quaternion.identity);
			}
		}
		caidat_mang();
	}

	/// <summary>
	/// chuoi after a move: the piece on (x2, y2) leaves, the one on (x1, y1) goes there, renamed to
	/// ten when it was revealed.
	/// </summary>
	void sua_chuoi(int x1, int y1, int x2, int y2, string ten)
	{
		string s = string.Empty;
		foreach (string p in chuoi.Split(':'))
		{
			if (p == string.Empty)
			{
				continue;
			}
			string[] a = p.Split(',');
			if (a[1] == x2.ToString() && a[2] == y2.ToString())
			{
				continue;
			}
			if (a[1] == x1.ToString() && a[2] == y1.ToString())
			{
				a[0] = ten != string.Empty ? ten : a[0];
				a[1] = x2.ToString();
				a[2] = y2.ToString();
			}
			s += a[0] + "," + a[1] + "," + a[2] + ":";
		}
		chuoi = s;
	}

	void xoa_select()
	{
		foreach (GameObject g in GameObject.FindGameObjectsWithTag("select"))
		{
			Destroy(g);
		}
		GameObject quan = choinhankac != string.Empty ? GameObject.Find(choinhankac) : null;
		if (quan != null && quan.GetComponent<click_light_3d>())
		{
			quan.GetComponent<click_light_3d>().tatlight_select();
		}
		choinhankac = string.Empty;
	}

	void quan_ben(bool do_, int che_do)
	{
		foreach (GameObject g in ds_ben(do_))
		{
			g.SendMessage("xet_select_ht", che_do);
		}
	}

	GameObject[] ds_ben(bool do_)
	{
		return GameObject.FindGameObjectsWithTag(do_ ? "Player" : "oject_den");
	}

	List<GameObject> ds_quan()
	{
		List<GameObject> l = new List<GameObject>(ds_ben(true));
		l.AddRange(ds_ben(false));
		return l;
	}

	GameObject tim_quan(int x, int y)
	{
		foreach (GameObject g in ds_quan())
		{
			if (lam_tron(g.transform.position.x) == x && lam_tron(g.transform.position.y) == y)
			{
				return g;
			}
		}
		return null;
	}

	void bo_quan(GameObject g)
	{
		g.tag = "Untagged";
		Destroy(g);
	}

	int lam_tron(float v)
	{
		return Mathf.RoundToInt(v);
	}
}
