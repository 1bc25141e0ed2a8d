/*
 * Runs one networked game table for the local client: the ready handshake between the two seated
 * players, match start, resigning, draw offers, kicking, wins by disconnect and the reset after a
 * match. Ready state travels as Photon RPCs that set master_s and nguoi2_s on every client. Update
 * watches for both flags and, once per start, writes the starting layout into main_cf.chuoi,
 * builds pieces through ban_moi or ban_moi_up, and starts tatsansang_dong_bo, which sets
 * da_san_sang. Results go out through the post coroutine, after which ingame refreshes the score.
 * trangthai_tuychinh tracks the options panel, and several flows close it through seting_on_off
 * first.
 */
using Photon;
using UnityEngine;
using System.Collections;
using System.Linq;
using DoozyUI;
using UnityEngine.UI;

public class player_control : Photon.MonoBehaviour {
    /// <summary>
    /// Set true on every client by the master_ss RPC and cleared by tat_ss_rpc, tatss and ban_moi;
    /// Update starts a match only while both this and nguoi2_s are true.
    /// </summary>
    public bool master_s;
	public bool nguoi2_s;
	public GameObject bat_dau;
	public GameObject san_sang_local;
	public GameObject san_sang_nguoi2;
	public mang_crip main_cf;
	GameObject main_obj;
	GameObject scripts_obj;
	public WorkerInGame ingame;

	public ban_moi ban_moi_v;
	public ban_moi_up ban_moi_up;
	public bool coup;
	/// <summary>
	/// True from the end of tatsansang_dong_bo until ban_moi resets it; resigning, kicking and the
	/// disconnect win all branch on it.
	/// </summary>
	public bool da_san_sang;
	/// <summary>
	/// 1 means the options panel is hidden and the next seting_on_off call opens it; 0 means it is
	/// open and the next call closes it.
	/// </summary>
	int trangthai_tuychinh;
	public Text muc_cuoc;
	public Text cuoc_main;
	/// <summary>
	/// Stake, parsed from the room property in Start and then carried by OnPhotonSerializeView.
	/// </summary>
	public int so_cuoc;
	public InputField main_text_cuoc;
	public GameObject thongbao_coins;
	public GameObject cuoc_duoi_50;
	public GameObject hoa;
	public GameObject khong_hoa;
	public GameObject hoa_text;
	public GameObject thang_fx;
	public GameObject thua_fx;
	[SerializeField]
	cuoc_fx hu_cuoc;
	[SerializeField]
	cau_hoa_fx hu_cau_hoa;
	[SerializeField]
	xin_thua_fx xin_thua_f;
	[SerializeField]
	duoi_fx duoi_f;
	[SerializeField]
	ketban_fx ketban_f;
	bool k_ag;
    public AudioClip batdau;
	public AudioClip thang;
	public AudioClip thua;
	public Text thongbao;
	public bool co3d;
	public string ten_loai;
	string luu_3d;
	public Text loai3d_2d;
	/// <summary>
	/// Looked up on each access; it finds the AudioSource that Start adds.
	/// </summary>
	AudioSource source { get { return GetComponent<AudioSource>(); } }
	void Start () {
		// If the stored preference is neither "true" nor "false", co3d keeps its inspector value.
		luu_3d = "false";
		luu_3d = PlayerPrefs.GetString (ten_loai);
		if (luu_3d == "true") {
			co3d = true;
		}
		if (luu_3d == "false") {
			co3d = false;
		}
		// The label names the mode the toggle would switch to, so it reads "2D" while 3D is on.
		if (co3d) {
			loai3d_2d.text = "2D";
		}
		if (!co3d) {
			loai3d_2d.text = "3D";
		}
		sang_sang_clock = true;
		gameObject.AddComponent<AudioSource>();
		source.playOnAwake = false;
		master_s = false;
		nguoi2_s = false;
		cuoc_duoi_50.SetActive (false);
		k_ag = true;
		da_san_sang = false;
		// Both objects are found by name, so the scene must contain "Main_maneger" and "Scripts"
		// before Start runs.
		main_obj = GameObject.Find ("Main_maneger");
		main_cf = main_obj.GetComponent<mang_crip> ();
		scripts_obj = GameObject.Find ("Scripts");
		ingame = scripts_obj.GetComponent<WorkerInGame> ();
		// The same coup flag picks the layout string and the builder in Update, so only the
		// matching builder is fetched.
		if (!coup) {
			ban_moi_v = main_obj.GetComponent<ban_moi> ();
		} 
		else {
			this.ban_moi_up = main_obj.GetComponent<ban_moi_up> ();
		}
		trangthai_tuychinh = 1;
		// The room's "muccuoc" property must exist and hold an integer; int.Parse throws on
		// anything else.
		string cuoc_but = PhotonNetwork.room.customProperties ["muccuoc"].ToString ();
		cuoc_main.text = cuoc_but;
		so_cuoc = int.Parse (cuoc_but);
		StartCoroutine (show_element_sangsag ());
		thang_fx.SetActive (false);
		thua_fx.SetActive (false);
    }
	public void tatmo3d(){
		StartCoroutine (tatmo_wait ());
	}
	/// <summary>
	/// Saves the flipped mode first. Only if a board is in play (chuoi not empty) does it wait
	/// until main_cf.luoc_di is true, plus one second, before rebuilding the selection. xetcam runs
	/// in both cases.
	/// </summary>
	IEnumerator tatmo_wait(){
		if (co3d) {
			PlayerPrefs.SetString (ten_loai, "false");
			co3d = false;
			loai3d_2d.text = "3D";
			ingame.co3d = false;
			if (main_cf.chuoi != string.Empty) {
				yield return new WaitUntil (() => main_cf.luoc_di);
				yield return new WaitForSeconds (1f);
				main_cf.setup_2d_select ();
			}
			ingame.xetcam ();
		} 
		else {
			PlayerPrefs.SetString (ten_loai, "true");
			co3d = true;
			loai3d_2d.text = "2D";
			ingame.co3d = true;
			if (main_cf.chuoi != string.Empty) {
				yield return new WaitUntil (() => main_cf.luoc_di);
				yield return new WaitForSeconds (1f);
				main_cf.setup_3d_select ();
				if (ingame.nguoi_2) {
					// For the second seat, every object tagged "oject_den" is turned 180 degrees
					// about z after the 3D rebuild.
					GameObject[] quan_den = GameObject.FindGameObjectsWithTag ("oject_den");
					foreach (GameObject quan in quan_den) {
						quan.transform.eulerAngles = new Vector3 (0f, 0f, 180f);
					}
				}
			}
			ingame.xetcam ();
		}
	}
	IEnumerator show_element_sangsag(){
		yield return new WaitForSeconds (0.3f);
		// Spectators (neither master nor nguoi_2) never see the ready button.
		if (ingame.master || ingame.nguoi_2) {
			UIManager.ShowUiElement ("sansang", "cotuong");
		}
	}

    public void thua_main()
    {
        StartCoroutine(xet_thua());
    }
    /// <summary>
    /// Resigns after 0.4 s only if main_cf.bi_all is set by then.
    /// </summary>
    IEnumerator xet_thua(){
        yield return new WaitForSeconds(0.4f);
		if (main_cf.bi_all) {
			xin_thua ();
		}
	}
	/// <summary>
	/// Acts only during a match and only for a seated player. It posts a loss with the local name
	/// in the winner field and the stake, closes the options panel if open, and resets the board on
	/// every client through ban_moi_rpc.
	/// </summary>
	public void xin_thua(){
		if (da_san_sang) {	
			if (ingame.master || ingame.nguoi_2) {
				StartCoroutine (post (ingame.ten_local, ingame.ten_doi_thu, "thua", so_cuoc));
				StartCoroutine (delay_hieuungthangthua ());
			
				if (trangthai_tuychinh == 0) {
					seting_on_off ();
				}

				photonView.RPC ("ban_moi_rpc", PhotonTargets.All);
			}
		}
	}
	/// <summary>
	/// Shows the local loss effect, sets luoc_di true locally, then tells the other clients through
	/// thang_rpc, which sets it false there.
	/// </summary>
	IEnumerator delay_hieuungthangthua(){
		yield return new WaitForSeconds (0.3f);
		thua_fx.SetActive (true);
		thua_fx.GetComponent<TextFx.TextFxUGUI> ().SetText (fb_crip.fb_login+ " Thua");
		thua_fx.GetComponent<TextFx.TextFxUGUI> ().AnimationManager.PlayAnimation (0, close_thua);
		adio_thua ();
		main_cf.luoc_di = true;
		photonView.RPC ("thang_rpc", PhotonTargets.Others, fb_crip.fb_login);
	}
	[PunRPC]
	void thang_rpc(string ten_thua){
		if (ingame.master || ingame.nguoi_2) {
			thang_fx.SetActive (true);
			thang_fx.GetComponent<TextFx.TextFxUGUI> ().AnimationManager.PlayAnimation (0, close_thangfx);
			adio_thang ();
		}
		if (!ingame.master && !ingame.nguoi_2) {
			thua_fx.SetActive (true);
			thua_fx.GetComponent<TextFx.TextFxUGUI> ().SetText (ten_thua + " Thua");
			thua_fx.GetComponent<TextFx.TextFxUGUI> ().AnimationManager.PlayAnimation (0, close_thua);
		}
		main_cf.luoc_di = false;
	}
	void close_thua(){

		thua_fx.SetActive (false);
	}
	void close_thangfx(){
		thang_fx.SetActive (false);
	}
	[PunRPC]
	void kich_on_off(){
		if (ingame.master || ingame.nguoi_2) {
			thongbao_static.duoi = true;
		}
	}
	/// <summary>
	/// Master only, and only outside a match. The first loop leaves possition at the last listed
	/// player's ID, or 0 when nobody else is in the room. The target is the lowest ID among other
	/// players: IDs 5, 3, 7 give doi_so 3. kich_on_off goes to all other clients before that
	/// player's connection is closed.
	/// </summary>
	public void kick_palyer(){
		
		if ((!da_san_sang) &&(PhotonNetwork.isMasterClient)) {
			int possition = 0;
			foreach (var player in PhotonNetwork.otherPlayers) {
				possition = player.ID;
			}
			if (possition != 0) {
				PhotonPlayer[] players;
				players = PhotonNetwork.otherPlayers;
				int doi_so = players [0].ID;
				for (int i = 1; i < players.Length; i++) {
					if (players [i].ID < doi_so) {
						doi_so = players [i].ID;
					}
				}
				foreach (var player in PhotonNetwork.otherPlayers) {
					if (doi_so == player.ID) {
						photonView.RPC ("kich_on_off", PhotonTargets.Others);
						PhotonNetwork.CloseConnection (player);
						UIManager.HideUiElement ("tuychinh", "cotuong");
					}
				}
			}
		}	
	}
	/// <summary>
	/// PUN callback. If the opponent leaves mid-match, the local seated player is credited a win
	/// with the stake and the board resets. Any opponent departure also clears both ready flags
	/// everywhere.
	/// </summary>
	public void OnPhotonPlayerDisconnected(PhotonPlayer player) 
	{
		if (ingame.master || ingame.nguoi_2) {
			if (da_san_sang && (player.NickName == ingame.ten_doi_thu)) {
				thang_fx.SetActive (true);
				thang_fx.GetComponent<TextFx.TextFxUGUI> ().AnimationManager.PlayAnimation (0, close_thangfx);
				StartCoroutine (post (ingame.ten_local, ingame.ten_doi_thu, "thang", so_cuoc));
				adio_thang ();
				photonView.RPC ("ban_moi_rpc", PhotonTargets.All);
				da_san_sang = false;

			}
			if (player.NickName == ingame.ten_doi_thu) {
				UIManager.ShowUiElement ("sansang", "cotuong");
				if (ingame.master || ingame.nguoi_2) {
					photonView.RPC ("tat_ss_rpc", PhotonTargets.All);
				}
				san_sang_local.SetActive (false);
				san_sang_nguoi2.SetActive (false);
			}
		}
        ingame.xet_player ();
		if (ingame.master || ingame.nguoi_2) {
			if (!da_san_sang) {
				UIManager.ShowUiElement ("sansang", "cotuong");
			}
		}
	}

	public void hoa_dongy(){
		// A draw is posted with 0 coins. The three RPCs show the draw text, reset the board after
		// 2 s and close the offer after 0.2 s.
		StartCoroutine (post (ingame.ten_local, ingame.ten_doi_thu, "hoa", 0));
		photonView.RPC ("hoa_text_rpc", PhotonTargets.All);
		photonView.RPC ("ban_moi_rpc", PhotonTargets.All);
		photonView.RPC ("hoa_dong_rpc", PhotonTargets.All);
	}
	[PunRPC]
	void ban_moi_rpc(){	
		StartCoroutine (ban_moi ());
	}
	/// <summary>
	/// The 2 s wait lets the result effects play before the board state is cleared. Spectators get
	/// xem_1 and xem_2 set so they keep watching the next match.
	/// </summary>
	IEnumerator ban_moi(){
		yield return new WaitForSeconds (2f);
		main_cf.ban_moi ();
		if (trangthai_tuychinh == 0) {
			seting_on_off ();
		}
		main_cf.choinhankac = string.Empty;
		if (ingame.master || ingame.nguoi_2) {
			UIManager.ShowUiElement ("sansang", "cotuong");
		}
		da_san_sang = false;
		main_cf.so_nuoc_di = 0;
		master_s = false;
		nguoi2_s = false;
		main_cf.chuoi = string.Empty;
		if (!ingame.master && !ingame.nguoi_2) {
			main_cf.xem_1 = true;
			main_cf.xem_2 = true;
		}
	}

	public void cau_hoa(){
		if (ingame.master || ingame.nguoi_2) {
			// An offer needs more than two moves (3 passes, 2 does not). The move count resets to
			// 0, so a new offer needs three more moves.
			if (main_cf.so_nuoc_di > 2) {			
				photonView.RPC ("hoa_rpc", PhotonTargets.All);
				hoa.SetActive (false);
				if (trangthai_tuychinh == 0) {
					seting_on_off ();
				}
				main_cf.so_nuoc_di = 0;
			}
		}
	}
	void adio_thua(){
		source.clip = thua;
		source.PlayOneShot(thua);
	}
	void adio_thang(){
		source.clip = thang;
		source.PlayOneShot(thang);
	}
	public void dong(){
		if (trangthai_tuychinh == 0) {
			seting_on_off ();
		}
	}
	[PunRPC]
	void hoa_text_rpc(){
		hoa_text.SetActive (true);
	}
	[PunRPC]
	void hoa_rpc(){
		if (ingame.master || ingame.nguoi_2) {
			hoa.SetActive (true);
		}
	}
	[PunRPC]
	void hoa_dong_rpc(){
		StartCoroutine(tat_hoa ());
	}
	IEnumerator tat_hoa(){
		yield return new WaitForSeconds (0.2f);

		hoa.SetActive (false);
	}
	public void huy_hoa(){
		photonView.RPC ("huy_hoa_rpc", PhotonTargets.All);
		khong_hoa.SetActive (false);
	}
	[PunRPC]
	void huy_hoa_rpc(){
		StartCoroutine(tat_hoa ());
		khong_hoa.SetActive (true);
	}
	public void showtuychinh()
	{
		UIManager.ShowUiElement("tuychinh", "cotuong");
	}
	public void hidetuychinh()
	{
		UIManager.HideUiElement("tuychinh", "cotuong");
	}
	/// <summary>
	/// Case 0 closes the panel and restores the ready button. Case 1 opens it and sets each
	/// button's effect from the current state. In case 1, the bet button gets cuoc_off_fx only for
	/// a master with nobody ready and no match. The draw button gets hoa_off_fx once more than two
	/// moves are made. The kick button turns off for a master outside a match. The friend button
	/// turns off when the room holds more than one player.
	/// </summary>
	public void seting_on_off()
	{
		switch (trangthai_tuychinh)
		{
		case 0:
			hidetuychinh();
			if (master_s || nguoi2_s || !PhotonNetwork.isMasterClient) {
				hu_cuoc.cuoc_on_fx ();
			}
			if (!da_san_sang) {
				if (ingame.master || ingame.nguoi_2) {
					UIManager.ShowUiElement ("sansang", "cotuong");
				}
			}
			trangthai_tuychinh = 1;
			break;
		case 1:	
			showtuychinh();
			if (!master_s && !nguoi2_s && !da_san_sang && PhotonNetwork.isMasterClient) {
				hu_cuoc.cuoc_off_fx ();
			} 
			if (master_s || nguoi2_s || !PhotonNetwork.isMasterClient) {
				hu_cuoc.cuoc_on_fx ();
			}
			if (main_cf.so_nuoc_di > 2) {		
				hu_cau_hoa.hoa_off_fx ();
			} 
			else {
				hu_cau_hoa.hoa_on_fx ();
			}
			if (da_san_sang) {
				if (ingame.master || ingame.nguoi_2) {
					xin_thua_f.off ();
				}
			} else {
				xin_thua_f.on ();
			}
			if (PhotonNetwork.isMasterClient) {
				if (!da_san_sang) {
					duoi_f.off ();
				} else {
					duoi_f.on ();
				}
			} else {
				duoi_f.on ();
			}
			if (!da_san_sang) {
				UIManager.HideUiElement ("sansang","cotuong");
			}
			PhotonPlayer[] players;
			players = PhotonNetwork.playerList;
			if (players.Length > 1) {
				ketban_f.off ();
			} 
			else {
				ketban_f.on ();
			}
                trangthai_tuychinh = 0;
			break;
		}
	}


	/// <summary>
	/// Guard so the start block in Update runs once per ready pair. Update clears it, and
	/// tatsansang_dong_bo sets it back after 1.2 s.
	/// </summary>
	bool sang_sang_clock = true;
	/// <summary>
	/// Every client, spectators included, writes the layout string, but only seated players build
	/// pieces. Each colon-separated entry is name,column,row. The coordinates shown run from 0 to 8
	/// and from 0 to 9.
	/// </summary>
	void Update () {
		if (master_s && nguoi2_s && sang_sang_clock) {
			
			if (!coup) {
				main_cf.chuoi = "xe_1,0,0:xe_2,8,0:ma_1,1,0:ma_2,7,0:tuong_1,2,0:tuong_2,6,0:si_1,3,0:si_2,5,0:vua_do,4,0:Phao_1,1,2:Phao_2,7,2:chot_1,0,3:chot_2,2,3:chot_3,4,3:chot_4,6,3:chot_5,8,3:xe_den_1,0,9:xe_den_2,8,9:vua_den,4,9:ma_den_1,1,9:ma_den_2,7,9:tuong_den_1,2,9:tuong_den_2,6,9:si_den_1,3,9:si_den_2,5,9:phao_den_1,1,7:phao_den_2,7,7:chot_den_1,0,6:chot_den_2,2,6:chot_den_3,4,6:chot_den_4,6,6:chot_den_5,8,6:";
				if (ingame.master || ingame.nguoi_2) {
                    if (!co3d) {
                        ban_moi_v.caidat_con_co();
                    }
                    else {
                        ban_moi_v.caidat_con_co_3d();
                    }
					// Colour is assigned only while luoc_di is true; otherwise co_do keeps its
					// previous value.
					if (ingame.master && main_cf.luoc_di) {
						main_cf.co_do = true;
					}
					if (ingame.nguoi_2 && main_cf.luoc_di) {
						main_cf.co_do = false;
					}
				}
				
				StartCoroutine (tatsansang_dong_bo ());
			} 
			else {			
				main_cf.chuoi = "up_xe_do_1,0,0:up_xe_do_2,8,0:up_ma_do_1,1,0:up_ma_do_2,7,0:up_tuong_do_1,2,0:up_tuong_do_2,6,0:up_si_do_1,3,0:up_si_do_2,5,0:vua_do,4,0:up_phao_do_1,1,2:up_phao_do_2,7,2:up_chot_do_1,0,3:up_chot_do_2,2,3:up_chot_do_3,4,3:up_chot_do_4,6,3:up_chot_do_5,8,3:up_xe_den_1,0,9:up_xe_den_2,8,9:vua_den,4,9:up_ma_den_1,1,9:up_ma_den_2,7,9:up_tuong_den_1,2,9:up_tuong_den_2,6,9:up_si_den_1,3,9:up_si_den_2,5,9:up_phao_den_1,1,7:up_phao_den_2,7,7:up_chot_den_1,0,6:up_chot_den_2,2,6:up_chot_den_3,4,6:up_chot_den_4,6,6:up_chot_den_5,8,6:";
				if (ingame.master || ingame.nguoi_2) {
                    if (!co3d) {
                        ban_moi_up.caidat_con_co();
                    }
                    else {
                        ban_moi_up.caidat_con_co_3d();
                    }				
					if (ingame.master && main_cf.luoc_di) {
						main_cf.co_do = true;
					}
					if (ingame.nguoi_2 && main_cf.luoc_di) {
						main_cf.co_do = false;
					}
				}
				StartCoroutine (tatsansang_dong_bo ());
			}
			// tatss clears the ready flags again after 3 s, after tatsansang_dong_bo has already
			// reset them at 1.2 s.
			StartCoroutine (tatss ());
			sang_sang_clock = false;
		}
	}
	/// <summary>
	/// Prepares main_cf before the 1.2 s wait. After it, the timer and spectator view start and the
	/// ready flags are cleared on all clients. da_san_sang then becomes true and the start effect
	/// plays.
	/// </summary>
	IEnumerator tatsansang_dong_bo(){
		main_cf.caidat_mang ();
		main_cf.choinhankac = string.Empty;
        ingame.xet_player();
        main_cf.clock_giam_while = false;
		main_cf.luocdi_xong = false;
		main_cf.luocdi_xong_ss = false;
		yield return new WaitForSeconds (1.2f);
		main_cf.thoi_giangiam ();		
		main_cf.nguoi_xem ();
		san_sang_local.SetActive (false);
		san_sang_nguoi2.SetActive (false);
		photonView.RPC ("tat_ss_rpc", PhotonTargets.All);
		sang_sang_clock = true;
		da_san_sang = true;
		adio_batdau ();
		StartCoroutine (hieu_ungbatdau ());
	}
	IEnumerator hieu_ungbatdau(){
		UIManager.ShowUiElement ("batdau","cotuong");
		yield return new WaitForSeconds (2.5f);
		UIManager.HideUiElement ("batdau","cotuong");
	}

	IEnumerator tatss(){
		yield return new WaitForSeconds (3f);
		san_sang_local.SetActive (false);
		san_sang_nguoi2.SetActive (false);
		master_s = false;
		nguoi2_s = false;
	}
	[PunRPC]
	void tat_ss_rpc(){
		master_s = false;
		nguoi2_s = false;
	}
	/// <summary>
	/// Both seat branches stop when the stake exceeds the local coins: a stake of 100 with 80 coins
	/// shows the coins notice and sends no ready RPC. Otherwise the board is prepared and the
	/// matching ready RPC goes to every client.
	/// </summary>
	public void san_sang()
	{
        ingame.xet_player();
		if (ingame.master) {
			cuoc_main.text = so_cuoc.ToString ();
			if (so_cuoc > ingame.coins_local) {
				thongbao_coins.SetActive (true);
				return;
			}
			san_sang_local.SetActive (true);
			main_cf.caidat_mang ();
			main_cf.refesh_chieu ();
			main_cf.bi_all = false;
			photonView.RPC ("master_ss", PhotonTargets.All);
			// master_ss has just turned on san_sang_nguoi2 here too, so it is hidden again unless
			// the other player is already ready.
			if (!nguoi2_s) {
				san_sang_nguoi2.SetActive (false);
			}
			UIManager.HideUiElement("sansang", "cotuong");
		}
		if (ingame.nguoi_2) {
			cuoc_main.text = so_cuoc.ToString ();
			if (so_cuoc > ingame.coins_local) {
				thongbao_coins.SetActive (true);
				return;
			}
			san_sang_local.SetActive (true);
			main_cf.caidat_mang ();
			main_cf.refesh_chieu ();
			main_cf.bi_all = false;
			photonView.RPC ("nguoi2_ss", PhotonTargets.All);
			if (!master_s) {
				san_sang_nguoi2.SetActive (false);
			}
			UIManager.HideUiElement ("sansang", "cotuong");
		}
	}
	[PunRPC]
	void nguoi2_ss()
	{
		nguoi2_s = true;
		san_sang_nguoi2.SetActive (true);

    }
	[PunRPC]
	void master_ss()
	{
		master_s = true;
		san_sang_nguoi2.SetActive (true);

    }
	void adio_batdau(){
		source.clip = batdau;	
		source.PlayOneShot(batdau);
	}
	IEnumerator tatsansang(){
		yield return new WaitForSeconds (1f);
		photonView.RPC ("tat_san_sang_rpc", PhotonTargets.All);
	}

    [PunRPC]
	void tat_san_sang_rpc(){
		san_sang_local.SetActive (false);
		san_sang_nguoi2.SetActive (false);
		master_s = false;
		nguoi2_s = false;
		da_san_sang = true;
		adio_batdau ();
		StartCoroutine (hieu_ungbatdau ());
	}
	public void dong_chat()
	{
		if (!da_san_sang) {
			UIManager.ShowUiElement ("sansang","cotuong");
		}
	}
	/// <summary>
	/// When someone joins while the master is ready, san_sang runs again so master_ss also reaches
	/// the newcomer.
	/// </summary>
	public void OnPhotonPlayerConnected(PhotonPlayer player) 
	{
		if (ingame.master && master_s) {
			san_sang ();			
		}
    }
	public void tien_cuoc(){	
	}
	void thong_bao(){
		UIManager.ShowUiElement ("thongbao","cotuong");
		StartCoroutine (an_tt ());
	}
	IEnumerator an_tt(){
		yield return new WaitForSeconds (3f);
		UIManager.HideUiElement ("thongbao","cotuong");
	}
	public void tat_cuoc_duoi_50(){
		StartCoroutine (tat_cuoc_50 ());
	}
	IEnumerator tat_cuoc_50(){
		yield return new WaitForSeconds (0.2f);
		cuoc_duoi_50.SetActive (false);
	}
	[PunRPC]
	void cuoc_main_tex_update(int sc){
		cuoc_main.text = sc.ToString ();
	}
	/// <summary>
	/// The writing side sends so_cuoc and receiving clients overwrite theirs, so a PhotonView must
	/// observe this component for the stake to sync.
	/// </summary>
	public void OnPhotonSerializeView (PhotonStream stream, PhotonMessageInfo info){
		if(stream.isWriting)
		{
			stream.SendNext (so_cuoc);
		}
		else{
			so_cuoc = (int)stream.ReceiveNext ();
		}
	}
	public void tat_thongbao_coins(){
		StartCoroutine(tat_tt_coins());
	}
	IEnumerator tat_tt_coins(){
		yield return new WaitForSeconds (0.2f);
		thongbao_coins.SetActive (false);
	}
	/// <summary>
	/// Sends the two names, coin amount and result code as form fields. Once the request finishes,
	/// ingame.update_tiso refreshes the score.
	/// </summary>
	IEnumerator post(string usename1, string usename2, string thang_thua_hoa,int coins)
	{
		WWWForm mForm = new WWWForm();
		mForm.AddField("namethang", usename1);
		mForm.AddField("namethua", usename2);
		mForm.AddField ("socoins",coins);
		mForm.AddField ("xuly", thang_thua_hoa);
		WWW www = new WWW("http://gameserver.example/thangthua4.php", mForm);
		Debug.Log("Processing...");
		yield return www;
        ingame.update_tiso();

    }
}
