/*
 * Sets up the local view of a two-seat board game inside a Photon room and keeps both players'
 * name, coin and stats panels filled. Players are ranked by sorting their Photon IDs: the master
 * client takes the master role, the holder of the second-lowest ID takes the nguoi_2 role, and
 * anyone else watches the two lowest IDs. xet_player picks the role, places the 2D or 3D board,
 * camera, background and gravity, and starts the HTTP stat fetches that fill the left and right
 * panels. Photon room callbacks rerun these steps when players join, leave or the master client
 * changes, and leaveroom fades to black before leaving the room.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using Facebook.Unity;
using System.IO;
using DG.Tweening;
using TextFx;

/// <summary>
/// The role flags, tth toggles and cached names are shared by the setup, RPC and callback methods,
/// so each of them reads what the last xet_player run left behind.
/// </summary>
public class WorkerInGame : Photon.MonoBehaviour
{

	/// <summary>
	/// Left-side name label, set from field 0 of the reply in getcoins_local.
	/// </summary>
	public TextFxUGUI tentrai;
	public string tenloacal;

	/// <summary>
	/// Right-side name label, set by getcoins_nguoi2 and cleared by kach_trong once no other player
	/// remains.
	/// </summary>
	public TextFxUGUI tenphai;


	private Camera fpsCam;

	public Transform camm;
	/// <summary>
	/// Role flags set by xet_player. When both are false, the local player is a spectator and the
	/// panels show the two lowest-ID players.
	/// </summary>
	public bool master;
	public bool nguoi_2;
	public mang_crip main_cf;
	private GameObject main_obj;
	public TextFxUGUI coins;
	public TextFxUGUI coins2;
	public GameObject tt_hoa;
	public GameObject tt_hoa2;
	public GameObject avata_nguoi2;
	public int coins_local;
	public string ten_local; 
	public string ten_doi_thu; 
	public AudioClip gocua;
	public Transform hinh_nen;

	/// <summary>
	/// Looked up on every access. It finds a component only after Start has added one.
	/// </summary>
	private AudioSource source
	{
		get
		{
			return this.GetComponent<AudioSource>();
		}
	}




	/// <summary>
	/// Toggle state of the tt_hoa panel: 0 means hidden, 1 means shown by show_hi_tt_hoaxxx.
	/// update_showtth_1 only pops the panel up while this is 0.
	/// </summary>
	private int tth;
		
	private int tth2;

	public Image trai_i,phai_i;
	public player_control playcs;
	private GameObject canvas_obj;
	public Sprite avta,avta2;
	/// <summary>
	/// Local player's Photon ID, recorded in xet_player and compared there against the
	/// second-lowest ID.
	/// </summary>
	private int IDS;
	public GameObject black_sreen;
	public bool co3d;
	private string luu_3d;
	public Transform drlight;

	public GameObject banco_3d;
	public GameObject banco_2d;
	/// <summary>
	/// Enables portrait autorotation for the game scene. leaveroom turns it back off.
	/// </summary>
	void Awake()
	{
		Screen.autorotateToPortrait = true;
		Screen.autorotateToPortraitUpsideDown = true;
	}

	/// <summary>
	/// The order of steps matters here. The AudioSource is added before source is touched. The
	/// scene returns to Login before any scene objects are looked up if Photon is not connected.
	/// co3d is read before xet_player, because xet_player chooses the board from it.
	/// </summary>
	void Start()
	{

		gameObject.AddComponent<AudioSource>();

		this.source.playOnAwake = false;

		master = false;

		nguoi_2 = false;

		avata_nguoi2.SetActive (false);

		camm = Camera.main.transform;

		if (!PhotonNetwork.connected)
		{

			Application.LoadLevel("Login");
			return;

		}
		main_obj = GameObject.Find("Main_maneger");
		main_cf = main_obj.GetComponent<mang_crip>();

		canvas_obj = GameObject.Find("Canvas");
		playcs = canvas_obj.GetComponent<player_control>();

		luu_3d = "false";
		// PlayerPrefs.GetString returns an empty string for a missing key. That matches neither
		// branch below, so co3d keeps its serialized value.
		luu_3d = PlayerPrefs.GetString ("3d");

		if (luu_3d == "true") 
		{
			co3d = true;
		}

		if (luu_3d == "false") {
			co3d = false;
		}

		bl_Login.dangnhap = false;	
		xet_player();

		main_cf.nguoi_xem();

		coodowshowhie();

	}

	/// <summary>
	/// The 1.2 second wait runs before the RPC goes to all clients, so every client refreshes both
	/// panels.
	/// </summary>
	public void update_tiso()
	{

		StartCoroutine (delay_tiso ());

	}

	IEnumerator delay_tiso()
	{

		yield return new WaitForSeconds (1.2f);

		this.photonView.RPC ("update_ti_so_rpc", PhotonTargets.All);

	}


	/// <summary>
	/// Replays the coin animations, then works out three names: the local one, the lowest ID's and
	/// the second-lowest ID's. The master fetches itself on the left and the second player on the
	/// right. nguoi_2 fetches itself on the left and the lowest-ID player on the right. A spectator
	/// gets the lowest ID on the left and the second-lowest on the right.
	/// </summary>
	[PunRPC]

	private void update_ti_so_rpc()
	{
		coins.AnimationManager.PlayAnimation(0.0f,0);
		coins2.AnimationManager.PlayAnimation(0.0f,0);

		String ten_cuamaytrong_phong = String.Empty;	
		String ten_nguoithu_2 = String.Empty;
		String nguoi_tren_hang=String.Empty;

		foreach (PhotonPlayer mPl in PhotonNetwork.playerList)
		{

			if (mPl.IsLocal)
			{

				ten_cuamaytrong_phong = mPl.NickName;


			}

		}			

		PhotonPlayer[] getpla = PhotonNetwork.playerList;

		// Sorted IDs rank the players. For example, IDs 3, 1, 7 sort to [1, 3, 7]: nguoi_tren_hang
		// gets ID 1's nickname and ten_nguoithu_2 gets ID 3's.
		List<int> listPlayers = new List<int>();
		foreach(PhotonPlayer pj in PhotonNetwork.playerList){
			listPlayers.Add(pj.ID);
		}
		listPlayers.Sort();


		foreach (PhotonPlayer pla in PhotonNetwork.playerList) {

			if (pla.ID == listPlayers [0]) {
				nguoi_tren_hang = pla.NickName;


			}


			if (getpla.Length > 1) {
		
				int idof = listPlayers [1];
				foreach (PhotonPlayer pla2 in PhotonNetwork.playerList) {

					if (pla2.ID == idof) {

						ten_nguoithu_2 = pla2.NickName;

					}

				}



			}




			if (master) {

				base.StartCoroutine (getcoins_local (ten_cuamaytrong_phong));

				update_showtth_1 ();

				if (getpla.Length > 1) {

					base.StartCoroutine (getcoins_nguoi2 (ten_nguoithu_2));
					update_showtth_2 ();
				}

			}


			if (nguoi_2) {


				update_showtth_1 ();
				base.StartCoroutine (getcoins_local (ten_cuamaytrong_phong));


				if (getpla.Length > 1) {

					base.StartCoroutine (getcoins_nguoi2 (nguoi_tren_hang));

					update_showtth_2 ();

				}

			}


		}



		if (!master && !nguoi_2) 
		{

			base.StartCoroutine(getcoins_local(nguoi_tren_hang));
			update_showtth_1 ();

			base.StartCoroutine(getcoins_nguoi2(ten_nguoithu_2));
			update_showtth_2 ();

		}
	}

	/// <summary>
	/// Only the master client plays gocua, and only when the joining nickname belongs to the
	/// second-lowest ID. A third or later joiner plays no sound.
	/// </summary>
	void adio_gocua(string p_vao)
	{
		if (PhotonNetwork.isMasterClient)
		{ 

			PhotonPlayer[] getpla3 = PhotonNetwork.playerList;

			List<int> listPlayers = new List<int>();
			foreach(PhotonPlayer pj in PhotonNetwork.playerList){
				listPlayers.Add(pj.ID);
			}
			listPlayers.Sort();

			if (getpla3.Length > 1) {

				int idof = listPlayers [1];
				foreach (PhotonPlayer pla2 in PhotonNetwork.playerList) {

					if (pla2.ID == idof) {

						if (pla2.NickName == p_vao) {

							source.clip = gocua;

							source.PlayOneShot (gocua);
						}

					}

				}



			}


		} 

	}

	/// <summary>
	/// With a single player in the room it hides main_cf.cooldown2 and sets main_cf.luoc_di. With
	/// two or more players it only shows cooldown2.
	/// </summary>
	void coodowshowhie()
	{


		PhotonPlayer[] getpla3 = PhotonNetwork.playerList;

		if (getpla3.Length > 1) {


			main_cf.cooldown2.SetActive (true);

		} else {

			main_cf.cooldown2.SetActive (false);
			main_cf.luoc_di = true;
		}

	}


	/// <summary>
	/// The master sends main_cf.chuoi to the others only when more than two players are present.
	/// Because the target is Others, the master's own value is left alone.
	/// </summary>
	void up_chuoi()
	{
	
		if (PhotonNetwork.isMasterClient)
		{ 

			PhotonPlayer[] getpla3 = PhotonNetwork.playerList;

			if (getpla3.Length > 2) {
			
				photonView.RPC ("up_chuoirpc", PhotonTargets.Others, main_cf.chuoi );


			}



		} 

	}


	/// <summary>
	/// Replaces the local chuoi with the master's copy.
	/// </summary>
	[PunRPC]
	void up_chuoirpc(string chuoi_truyen)
	{

		main_cf.chuoi = chuoi_truyen;
	
	}

	/// <summary>
	/// Cuts a 70x70 region from the texture's bottom-left corner with the pivot at (0,0). Any error
	/// or missing texture falls back to avta.
	/// </summary>
	private void GetPicture(IGraphResult result)
	{
		if (result.Error == null && result.Texture != null)
		{	
			trai_i.sprite = Sprite.Create(result.Texture, new Rect(0,0,70,70), new Vector2());	

		}

		else
		{

			trai_i.sprite = avta;

		}
	}


	private void GetPicture_phai(IGraphResult result)
	{
		if (result.Error == null && result.Texture != null)
		{	
			phai_i.sprite = Sprite.Create(result.Texture, new Rect(0,0,70,70), new Vector2());	

		}

		else
		{

			phai_i.sprite = avta2;

		}
	}


	/// <summary>
	/// Posts the name and a fixed field to the server and ignores the response. An empty name sends
	/// nothing.
	/// </summary>
	IEnumerator trangthai1(string usename)
	{
		if (usename != String.Empty)
		{


			WWWForm mForm = new WWWForm();
			mForm.AddField("name", usename);
			mForm.AddField("trangthai0", "0");

			WWW www = new WWW("http://game-server.example/posttrangthai.php", mForm);
			yield return www;		



		}




	}

	/// <summary>
	/// Repeats the view placement that opens xet_player, without any role work. The master sees the
	/// board upright with gravity down. Every other client has the board, camera and background
	/// rolled 180 degrees about Z, the background moved to x 4.38, and gravity up.
	/// </summary>
	public void xetcam()
	{

		if (PhotonNetwork.isMasterClient)
		{
			if (!co3d)
			{
				banco_2d.SetActive(true);
				banco_3d.SetActive(false);
				banco_2d.transform.eulerAngles = new Vector3 (0, 0, 0);
				camm.position = new Vector3 (3.99f, 4.51f, -57.83f);
				camm.eulerAngles = new Vector3 (0, 0, 0);

				hinh_nen.position = new Vector3 (3.62f, 4.87f, 0.8f);
				hinh_nen.eulerAngles = new Vector3 (0, 0, 0);
			}

			// In 3D the master's camera sits below the board pitched -14 degrees. Other clients
			// sit above it at +14, with the light angles mirrored to match.
			if (co3d)
			{
				banco_2d.SetActive(false);
				banco_2d.transform.eulerAngles = new Vector3 (0, 0, 0);
				banco_3d.SetActive(true);
				banco_3d.transform.position = new Vector3(4,4.55f,0.25f);
				camm.position = new Vector3 (3.99f, -8.92f, -53.83f);
				camm.eulerAngles = new Vector3 (-14, 0, 0);
				drlight.eulerAngles = new Vector3 (143.8f,-151.4f,-160.485f);
				hinh_nen.position = new Vector3 (3.62f, 4.87f, 0.8f);
				hinh_nen.eulerAngles = new Vector3 (0, 0, 0);


			}
			Physics.gravity = new Vector3(0, -9.81f, 0);

		} else {
			if (!co3d)
			{
				banco_2d.SetActive(true);
				banco_3d.SetActive(false);
				banco_2d.transform.eulerAngles = new Vector3 (0, 0, 180);
				camm.position = new Vector3 (3.99f, 4.51f, -57.83f);
				camm.eulerAngles = new Vector3 (0, 0, 180);

				hinh_nen.position = new Vector3 (4.38f, 4.87f, 0.8f);
				hinh_nen.eulerAngles = new Vector3 (0, 0, 180);
			}

			if (co3d)
			{
				banco_2d.SetActive(false);
				banco_2d.transform.eulerAngles = new Vector3 (0, 0, 180);
				banco_3d.SetActive(true);
				banco_3d.transform.position = new Vector3(4,4.45f,0.25f);
				camm.position = new Vector3 (3.99f, 17.92f, -53.83f);
				camm.eulerAngles = new Vector3 (14, 0, 180);
				drlight.eulerAngles = new Vector3 (-143.8f,151.4f,-160.485f);
				hinh_nen.position = new Vector3 (4.38f, 4.87f, 0.8f);
				hinh_nen.eulerAngles = new Vector3 (0, 0, 180);


			}
			// The camera is rolled 180 degrees, so screen-down is world +y. Flipping gravity keeps
			// falling objects moving toward the bottom of this view.
			Physics.gravity = new Vector3(0, 9.81f, 0);

		}
	}

	/// <summary>
	/// Places the view like xetcam, then assigns roles and starts the stat fetches. For example,
	/// with IDs [1, 2, 5]: the master client gets master, ID 2 gets nguoi_2, and ID 5 spectates,
	/// showing ID 1 on the left and ID 2 on the right.
	/// </summary>
	public void xet_player()
	{

		if (PhotonNetwork.isMasterClient)
		{
			if (!co3d)
			{
				banco_2d.SetActive(true);
				banco_3d.SetActive(false);
				banco_2d.transform.eulerAngles = new Vector3 (0, 0, 0);
				camm.position = new Vector3 (3.99f, 4.51f, -57.83f);
				camm.eulerAngles = new Vector3 (0, 0, 0);

				hinh_nen.position = new Vector3 (3.62f, 4.87f, 0.8f);
				hinh_nen.eulerAngles = new Vector3 (0, 0, 0);
			}

			if (co3d)
			{
				banco_2d.SetActive(false);
				banco_2d.transform.eulerAngles = new Vector3 (0, 0, 0);
				banco_3d.SetActive(true);
				banco_3d.transform.position = new Vector3(4,4.55f,0.25f);
				camm.position = new Vector3 (3.99f, -8.92f, -53.83f);
				camm.eulerAngles = new Vector3 (-14, 0, 0);
				drlight.eulerAngles = new Vector3 (143.8f,-151.4f,-160.485f);
				hinh_nen.position = new Vector3 (3.62f, 4.87f, 0.8f);
				hinh_nen.eulerAngles = new Vector3 (0, 0, 0);


			}
			Physics.gravity = new Vector3(0, -9.81f, 0);

		} else {
			if (!co3d)
			{
				banco_2d.SetActive(true);
				banco_3d.SetActive(false);
				banco_2d.transform.eulerAngles = new Vector3 (0, 0, 180);
				camm.position = new Vector3 (3.99f, 4.51f, -57.83f);
				camm.eulerAngles = new Vector3 (0, 0, 180);

				hinh_nen.position = new Vector3 (4.38f, 4.87f, 0.8f);
				hinh_nen.eulerAngles = new Vector3 (0, 0, 180);
			}

			if (co3d)
			{
				banco_2d.SetActive(false);
				banco_2d.transform.eulerAngles = new Vector3 (0, 0, 180);
				banco_3d.SetActive(true);
				banco_3d.transform.position = new Vector3(4,4.45f,0.25f);
				camm.position = new Vector3 (3.99f, 17.92f, -53.83f);
				camm.eulerAngles = new Vector3 (14, 0, 180);
				drlight.eulerAngles = new Vector3 (-143.8f,151.4f,-160.485f);
				hinh_nen.position = new Vector3 (4.38f, 4.87f, 0.8f);
				hinh_nen.eulerAngles = new Vector3 (0, 0, 180);


			}
			Physics.gravity = new Vector3(0, 9.81f, 0);

		}


		// Both flags are reset before being recomputed, so a role from an earlier room layout does
		// not carry over.
		master = false;
		nguoi_2 = false;
		String ten_cuamaytrong_phong = String.Empty;	
		String ten_nguoithu_2 = String.Empty;
		String ten_nguoitren_hang = String.Empty;

		foreach (PhotonPlayer mPl in PhotonNetwork.playerList)
		{

			if (mPl.IsLocal)
			{

				ten_cuamaytrong_phong = mPl.NickName;

				ten_local = ten_cuamaytrong_phong;

				IDS = mPl.ID;

				base.StartCoroutine(trangthai1(ten_cuamaytrong_phong));


			}

		}			

		PhotonPlayer[] getpla = PhotonNetwork.playerList;

		List<int> listPlayers = new List<int>();
		foreach(PhotonPlayer pj in PhotonNetwork.playerList){
			listPlayers.Add(pj.ID);
		}
		listPlayers.Sort();


		foreach (PhotonPlayer pla in PhotonNetwork.playerList) {

			if (pla.ID == listPlayers [0]) {
				ten_nguoitren_hang = pla.NickName;


			}

		}

		if (getpla.Length > 1) {


			int idof = listPlayers [1];

			foreach (PhotonPlayer pla2 in PhotonNetwork.playerList) {

				if (idof == pla2.ID) {
					ten_nguoithu_2 = pla2.NickName;
					avata_nguoi2.SetActive (true);
				}
			}



			// The local player holds the second-lowest ID. It shows itself on the left and the
			// lowest-ID player on the right as its opponent.
			if (idof == IDS) {

				nguoi_2 = true;

				master = false;

				ten_doi_thu = ten_nguoitren_hang;

				base.StartCoroutine (getcoins_local (ten_nguoithu_2));

				base.StartCoroutine (getcoins_nguoi2 (ten_nguoitren_hang));

			}



		}


		// This runs after the nguoi_2 check. A master client that also holds the second-lowest ID
		// therefore ends with master true and nguoi_2 false, and its panels are fetched again.
		if (PhotonNetwork.isMasterClient)
		{

			base.StartCoroutine(getcoins_local(ten_cuamaytrong_phong));

			if (getpla.Length > 1) {

				ten_doi_thu = ten_nguoithu_2;
				base.StartCoroutine(getcoins_nguoi2(ten_nguoithu_2));
			}



			master = true;

			nguoi_2 = false;
		}



		// Spectator fetches need more than two players and only run when neither role flag was set
		// above.
		if (getpla.Length > 2) {
			if (!master && !nguoi_2) {


				base.StartCoroutine (getcoins_local (ten_nguoitren_hang));

				base.StartCoroutine (getcoins_nguoi2 (ten_nguoithu_2));

			}


		} 
	}


	/// <summary>
	/// id_doi_thu stays 0 only when otherPlayers is empty. In that case the right-side avatar,
	/// name, coins, stats and time text are cleared.
	/// </summary>
	public void kach_trong()
	{
		int id_doi_thu = 0;
		foreach (PhotonPlayer mPl in PhotonNetwork.otherPlayers) {


			id_doi_thu = mPl.ID;


		}	

		if (id_doi_thu == 0) {


			avata_nguoi2.SetActive (false);

			tenphai.SetText(String.Empty);
			coins2.SetText (String.Empty);

			tt_hoa2.GetComponent<TextFxUGUI> ().SetText (String.Empty);

			main_cf.text_thoi_gian_tong2.SetText (String.Empty);

		}
	}
	/// <summary>
	/// Turns autorotation off, hides the DoozyUI element, then starts the fade. Leaving the room
	/// happens at the end of that fade.
	/// </summary>
	public void leaveroom()
	{
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		DoozyUI.UIManager.HideUiElement("sansang","cotuong");
		StartCoroutine(LoadLevelProgress());

	}
	/// <summary>
	/// Alpha rises by Time.deltaTime each frame, so the screen turns fully black after about one
	/// second, roughly 60 frames at 60 fps. Only then is LeaveRoom called, and OnLeftRoom loads
	/// Login.
	/// </summary>
	IEnumerator LoadLevelProgress()
	{
		black_sreen.SetActive(true);
		Color alpha = new Color(0f, 0f, 0f, 0f);
		black_sreen.GetComponent<Image>().color = alpha;
		while(alpha.a < 1f)
		{
			alpha.a += Time.deltaTime;
			black_sreen.GetComponent<Image>().color = alpha;

			yield return null;
		}
		PhotonNetwork.LeaveRoom(true);

	}



	public void OnLeftRoom()
	{

		PhotonNetwork.LoadLevel("Login");

	}


	/// <summary>
	/// Posts the name and expects a comma-separated reply with at least six fields: name, coins,
	/// three counts for the stats panel, and a Graph API user ID. For example, a reply
	/// a,500,3,1,0,b shows a and "$:500" on the right. A reply with fewer fields stops without
	/// touching the panel, and an empty name skips the request.
	/// </summary>
	IEnumerator getcoins_nguoi2(String usename)
	{

		if (usename != String.Empty)
		{


			WWWForm mForm = new WWWForm();
			mForm.AddField("name", usename);

			WWW www = new WWW("http://game-server.example/getinfo4.php", mForm);
			yield return www;
			string result = www.text;
			if (result.Split(',').Length < 6) yield break;


			tenphai.SetText(result.Split(',')[0]);

			String mSplitvv =String.Empty;


			mSplitvv=result.Split(new char[]{ ',' })[1];
			coins2.SetText("$:" +mSplitvv);

			tt_hoa2.GetComponent<TextFxUGUI> ().SetText ("Thắng: " + result.Split (new char[]{ ',' }) [2] + "\nThua: " + result.Split (new char[]{ ',' }) [3] + "\nHòa: " + result.Split (new char[]{ ',' }) [4]);

			if (fb_crip.bool_login) {


				// The avatar is only requested when fb_crip.bool_login is set. Otherwise the right
				// image keeps its current sprite.
				FB.API(result.Split(new char[]{ ',' })[5] + "/picture?type=square&height=70&width=70", HttpMethod.GET, GetPicture_phai);


			}

		}




	}


	/// <summary>
	/// Hides the panel after 4 seconds whatever tth holds.
	/// </summary>
	IEnumerator close_tthoa()
	{

		yield return new WaitForSeconds(4.0f);

		tt_hoa.SetActive(false);

	}

	IEnumerator close_tthoa2()
	{

		yield return new WaitForSeconds(4.0f);
			tt_hoa2.SetActive(false);

	}

	/// <summary>
	/// Pops the left stats panel with its animation only while tth is 0, and schedules it to hide
	/// after 4 seconds.
	/// </summary>
	void update_showtth_1()
	{

		if (tth == 0)
		{
			tt_hoa.SetActive(true);
			tt_hoa.GetComponent<TextFxUGUI>().AnimationManager.PlayAnimation(0.0f,0);
			StartCoroutine(close_tthoa());
			tth = 0;

		}

	}


	void update_showtth_2()
	{

		if (tth2 == 0)
		{
			tt_hoa2.SetActive(true);
	
			tt_hoa2.GetComponent<TextFxUGUI>().AnimationManager.PlayAnimation(0.0f,0);
			StartCoroutine(close_tthoa2());
			tth2 = 0;

		}

	}
	/// <summary>
	/// A tap toggles the left panel: 0 shows it and sets 1, and 1 hides it and sets 0.
	/// </summary>
	public void show_hi_tt_hoaxxx()
	{

		switch (tth)
		{
			case 0:

				tt_hoa.SetActive(true);
			
				tt_hoa.GetComponent<TextFxUGUI>().AnimationManager.PlayAnimation(0.0f,0);



				tth = 1;

				break;

			case 1:
				tt_hoa.SetActive(false);
			
				tth = 0;
				break;

			default:
				break;
		}
	}

	/// <summary>
	/// Same toggle for the right panel, active only while another player is in the room.
	/// </summary>
	public void show_hi_tt_hoa2xxx()
	{
		PhotonPlayer[] getpla3 = PhotonNetwork.playerList;

		if (getpla3.Length > 1) { 
			switch (tth2) {
			case 0:

				tt_hoa2.SetActive (true);
				tt_hoa2.GetComponent<TextFxUGUI> ().AnimationManager.PlayAnimation (0.0f, 0);



				tth2 = 1;

				break;

			case 1:
				tt_hoa2.SetActive (false);
				tth2 = 0;
				break;

			default:
				break;
			}
		}

	}
	/// <summary>
	/// Same request and six-field check as getcoins_nguoi2. It also stores the name in tenloacal
	/// and the coins in coins_local. If field 1 is not an integer, Int32.Parse throws, which ends
	/// the coroutine after the name is set but before the coins and stats labels change.
	/// </summary>
	IEnumerator getcoins_local(String usename)
	{

		if (usename != String.Empty)
		{


			WWWForm mForm = new WWWForm();
			mForm.AddField("name", usename);

			WWW www = new WWW("http://game-server.example/getinfo4.php", mForm);
			yield return www;
			string result = www.text;
			if (result.Split(',').Length < 6) yield break;


			tentrai.SetText(result.Split(',')[0]);
			tenloacal = result.Split(',')[0];

			String mSplit = result.Split(',')[1];

			coins_local = Int32.Parse (mSplit);

		
			coins.SetText("$:" + mSplit);

			tt_hoa.GetComponent<TextFxUGUI> ().SetText ("Thắng: " + result.Split (new char[]{ ',' }) [2] + "\nThua: " + result.Split (new char[]{ ',' }) [3] + "\nHòa: " + result.Split (new char[]{ ',' }) [4]);

			if (fb_crip.bool_login) {


				FB.API(result.Split(new char[]{ ',' })[5] + "/picture?type=square&height=70&width=70", HttpMethod.GET, GetPicture);


			}



		}



	}


	/// <summary>
	/// Reruns the cooldown check for the new player count. When the new master is local, only the
	/// camera roll and gravity are reset here. The chat line is added only if an InRoomChat sits on
	/// this object.
	/// </summary>
	public void OnMasterClientSwitched(PhotonPlayer player)
	{
		
		coodowshowhie ();

		Debug.Log("OnMasterClientSwitched: " + player);

		string message;
		InRoomChat chatComponent = GetComponent<InRoomChat>();  // if we find a InRoomChat component, we print out a short message

		if (chatComponent != null)
		{
			if (player.IsLocal)
			{
				message = "Bạn là chủ phòng.";


				camm.eulerAngles = new Vector3 (0, 0, 0);
				Physics.gravity = new Vector3(0, -9.81f, 0);


			}
			else
			{
				message = "";
			}

			chatComponent.AddLine(message);
		}
	}





	public void OnDisconnectedFromPhoton()
	{

		Debug.Log("OnDisconnectedFromPhoton");
		Application.LoadLevel("Login");
	}







	public void OnPhotonInstantiate(PhotonMessageInfo info)
	{
		Debug.Log("OnPhotonInstantiate " + info.sender);    // you could use this info to store this or react
	}


	/// <summary>
	/// xet_player runs first so roles and panels reflect the newcomer. Then the join sound check,
	/// the cooldown update and the chuoi push to other clients follow.
	/// </summary>
	public void OnPhotonPlayerConnected(PhotonPlayer player)
	{
		Debug.Log("OnPhotonPlayerConnected: " + player);



		xet_player ();
		adio_gocua (player.NickName);

		coodowshowhie ();

		up_chuoi ();

	}

	/// <summary>
	/// Clears the right panel if nobody else remains, then updates the cooldown for the new player
	/// count.
	/// </summary>
	public void OnPhotonPlayerDisconnected(PhotonPlayer player)
	{

		Debug.Log("OnPlayerDisconneced: " + player);

		kach_trong ();
		coodowshowhie();




	}


	public void OnFailedToConnectToPhoton()
	{

		Debug.Log("OnFailedToConnectToPhoton");
		Application.LoadLevel("Login");

	}


	void OnApplicationPause(bool pauseStatus) {

	}





}
