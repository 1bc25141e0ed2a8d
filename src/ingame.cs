/*
 * Runs the in-room table screen for up to four Photon players. On start it reads the room's stake,
 * loads the local player's profile from a web endpoint, and places the other players in three
 * opponent seats ordered by ascending Photon player ID. The `item` map and the `vitriban` flags
 * track which nickname sits in which seat: `sapxep` rebuilds the seating from scratch, while
 * `vaophong` and `raphong` add or remove one player. Each seat's labels come from a
 * comma-separated web reply, plus a Facebook picture when the login flag is set. Leaving fades a
 * black overlay and then leaves the room; leaving, disconnecting, failing to connect or pausing
 * the app all end in the Login scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Photon;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Facebook.Unity;
using TMPro;
using GUIAnimator;

public class ingame : Photon.MonoBehaviour {

	/// <summary>
	/// Marks the local player's position (1 to 4) among players sorted by ID; set by `sapxep`,
	/// which derives `vitri` from the last flag that is true.
	/// </summary>
	public bool g1,g2,g3,g4;
	public string namelocal;
	public int coinslocal_int;
	public Text nameloc;
	public Sprite avtas;

	public Image localimage;
	public Text coinslocal;
	public GameObject chat_textlocal;
	public Text thanglocal;
	public Text thualocal;
	public GameObject avta1;
	public string name1;
	public Text nav1;
	public Sprite avtas1;
	public Image image1;
	public Text coins1;
	public GameObject chat_text1;
	public Text thang1;
	public Text thua1;
	public GameObject avta2;
	public string name2;
	public Text nav2;
	public Sprite avtas2;
	public Image image2;
	public Text coins2;
	public GameObject chat_text2;
	public Text thang2;
	public Text thua2;
	public GameObject avta3;
	public string name3;
	public Text nav3;
	public Sprite avtas3;
	public Image image3;
	public Text coins3;
	public GameObject chat_text3;
	public Text thang3;
	public Text thua3;

	/// <summary>
	/// Player count taken at the last `sapxep` or `up_list` call.
	/// </summary>
	public int so_g;
	/// <summary>
	/// The local Photon ID, captured in `Start` before `sapxep` runs, because `sapxep` compares
	/// sorted IDs against it.
	/// </summary>
	int idlocal;
	public int vitri;
	/// <summary>
	/// The room's "muccuoc" property parsed as an int in `Start`.
	/// </summary>
	public int so_cuoc;
	public Text cuoc_main;
	[SerializeField]
	maingamecao maingamecaos;
	public string loai;
	public string name0;
	/// <summary>
	/// Tell whether opponent seats 1 to 3 are taken; `vaophong` fills the first false one and
	/// `raphong` clears it.
	/// </summary>
	public bool vitriban1, vitriban2, vitriban3;
	/// <summary>
	/// Maps nickname to opponent seat 1 to 3. `Dictionary.Add` throws on a name that is already
	/// present, so a name must be removed by `raphong` before it is seated again.
	/// </summary>
	public Dictionary<string, int> item = new Dictionary<string, int>();
	/// <summary>
	/// Filled by `vitriss` with every player's position 1 to 4, keyed by nickname; it is not
	/// cleared there.
	/// </summary>
	public Dictionary<string, int> item_ss = new Dictionary<string, int>();
	public int vitri_ss;

	/// <summary>
	/// Overlay whose alpha `LoadLevelProgress` raises from 0 to 1 before leaving the room.
	/// </summary>
	public GameObject black_sreen;

		

	/// <summary>
	/// Without a Photon connection this jumps to "menugame" and disables the component, so `Start`
	/// is never called and never reads `PhotonNetwork.room`. Otherwise the three seats start hidden
	/// until `sapxep` fills them.
	/// </summary>
	public void Awake(){
		if (PhotonNetwork.connected == false) {
			SceneManager.LoadScene ("menugame");
			enabled = false;
			return;
		}

		avta1.SetActive(false);
		avta2.SetActive(false);
		avta3.SetActive(false);
		g1 = false; g2 = false; g3 = false; g4 = false;
		bl_Login.dangnhap = false;
	}
	/// <summary>
	/// Keeps the screen awake, finds the local player, starts its profile fetch and status post,
	/// reads the room stake, and only then seats everyone.
	/// </summary>
	void Start(){
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		vitriban1 = false;
		vitriban2 = false;
		vitriban3 = false;
		foreach (PhotonPlayer players in PhotonNetwork.playerList) {
			if (players.IsLocal) {
				namelocal = players.NickName;
				idlocal = players.ID;
				// Besides filling the local labels, this fetch may leave the room when the coins
				// are below four times the stake.
				StartCoroutine (getcoins_ten_local (namelocal));
				StartCoroutine (trangthai1 (namelocal));
			}
		}

		// The "muccuoc" custom property must exist and hold an integer string, or `int.Parse`
		// throws. For example, "100" is shown as is and sets `so_cuoc` to 100.
		// `getcoins_ten_local` later parses `cuoc_main.text` again for the coins check.
		string cuoc_lay = PhotonNetwork.room.customProperties ["muccuoc"].ToString();
		cuoc_main.text = cuoc_lay;
		so_cuoc = int.Parse (cuoc_lay);
		// Runs after the loop above so that `idlocal` is already set.
		sapxep ();
	}

	public void showcoinslocal(){
		StartCoroutine (getcoins_ten_local (namelocal));

	}
	/// <summary>
	/// Posts the name with "trangthai0" set to "0" and ignores the reply; an empty name sends
	/// nothing.
	/// </summary>
	IEnumerator trangthai1(string usename){
		if (usename != string.Empty) {
			WWWForm mForm = new WWWForm ();
			mForm.AddField ("name", usename);
			mForm.AddField ("trangthai0", "0");
			WWW www = new WWW ("http://gameserver.example/posttrangthai.php", mForm);
			yield return www;
			
		}
	}
	/// <summary>
	/// Refetches the labels of every seated player. Names missing from `item`, such as the local
	/// player, read 0 from `TryGetValue` and are skipped.
	/// </summary>
	public void capnhapdiem(){
		foreach (PhotonPlayer players in PhotonNetwork.playerList) {
			int vitris=0;
			item.TryGetValue (players.NickName, out vitris);
			if (vitris==1) {
				StartCoroutine (getcoins_avata1 (players.NickName));

			}
			if (vitris==2) {
				StartCoroutine (getcoins_avata2 (players.NickName));

			}
			if (vitris==3) {
				StartCoroutine (getcoins_avata3 (players.NickName));

			}
		}
	}
	public void up_list(){
		so_g=PhotonNetwork.playerList.Length;

	}
	/// <summary>
	/// Ranks players exactly as `sapxep` does, but records every player, the local one included,
	/// into `item_ss` as positions 1 to 4 and sets `vitri_ss`. With fewer than two players nothing
	/// is added, and `vitri_ss` becomes 1 only for the master client.
	/// </summary>
	public void vitriss (){
		bool g1_ss=false, g2_ss=false, g3_ss=false, g4_ss=false;
		if (PhotonNetwork.isMasterClient){
			g1_ss = true;
			g2_ss = false; 
			g3_ss = false; 
			g4_ss = false;
		}
		int so_gg=PhotonNetwork.playerList.Length;
		List<int> list = new List<int>();
		foreach (PhotonPlayer players in PhotonNetwork.playerList){
			list.Add(players.ID);
		}
		// Ascending IDs decide positions: the lowest ID is position 1, the next is 2, and so on.
		list.Sort();
		if (so_gg >= 2) {
			if (so_gg >= 2) {
				int p1 = list[0];
				foreach (PhotonPlayer players in PhotonNetwork.playerList){
					if (p1 == players.ID){
						item_ss.Add (players.NickName, 1);
					}

				}


				int p2 = list[1];
				if (p2 == idlocal){
					g1_ss = false;
					g2_ss = true; 
					g3_ss = false; 
					g4_ss = false;
				}
				foreach (PhotonPlayer players in PhotonNetwork.playerList){
					if (p2 == players.ID){
						item_ss.Add (players.NickName, 2);
					}

				}

				if (so_gg >= 3){
					int p3 = list[2];
					if (p3 == idlocal){
						g1_ss = false;
						g2_ss = false; 
						g3_ss = true; 
						g4_ss = false;
					}
					foreach (PhotonPlayer players in PhotonNetwork.playerList){
						if (p3 == players.ID){
							item_ss.Add (players.NickName, 3);
						}

					}

				}

				if (so_gg >= 4){
					int p4 = list[3];
					if (p4 == idlocal){
						g1_ss = false;
						g2_ss = false; 
						g3_ss = false; 
						g4_ss = true;
					}
					foreach (PhotonPlayer players in PhotonNetwork.playerList){
						if (p4 == players.ID){
							item_ss.Add (players.NickName, 4);
						}

					}

				}

			}

		}
		// The last true flag wins; if none is true, `vitri_ss` keeps its previous value.
		if( g1_ss == true)
			vitri_ss=1;
		if( g2_ss == true)
			vitri_ss=2;
		if( g3_ss == true)
			vitri_ss=3;
		if( g4_ss == true)
			vitri_ss=4;


	}



	/// <summary>
	/// Seats one newly joined player in the first free seat, trying 1, then 2, then 3. Clearing
	/// `vp` stops the same player from also taking a later seat; when all three seats are taken
	/// nothing happens. For example, with seat 1 taken and seat 2 free, the player goes to seat 2.
	/// </summary>
	public void vaophong(string namein){
		bool vp = true;
		if (vitriban1 == false) {
			avta1.SetActive (true);
			chat_text1.name = namein;
			if (loai == "cao") {
				maingamecaos.nhacai1.name = namein + "master";
				maingamecaos.chuong1.name = namein + "chuong";
			}
			StartCoroutine (getcoins_avata1 (namein));
			vitriban1 = true;
			item.Add (namein, 1);
			vp = false;
		}
		if (vitriban2 == false && vp == true) {
			avta2.SetActive (true);
			chat_text2.name = namein;
			if (loai == "cao") {
				maingamecaos.nhacai2.name = namein + "master";
				maingamecaos.chuong2.name = namein + "chuong";
			}
			StartCoroutine (getcoins_avata2 (namein));
			vitriban2 = true;
			item.Add (namein, 2);
			vp = false;
		}
		if (vitriban3 == false && vp == true) {
			avta3.SetActive (true);
			chat_text3.name = namein;
			if (loai == "cao") {
				maingamecaos.nhacai3.name = namein + "master";
				maingamecaos.chuong3.name = namein + "chuong";
			}
			StartCoroutine (getcoins_avata3 (namein));
			item.Add (namein, 3);
			vitriban3 = true;
		}
	}
	/// <summary>
	/// Frees the seat recorded for this name and hides its avatar. An unknown name reads 0 and
	/// changes nothing. The avatar is looked up by scene name; `GameObject.Find` returns null for
	/// missing or inactive objects, hence the check.
	/// </summary>
	public void raphong(string nameout){
		int vitris=0;
		item.TryGetValue (nameout, out vitris);
		if (vitris==1) {
			vitriban1 = false;
			GameObject avata=GameObject.Find("avata1");
			if (avata) {
				avata.SetActive(false);
}
			item.Remove (nameout);
		}
		if (vitris==2) {
			vitriban2 = false;
			GameObject avata=GameObject.Find("avata2");
			if (avata) {
				avata.SetActive(false);
			}
			item.Remove (nameout);
		}
		if (vitris==3) {
			vitriban3 = false;
			GameObject avata=GameObject.Find("avata3");
			if (avata) {
				avata.SetActive(false);
			}
			item.Remove (nameout);
		}
	}


	/// <summary>
	/// Rebuilds all seating from the current player list. It hides the seats, clears the seat
	/// names, ranks players by ascending ID, finds the local position, and then fills the opponent
	/// seats in rank order, skipping the local player. For example, with IDs 1, 2, 5 and 7 and a
	/// local ID of 5, the local player is position 3, and seats 1 to 3 receive the players with IDs
	/// 1, 2 and 7. Entries go into `item` with `Add`.
	/// </summary>
	public void sapxep () {
		g1 = false; g2 = false; g3 = false; g4 = false;
		avta1.SetActive(false);
		avta2.SetActive(false);
		avta3.SetActive(false);
		name1=string.Empty;
		name2=string.Empty;
		name3=string.Empty;
		// The master starts as position 1; a later ID match against `idlocal` overrides it.
		if (PhotonNetwork.isMasterClient){
			g1 = true;
			g2 = false; g3 = false; g4 = false;
		}
		so_g=PhotonNetwork.playerList.Length;
		List<int> list = new List<int>();
		foreach (PhotonPlayer players in PhotonNetwork.playerList){
			list.Add(players.ID);
		}
		list.Sort();
		// With a single player no names are set and no seat is filled.
		if (so_g >= 2) {
			if (so_g >= 2) {
				int p1 = list[0];
				foreach (PhotonPlayer players in PhotonNetwork.playerList){
					if (p1 == players.ID){
						name0 = players.NickName;
					}

				}


				// `name0` to `name3` hold the nicknames at ranks 1 to 4; only the three that are
				// not local are shown.
				int p2 = list[1];
				if (p2 == idlocal){
					g1 = false;
					g2 = true; g3 = false; g4 = false;
				}
				foreach (PhotonPlayer players in PhotonNetwork.playerList){
					if (p2 == players.ID){
						name1 = players.NickName;
					}

				}

				if (so_g >= 3){
					int p3 = list[2];
					if (p3 == idlocal){
						g1 = false;
						g2 = false; g3 = true; g4 = false;
					}
					foreach (PhotonPlayer players in PhotonNetwork.playerList){
						if (p3 == players.ID){
							name2 = players.NickName;
						}

					}

				}

				if (so_g >= 4){
					int p4 = list[3];
					if (p4 == idlocal){
						g1 = false;
						g2 = false; g3 = false; g4 = true;
					}
					foreach (PhotonPlayer players in PhotonNetwork.playerList){
						if (p4 == players.ID){
							name3 = players.NickName;
						}

					}

				}

			}

		}
		// Converts the single true flag into `vitri`; if none is set, `vitri` keeps its old value.
		if( g1 == true)
			vitri=1;
		if( g2 == true)
			vitri=2;
		if( g3 == true)
			vitri=3;
		if( g4 == true)
			vitri=4;
		if (so_g >= 2) {
			// Local at rank 1, so seats get ranks 2, 3 and 4.
			if (g1 == true) {
				//1
				avta1.SetActive(true);
				chat_text1.name = name1;
				vitriban1 = true;
				item.Add (name1, 1);
				if (loai == "cao") {
					maingamecaos.nhacai1.name = name1 + "master";
					maingamecaos.chuong1.name = name1 + "chuong";
				}
				StartCoroutine (getcoins_avata1 (name1));
				if (so_g >= 3) {
					//2
					avta2.SetActive (true);
					chat_text2.name = name2;
					vitriban2 = true;
					item.Add (name2, 2);
					if (loai == "cao") {
						maingamecaos.nhacai2.name = name2 + "master";
						maingamecaos.chuong2.name = name2 + "chuong";
					}
					StartCoroutine (getcoins_avata2 (name2));
				}
				if (so_g >= 4) {
					//3
					avta3.SetActive(true);
					chat_text3.name = name3;
					vitriban3 = true;
					item.Add (name3, 3);
					if (loai == "cao") {
						maingamecaos.nhacai3.name = name3 + "master";
						maingamecaos.chuong3.name = name3 + "chuong";
					}
					StartCoroutine (getcoins_avata3 (name3));
				}

			}
			// Local at rank 2, so seats get ranks 1, 3 and 4.
			if (g2 == true) {
				//1
				avta1.SetActive (true);
				chat_text1.name = name0;
				vitriban1 = true;
				item.Add (name0, 1);
				if (loai == "cao") {
					maingamecaos.nhacai1.name = name0 + "master";
					maingamecaos.chuong1.name = name0 + "chuong";
				}
				StartCoroutine (getcoins_avata1 (name0));
				if (so_g >= 3) {
					//2
					avta2.SetActive (true);
					chat_text2.name = name2;
					vitriban2 = true;
					item.Add (name2, 2);
					if (loai == "cao") {
						maingamecaos.nhacai2.name = name2 + "master";
						maingamecaos.chuong2.name = name2 + "chuong";
					}
					StartCoroutine (getcoins_avata2 (name2));
				}
				if (so_g >= 4) {
					//3
					avta3.SetActive(true);
					chat_text3.name = name3;
					vitriban3 = true;
					item.Add (name3, 3);
					if (loai == "cao") {
						maingamecaos.nhacai3.name = name3 + "master";
						maingamecaos.chuong3.name = name3 + "chuong";
					}
					StartCoroutine (getcoins_avata3 (name3));
				}

			}
			// Local at rank 3, so seats get ranks 1, 2 and 4.
			if (g3 == true) {
				//1
				avta1.SetActive (true);
				chat_text1.name =name0;
				vitriban1 = true;
				item.Add (name0, 1);
				if (loai == "cao") {
					maingamecaos.nhacai1.name =name0+ "master";
					maingamecaos.chuong1.name = name0+ "chuong";
				}
				StartCoroutine (getcoins_avata1 (name0));
				if (so_g >= 3) {
					//2
					avta2.SetActive (true);
					chat_text2.name = name1;
					vitriban2 = true;
					item.Add (name1, 2);
					if (loai == "cao") {
						maingamecaos.nhacai2.name = name1 + "master";
						maingamecaos.chuong2.name = name1 + "chuong";
					}
					StartCoroutine (getcoins_avata2 (name1));
				}
				if (so_g >= 4) {
					//3
					avta3.SetActive(true);
					chat_text3.name = name3;
					vitriban3 = true;
					item.Add (name3, 3);
					if (loai == "cao") {
						maingamecaos.nhacai3.name = name3 + "master";
						maingamecaos.chuong3.name = name3 + "chuong";
					}
					StartCoroutine (getcoins_avata3 (name3));
				}

			}
			// Local at rank 4, so seats get ranks 1, 2 and 3.
			if (g4 == true) {
				//1
				avta1.SetActive (true);
				chat_text1.name = name0;
				vitriban1 = true;
				item.Add (name0, 1);
				if (loai == "cao") {
					maingamecaos.nhacai1.name =name0+ "master";
					maingamecaos.chuong1.name = name0+ "chuong";
				}
				StartCoroutine (getcoins_avata1 (name0));
				if (so_g >= 3) {
					//2
					avta2.SetActive (true);
					chat_text2.name = name1;
					vitriban2 = true;
					item.Add (name1, 2);
					if (loai == "cao") {
						maingamecaos.nhacai2.name = name1 + "master";
						maingamecaos.chuong2.name = name1 + "chuong";
					}
					StartCoroutine (getcoins_avata2 (name1));
				}
				if (so_g >= 4) {
					//3
					avta3.SetActive(true);
					chat_text3.name = name2;
					vitriban3 = true;
					item.Add (name2, 3);
					if (loai == "cao") {
						maingamecaos.nhacai3.name = name2 + "master";
						maingamecaos.chuong3.name = name2 + "chuong";
					}
					StartCoroutine (getcoins_avata3 (name2));
				}

			}

		}

	}



	/// <summary>
	/// Only starts the fade; the scene change happens in `OnLeftRoom` once Photon reports that the
	/// room was left.
	/// </summary>
	public void leaveroom(){
		StartCoroutine (LoadLevelProgress ());

	}
	void OnLeftRoom()
	{
		PhotonNetwork.LoadLevel("Login");
	}
	/// <summary>
	/// Alpha grows by the frame time each frame, so the fade lasts about one second. At 60 fps that
	/// is roughly 0.0167 per frame, about 60 frames, and the loop ends once alpha reaches 1.
	/// </summary>
	IEnumerator LoadLevelProgress(){
		
		black_sreen.SetActive(true);
		Color alpha = new Color(0,0,0,0);
		
		black_sreen.GetComponent<UnityEngine.UI.Image> ().color = alpha;

		while(alpha.a <1)
		{
			alpha.a +=Time.deltaTime;
			
			black_sreen.GetComponent<UnityEngine.UI.Image> ().color = alpha;
			yield return null;
		}

		// Leaving the room triggers the `OnLeftRoom` callback, which loads "Login".
		PhotonNetwork.LeaveRoom(true);


	}
	#region LOCAL GET_INFO

	/// <summary>
	/// Facebook Graph callback: on success it builds a sprite from the 128×128 region at the
	/// texture origin with a (0,0) pivot; on error or an empty texture it falls back to `avtas`.
	/// </summary>
	void GetPicture_local(IGraphResult result)
	{
		if (result.Error == null && result.Texture != null)
		{
			localimage.sprite = Sprite.Create(result.Texture, new Rect(0, 0, 128, 128), new Vector2());
		}else{
			//không lấy dược avata
			localimage.sprite=avtas;
		}
	}
	/// <summary>
	/// Expects a comma-separated reply: field 0 is the display name, 1 the coins as an integer, 2
	/// and 3 go into the `thang` and `thua` labels, and 5 is the Facebook ID used for the picture.
	/// An empty name sends nothing.
	/// </summary>
	IEnumerator getcoins_ten_local(string usename){
		if (usename != string.Empty) {
			WWWForm mForm = new WWWForm ();
			mForm.AddField ("name", usename);
			WWW www = new WWW ("http://gameserver.example/getinfo4.php", mForm);
			yield return www;

			string result = www.text;
			// An unanswered or short reply is asked again, so the coins check still runs.
			if (result.Split (',').Length < 6) {
				yield return new WaitForSeconds (1f);
				StartCoroutine (getcoins_ten_local (usename));
				yield break;
			}
			nameloc.text = result.Split (',') [0];
			coinslocal.text = result.Split (',') [1];
			// Throws if field 1 is not an integer.
			coinslocal_int = int.Parse (result.Split (',') [1]);
			thanglocal.text = "Thắng:" + result.Split (',') [2];
			thualocal.text = "Thua:" + result.Split (',') [3];
			// Requires coins of at least four times the table stake. With a stake of 100, 399
			// coins set the static flag and leave the room, while 400 stay.
			int cuoc_ban =  int.Parse (cuoc_main.text);
			if (coinslocal_int < cuoc_ban * 4) {
				thongbao_static.khongdu_coins = true;
				leaveroom ();
			}

			// The picture is requested only when the Facebook login flag is set; its callback
			// fills `localimage`.
			if(fb_crip.bool_login){
				FB.API(result.Split(',')[5] + "/picture?type=square&height=128&width=128", HttpMethod.GET, GetPicture_local);
			}


		}
	}

	#endregion LOCAL GET_INFO
	#region AVATA1
	void GetPicture_avata1(IGraphResult result)
	{
		if (result.Error == null && result.Texture != null)
		{
			image1.sprite = Sprite.Create(result.Texture, new Rect(0, 0, 128, 128), new Vector2());
		}else{
			//không lấy dược avata
			image1.sprite=avtas1;
		}
	}
	/// <summary>
	/// Same reply format as the local fetch, but a short reply is not retried and simply leaves
	/// seat 1's labels unchanged, and no coins check is made.
	/// </summary>
	IEnumerator getcoins_avata1(string usename){
		if (usename != string.Empty) {
			WWWForm mForm = new WWWForm ();
			mForm.AddField ("name", usename);
			WWW www = new WWW ("http://gameserver.example/getinfo4.php", mForm);
			yield return www;

			string result = www.text;
			if (result.Split (',').Length < 6) yield break;
			nav1.text = result.Split (',') [0];
			coins1.text = result.Split (',') [1];
			thang1.text = "Thắng:" + result.Split (',') [2];
			thua1.text = "Thua:" + result.Split (',') [3];

			if(fb_crip.bool_login){
				FB.API(result.Split(',')[5] + "/picture?type=square&height=128&width=128", HttpMethod.GET, GetPicture_avata1);
			}
		}
	}
	#endregion AVATA1
	#region AVATA2
	void GetPicture_avata2(IGraphResult result)
	{
		if (result.Error == null && result.Texture != null)
		{
			image2.sprite = Sprite.Create(result.Texture, new Rect(0, 0, 128, 128), new Vector2());
		}else{
			//không lấy dược avata
			image2.sprite=avtas2;
		}
	}
	/// <summary>
	/// Seat 2 copy of the seat 1 fetch, writing to the seat 2 labels and image.
	/// </summary>
	IEnumerator getcoins_avata2(string usename){
		if (usename != string.Empty) {
			WWWForm mForm = new WWWForm ();
			mForm.AddField ("name", usename);
			WWW www = new WWW ("http://gameserver.example/getinfo4.php", mForm);
			yield return www;
			string result = www.text;
			if (result.Split (',').Length < 6) yield break;
			nav2.text = result.Split (',') [0];
			coins2.text = result.Split (',') [1];
			thang2.text = "Thắng:" + result.Split (',') [2];
			thua2.text = "Thua:" + result.Split (',') [3];

			if(fb_crip.bool_login){
				FB.API(result.Split(',')[5] + "/picture?type=square&height=128&width=128", HttpMethod.GET, GetPicture_avata2);
			}

		}
	}
	#endregion AVATA2
	#region AVATA3
	void GetPicture_avata3(IGraphResult result)
	{
		if (result.Error == null && result.Texture != null)
		{
			image3.sprite = Sprite.Create(result.Texture, new Rect(0, 0, 128, 128), new Vector2());
		}else{
			//không lấy dược avata
			image3.sprite=avtas3;
		}
	}
	/// <summary>
	/// Seat 3 copy of the seat 1 fetch, writing to the seat 3 labels and image.
	/// </summary>
	IEnumerator getcoins_avata3(string usename){
		if (usename != string.Empty) {
			WWWForm mForm = new WWWForm ();
			mForm.AddField ("name", usename);
			WWW www = new WWW ("http://gameserver.example/getinfo4.php", mForm);
			yield return www;
			string result = www.text;
			if (result.Split (',').Length < 6) yield break;
			nav3.text = result.Split (',') [0];
			coins3.text = result.Split (',') [1];
			thang3.text = "Thắng:" + result.Split (',') [2];
			thua3.text = "Thua:" + result.Split (',') [3];
			if(fb_crip.bool_login){
				FB.API(result.Split(',')[5] + "/picture?type=square&height=128&width=128", HttpMethod.GET, GetPicture_avata3);
			}

		}
	}
	#endregion AVATA3
	/// <summary>
	/// Photon callback; returns to the Login scene when the connection drops.
	/// </summary>
	public void OnDisconnectedFromPhoton()
	{
		Application.LoadLevel("Login");
	}

	public void OnFailedToConnectToPhoton()
	{
		Application.LoadLevel("Login");
	}
	/// <summary>
	/// Pausing disconnects from Photon, which in turn raises `OnDisconnectedFromPhoton` and returns
	/// to Login.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus == true)
		{
			PhotonNetwork.Disconnect();
		}
	}

}
