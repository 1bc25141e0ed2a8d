/*
 * Runs the seating screen of a Photon room with up to four players. It finds where the local
 * player sits and shows up to three other players in avatar slots 1 to 3. Each slot is filled from
 * a comma-separated web form reply (name, coins, two counters) and, when logged in to Facebook, a
 * Graph picture. sapxep and vitriss lay out the whole table from the players' Photon IDs sorted in
 * ascending order, while vaophong and raphong seat or unseat one player at a time. These methods
 * share the g1 to g4 seat flags, the vitriban slot flags and the item dictionary, which must stay
 * in step. Start must record idlocal before sapxep runs, and leaving goes through a screen fade,
 * then LeaveRoom, then the Login scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Photon;

public class ingame_tienlen : Photon.MonoBehaviour
{
	/// <summary>
	/// sapxep sets at most one of g1 to g4, from the local player's index 0 to 3 in the sorted ID
	/// list, and vaophong reads them to choose the order in which it tries free slots.
	/// </summary>
	public bool g1 =false;
	public bool g2=false;
	public bool g3=false;
	public bool g4=false;
	public string namelocal;
	/// <summary>
	/// Parsed from field 1 of the local reply and compared with 20 times the table bet.
	/// </summary>
	public int coinslocal_int;
	public Text nameloc;
	/// <summary>
	/// Fallback sprite for the local image when the Facebook picture request fails or returns no
	/// texture.
	/// </summary>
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
	/// Player count taken at the last sapxep or up_list call.
	/// </summary>
	public int so_g; 
	/// <summary>
	/// Set in Start; sapxep and vitriss compare the sorted IDs against it to find the local seat.
	/// </summary>
	private int idlocal; 
	/// <summary>
	/// Local seat 1 to 4, mirroring whichever g flag is set; it keeps its previous value when none
	/// is set.
	/// </summary>
	public int vitri;
	/// <summary>
	/// Table bet parsed from the room property muccuoc in Start.
	/// </summary>
	public int so_cuoc;
	public Text cuoc_main;
	public string loai;
    public string name0;

    /// <summary>
    /// One occupancy flag per avatar slot; vaophong fills the first free slot and raphong frees it.
    /// </summary>
    public bool vitriban1 = false;
	public bool vitriban2 = false;
	public bool vitriban3 = false;

	/// <summary>
	/// Maps a seated player's nickname to slot 1, 2 or 3. The local player is never added, so
	/// lookups for it leave 0, which matches no slot.
	/// </summary>
	public Dictionary<string, int> item = new Dictionary<string, int>();
	/// <summary>
	/// Same nickname to slot mapping, but built only by vitriss and replaced on each call.
	/// </summary>
	public Dictionary<string, int> item_ss = new Dictionary<string, int>();

	/// <summary>
	/// Local seat 1 to 4 as computed by vitriss, kept apart from vitri.
	/// </summary>
	public int vitri_ss;
	/// <summary>
	/// Each ring object is renamed to its slot's nickname plus "vong" whenever a player is seated.
	/// </summary>
	public GameObject vong_local,vong1,vong2,vong3;
	public GameObject black_sreen;
	/// <summary>
	/// Renamed to the slot's nickname plus "luoc" on seating, in the same way as the ring objects.
	/// </summary>
	public GameObject ko_luoc_local,ko_luoc1,ko_luoc2,ko_luoc3;

	/// <summary>
	/// With no Photon connection there is no room to read. The scene goes back to Login and the
	/// component is disabled, which keeps Unity from calling Start, where PhotonNetwork.room is
	/// read.
	/// </summary>
	public void Awake(){
		if (!PhotonNetwork.connected) {
			SceneManager.LoadScene ("Login");
			enabled = false;
			return;
		}

		// All slots start hidden until sapxep decides who sits where.
		avta1.SetActive (false);
		avta2.SetActive (false);
		avta3.SetActive (false);
		g1=false;
		g2=false;
		g3=false;
		g4=false;
	}

	// Use this for initialization
	void Start () {
		// Keeps the device screen from dimming while the room is shown.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		vitriban1 = false;
		vitriban2 = false;
		vitriban3 = false;

		// Records the local nickname and Photon ID. This has to happen before sapxep below, which
		// looks for idlocal in the sorted ID list.
		foreach (PhotonPlayer player in PhotonNetwork.playerList) {
			if (player.IsLocal) {
				namelocal = player.NickName;
				idlocal = player.ID;
				// Each coroutine runs up to its first yield right here. getcoins_ten_local
				// therefore reads cuoc_main.text only after the lines below have filled it.
				StartCoroutine (getcoins_ten_local (namelocal));
				StartCoroutine (trangthai1 (namelocal));
			}
		}
	
		// The bet arrives as text in the room's custom properties; int.Parse throws if it is not a
		// whole number.
		string cuoc=PhotonNetwork.room.customProperties["muccuoc"].ToString();
		cuoc_main.text = cuoc;
		so_cuoc = int.Parse (cuoc);
		sapxep ();
	}

	/// <summary>
	/// Posts the name with a fixed trangthai0 field and ignores the reply; an empty name sends
	/// nothing.
	/// </summary>
	IEnumerator trangthai1(string usename)
	{
		if (usename != string.Empty) {
			WWWForm mForm = new WWWForm ();
			mForm.AddField ("name", usename);
			mForm.AddField ("trangthai0", "0");

			WWW www = new WWW ("http://tienlen-server.example/posttrangthai.php", mForm);
			yield return www;
		} 
	}

	/// <summary>
	/// Refetches the local info, which reruns the minimum-coins check in getcoins_ten_local.
	/// </summary>
	public void showcoinslocal()
	{
		StartCoroutine (getcoins_ten_local (namelocal));
	}

	/// <summary>
	/// Refreshes the info for every player who has a slot in item. The local player and unseated
	/// players get 0 from TryGetValue and are skipped.
	/// </summary>
	public void capnhapdiem()
	{
		foreach (PhotonPlayer player in PhotonNetwork.playerList) {
			int vitris;
			item.TryGetValue (player.NickName, out vitris);
			if (vitris == 1) {
				StartCoroutine (getcoins_avata1(player.NickName));
			}
			if (vitris == 2) {
				StartCoroutine (getcoins_avata2(player.NickName));
			}
			if (vitris == 3) {
				StartCoroutine (getcoins_avata3(player.NickName));
			}

		}
	}

	//lay danh sach nguoi choi
	public void up_list()
	{
		// Only updates the count; no slot is rearranged.
		so_g = PhotonNetwork.playerList.Length;
	}

	//vao phong
	public void vaophong(string namein)
	{
		// Seats a newly joined player in the first free slot. The local seat flag sets the order
		// of slots tried: g1 and g4 try 1, 2, 3, g2 tries 3, 1, 2, and g3 tries 2, 3, 1. For
		// example, under g2 with slot 3 taken, the newcomer lands in slot 1. quytrinh stops the
		// search after the first fill. With all three slots taken, or no g flag set, nothing
		// changes. The name must not already be in item, as Dictionary.Add throws on a duplicate
		// key.
		if (g1) {
			bool quytrinh= true;
			if (!vitriban1) {
				avta1.SetActive (true);
				chat_text1.name = namein;
				vong1.name = namein + "vong";
				ko_luoc1.name = namein + "luoc";
				StartCoroutine (getcoins_avata1 (namein));
				vitriban1 = true;
				item.Add (namein, 1);
				quytrinh = false;
			}
			if (!vitriban2 && quytrinh) {
				avta2.SetActive (true);
				chat_text2.name = namein;
				vong2.name = namein + "vong";
				ko_luoc2.name = namein + "luoc";
				StartCoroutine (getcoins_avata2 (namein));
				vitriban2 = true;
				item.Add (namein, 2);
				quytrinh = false;
			}
			if (!vitriban3 && quytrinh) {
				avta3.SetActive (true);
				chat_text3.name = namein;
				vong3.name = namein + "vong";
				ko_luoc3.name = namein + "luoc";
				StartCoroutine (getcoins_avata3 (namein));
				vitriban3 = true;
				item.Add (namein, 3);
			}
		}


		if (g2) {
			bool quytrinh= true;
			if (!vitriban3) {
				avta3.SetActive (true);
				chat_text3.name = namein;
				vong3.name = namein + "vong";
				ko_luoc3.name = namein + "luoc";
				StartCoroutine (getcoins_avata3 (namein));
				vitriban3 = true;
				item.Add (namein, 3);
				quytrinh = false;
			}
			if (!vitriban1 && quytrinh) {
				avta1.SetActive (true);
				chat_text1.name = namein;
				vong1.name = namein + "vong";
				ko_luoc1.name = namein + "luoc";
				StartCoroutine (getcoins_avata1 (namein));
				vitriban1 = true;
				item.Add (namein, 1);
				quytrinh = false;
			}
			if (!vitriban2 && quytrinh) {
				avta2.SetActive (true);
				chat_text2.name = namein;
				vong2.name = namein + "vong";
				ko_luoc2.name = namein + "luoc";
				StartCoroutine (getcoins_avata2 (namein));
				item.Add (namein, 2);
				vitriban2 = true;
			}
		}

		if (g3) {
			bool quytrinh= true;
			if (!vitriban2) {
				avta2.SetActive (true);
				chat_text2.name = namein;
				vong2.name = namein + "vong";
				ko_luoc2.name = namein + "luoc";
				StartCoroutine (getcoins_avata2 (namein));
				vitriban2 = true;
				item.Add (namein, 2);
				quytrinh = false;
			}
			if (!vitriban3 && quytrinh) {
				avta3.SetActive (true);
				chat_text3.name = namein;
				vong3.name = namein + "vong";
				ko_luoc3.name = namein + "luoc";
				StartCoroutine (getcoins_avata3 (namein));
				vitriban3 = true;
				item.Add (namein, 3);
				quytrinh = false;
			}
			if (!vitriban1 && quytrinh) {
				avta1.SetActive (true);
				chat_text1.name = namein;
				vong1.name = namein + "vong";
				ko_luoc1.name = namein + "luoc";
				StartCoroutine (getcoins_avata1 (namein));
				item.Add (namein, 1);
				vitriban1 = true;
			}
		}

		if (g4) {
			bool quytrinh= true;
			if (!vitriban1) {
				avta1.SetActive (true);
				chat_text1.name = namein;
				vong1.name = namein + "vong";
				ko_luoc1.name = namein + "luoc";
				StartCoroutine (getcoins_avata1 (namein));
				vitriban1 = true;
				item.Add (namein, 1);
				quytrinh = false;
			}
			if (!vitriban2 && quytrinh) {
				avta2.SetActive (true);
				chat_text2.name = namein;
				vong2.name = namein + "vong";
				ko_luoc2.name = namein + "luoc";
				StartCoroutine (getcoins_avata2 (namein));
				vitriban2 = true;
				item.Add (namein, 2);
				quytrinh = false;
			}
			if (!vitriban3 && quytrinh) {
				avta3.SetActive (true);
				chat_text3.name = namein;
				vong3.name = namein + "vong";
				ko_luoc3.name = namein + "luoc";
				StartCoroutine (getcoins_avata3 (namein));
				vitriban3 = true;
				item.Add (namein, 3);
			}
		}
	}

	//ra phong
	public void raphong(string nameout)
	{
		// Frees the leaving player's slot and removes the name from item. For a name not in item,
		// TryGetValue leaves vitris at 0 and nothing changes. The avatar is found by its scene
		// object name and hidden only if found; the slot's chat, ring and luoc objects keep their
		// player-based names.
		int vitris;
		item.TryGetValue (nameout, out vitris);
		if (vitris == 1) {
			vitriban1 = false;
			GameObject avata = GameObject.Find ("avata1");
			if (avata) {
				avata.SetActive (false);
			}
			item.Remove (nameout);
		}
		if (vitris == 2) {
			vitriban2 = false;
			GameObject avata = GameObject.Find ("avata2");
			if (avata) {
				avata.SetActive (false);
			}
			item.Remove (nameout);
		}
		if (vitris == 3) {
			vitriban3 = false;
			GameObject avata = GameObject.Find ("avata3");
			if (avata) {
				avata.SetActive (false);
			}
			item.Remove (nameout);
		}
	}

	//xoay vi tri
	public void vitriss()
	{
		// Rebuilds the seating from nothing, using the same slot rule as sapxep, but writes the
		// local seat to vitri_ss and the mapping to item_ss. g1 to g4 and vitri are left
		// untouched.
		item_ss = new Dictionary<string, int> ();

		bool g1s =false;
		bool g2s = false;
		bool g3s = false;
		bool g4s = false;

		// Rank 1 is assumed only for the master client; a match at sorted index 1, 2 or 3 below
		// overrides it.
		if (PhotonNetwork.isMasterClient) {
			g1s = true;
			g2s = false;
			g3s = false;
			g4s = false;
		}

		int so_gs = PhotonNetwork.playerList.Length;
			
		// The ascending ID list is the order the seating comes from; the local player's index in
		// it picks g1s to g4s.
		List<int> listid = new List<int>();
		foreach (PhotonPlayer player in PhotonNetwork.playerList) {
			listid.Add(player.ID);    
		}
		listid.Sort();

		if (so_gs >= 2) {
			int nextid = listid[1];

			if (nextid == idlocal) {
				g1s = false;
				g2s = true;
				g3s = false;
				g4s = false;
			}
			if (so_gs >= 3) {
				int nextid2 = listid[2];
				if (nextid2 == idlocal) {
					g1s = false;
					g2s = false;
					g3s = true;
					g4s = false;
				}
			}
			if (so_gs >= 4) {
				int nextid3 = listid[3];
				if (nextid3 == idlocal) {
					g1s = false;
					g2s = false;
					g3s = false;
					g4s = true;
				}
			}
		}


		// Every slot is emptied and hidden before refilling, so players who left lose their slot.
		// item is cleared so the Add calls below cannot meet an old key.
		vitriban1 = false;
		vitriban2 = false;
		vitriban3 = false;

		avta1.SetActive (false);
		avta2.SetActive (false);
		avta3.SetActive (false);

		item.Clear ();

		if (g1s) {
			vitri_ss = 1;

			if (so_gs >= 2) {
				int next = listid [1];
				// Each loop turns a sorted ID back into its PhotonPlayer to get the nickname,
				// stopping at the first match.
				foreach (PhotonPlayer player in PhotonNetwork.playerList) {
					if (next == player.ID) {
						avta1.SetActive (true);
						chat_text1.name = player.NickName;
						vong1.name = player.NickName + "vong";
						ko_luoc1.name = player.NickName + "luoc";
						StartCoroutine (getcoins_avata1 (player.NickName));
						item.Add (player.NickName, 1);
						item_ss.Add (player.NickName, 1);
						vitriban1 = true;
						break;
					}
				}
			}

			if (so_gs >= 3) {
				int qu2 = listid [2];
				foreach (PhotonPlayer player in PhotonNetwork.playerList) {
					if (qu2 == player.ID) {
						avta2.SetActive (true);
						chat_text2.name = player.NickName;
						vong2.name = player.NickName + "vong";
						ko_luoc2.name = player.NickName + "luoc";
						StartCoroutine (getcoins_avata2 (player.NickName));
						item.Add (player.NickName, 2);
						item_ss.Add (player.NickName, 2);
						vitriban2 = true;
						break;
					}
				}
			}
			if (so_gs >= 4) {
				int qu3= listid [3];
				foreach (PhotonPlayer player in PhotonNetwork.playerList) {
					if (qu3 == player.ID) {
						avta3.SetActive (true);
						chat_text3.name = player.NickName;
						vong3.name = player.NickName + "vong";
						ko_luoc3.name = player.NickName + "luoc";
						StartCoroutine (getcoins_avata3 (player.NickName));
						item.Add (player.NickName, 3);
						item_ss.Add (player.NickName, 3);
						vitriban3 = true;
						break;
					}
				}
			}
		}


		if (g2s) {
			vitri_ss = 2;

			if (so_gs >= 2) {
				int qu0 = listid [0];
				foreach (PhotonPlayer player in PhotonNetwork.playerList) {
					if (qu0 == player.ID) {
						avta3.SetActive (true);
						chat_text3.name = player.NickName;
						vong3.name = player.NickName + "vong";
						ko_luoc3.name = player.NickName + "luoc";
						StartCoroutine (getcoins_avata3 (player.NickName));
						item.Add (player.NickName, 3);
						item_ss.Add (player.NickName, 3);
						vitriban3 = true;
						break;
					}
				}
			}
			if (so_gs >= 3) {
				int qu2 = listid [2];
				foreach (PhotonPlayer player in PhotonNetwork.playerList) {
					if (qu2 == player.ID) {
						avta1.SetActive (true);
						chat_text1.name = player.NickName;
						vong1.name = player.NickName + "vong";
						ko_luoc1.name = player.NickName + "luoc";
						StartCoroutine (getcoins_avata1 (player.NickName));
						item.Add (player.NickName, 1);
						item_ss.Add (player.NickName, 1);
						vitriban1 = true;
						break;
					}
				}
			}
			if (so_gs >= 4) {
				int qu3 = listid [3];
				foreach (PhotonPlayer player in PhotonNetwork.playerList) {
					if (qu3 == player.ID) {
						avta2.SetActive (true);
						chat_text2.name = player.NickName;
						vong2.name = player.NickName + "vong";
						ko_luoc2.name = player.NickName + "luoc";
						StartCoroutine (getcoins_avata2 (player.NickName));
						item.Add (player.NickName, 2);
						item_ss.Add (player.NickName, 2);
						vitriban2 = true;
						break;
					}
				}
			}
		}

		if (g3s) {
			vitri_ss = 3;

			if (so_gs >= 2) {
				int qu0 = listid [0];
				foreach (PhotonPlayer player in PhotonNetwork.playerList) {
					if (qu0 == player.ID) {
						avta2.SetActive (true);
						chat_text2.name = player.NickName;
						vong2.name = player.NickName + "vong";
						ko_luoc2.name = player.NickName + "luoc";
						StartCoroutine (getcoins_avata2 (player.NickName));
						item.Add (player.NickName, 2);
						item_ss.Add (player.NickName, 2);
						vitriban2 = true;
						break;
					}
				}
			}
			if (so_gs >= 3) {
				int qu1 = listid [1];
				foreach (PhotonPlayer player in PhotonNetwork.playerList) {
					if (qu1 == player.ID) {
						avta3.SetActive (true);
						chat_text3.name = player.NickName;
						vong3.name = player.NickName + "vong";
						ko_luoc3.name = player.NickName + "luoc";
						StartCoroutine (getcoins_avata3 (player.NickName));
						item.Add (player.NickName, 3);
						item_ss.Add (player.NickName, 3);
						vitriban3 = true;
						break;
					}
				}
			}
			if (so_gs >= 4) {
				int qu3 = listid [3];
				foreach (PhotonPlayer player in PhotonNetwork.playerList) {
					if (qu3 == player.ID) {
						avta1.SetActive (true);
						chat_text1.name = player.NickName;
						vong1.name = player.NickName + "vong";
						ko_luoc1.name = player.NickName + "luoc";
						StartCoroutine (getcoins_avata1 (player.NickName));
						item.Add (player.NickName, 1);
						item_ss.Add (player.NickName, 1);
						vitriban1 = true;
						break;
					}
				}
			}
		}


		if (g4s) {
			vitri_ss = 4;

			if (so_gs >= 2) {
				int qu0 = listid [0];
				foreach (PhotonPlayer player in PhotonNetwork.playerList) {
					if (qu0 == player.ID) {
						avta1.SetActive (true);
						chat_text1.name = player.NickName;
						vong1.name = player.NickName + "vong";
						ko_luoc1.name = player.NickName + "luoc";
						StartCoroutine (getcoins_avata1 (player.NickName));
						item.Add (player.NickName, 1);
						item_ss.Add (player.NickName, 1);
						vitriban1 = true;
						break;
					}
				}
			}
			if (so_gs >= 3) {
				int qu1 = listid [1];
				foreach (PhotonPlayer player in PhotonNetwork.playerList) {
					if (qu1 == player.ID) {
						avta2.SetActive (true);
						chat_text2.name = player.NickName;
						vong2.name = player.NickName + "vong";
						ko_luoc2.name = player.NickName + "luoc";
						StartCoroutine (getcoins_avata2 (player.NickName));
						item.Add (player.NickName, 2);
						item_ss.Add (player.NickName, 2);
						vitriban2 = true;
						break;
					}
				}
			}
			if (so_gs >= 4) {
				int qu2 = listid [2];
				foreach (PhotonPlayer player in PhotonNetwork.playerList) {
					if (qu2 == player.ID) {
						avta3.SetActive (true);
						chat_text3.name = player.NickName;
						vong3.name = player.NickName + "vong";
						ko_luoc3.name = player.NickName + "luoc";
						StartCoroutine (getcoins_avata3 (player.NickName));
						item.Add (player.NickName, 3);
						item_ss.Add (player.NickName, 3);
						vitriban3 = true;
						break;
					}
				}
			}
		}
	}

	//sap xep vi tri
	public void sapxep()
	{

		// Resets and recomputes the whole seating. It sets the local seat (g1 to g4 and vitri)
		// from idlocal's index in the ascending ID list, reads the nicknames at indexes 0 to 3
		// into name0 to name3, and then fills the slots. With a single player only the flags and
		// vitri change, and all slots stay hidden.
		g1 = false;
		g2 = false;
		g3 = false;
		g4 = false;
		//ten vi tri
		avta1.SetActive (false);
		avta2.SetActive (false);
		avta3.SetActive (false);

		// Ranks beyond the player count keep an empty name; the info coroutines do nothing for an
		// empty name.
		name1 = string.Empty;
		name2 = string.Empty;
		name3 = string.Empty;


		if (PhotonNetwork.isMasterClient) {
			g1 = true;
			g2 = false;
			g3 = false;
			g4 = false;
		}

		so_g = PhotonNetwork.playerList.Length;

		List<int> listid = new List<int>();
		foreach (PhotonPlayer player in PhotonNetwork.playerList) {
			listid.Add(player.ID);    
		}
		listid.Sort();


		// Indexes into listid are read only when that many players exist, so the list is never
		// indexed past its end.
		if (so_g >= 2 && so_g >= 2) {
			int qu = listid [0];

			foreach (PhotonPlayer player in PhotonNetwork.playerList) {
				if (qu == player.ID) {
                    name0 = player.NickName;
				}
			}

			int qu1 = listid [1];

			if (qu1 == idlocal) {
				g1 = false;
				g2 = true;
				g3 = false;
				g4 = false;
			}

			foreach (PhotonPlayer player in PhotonNetwork.playerList) {
				if (qu1 == player.ID) {
					name1 = player.NickName;
				}
			}

			if (so_g >= 3) {
				int qu2 = listid [2];


				if (qu2 == idlocal) {
					g1 = false;
					g2 = false;
					g3 = true;
					g4 = false;
				}


				foreach (PhotonPlayer player in PhotonNetwork.playerList) {
					if (qu2 == player.ID) {
						name2 = player.NickName;
					}
				}
			}


			if (so_g >= 4) {
				int qu3 = listid [3];


				if (qu3 == idlocal) {
					g1 = false;
					g2 = false;
					g3 = false;
					g4 = true;
				}


				foreach (PhotonPlayer player in PhotonNetwork.playerList) {
					if (qu3 == player.ID) {
						name3 = player.NickName;
					}
				}
			}
		}

		// Only one flag can still be true here, so at most one of these assignments runs.
		if (g1) {
			vitri = 1;
		}
		if (g2) {
			vitri = 2;
		}
		if (g3) {
			vitri = 3;
		}
		if (g4) {
			vitri = 4;
		}

		// Slot k shows the player at sorted index (local index + k) mod 4, and slots whose index
		// is at or past the player count stay hidden. With four players and the local player at
		// index 1 (g2), slot 1 gets name2, slot 2 gets name3, and slot 3 wraps to name0. With
		// three players, the slot that would need name3 stays hidden.
		if (so_g >= 2) {
			if (g1) {
				avta1.SetActive (true);
				chat_text1.name = name1;

				vong1.name = name1 + "vong";
				ko_luoc1.name = name1 + "luoc";
				vitriban1 = true;
				// Recording the slot in item lets capnhapdiem and raphong find this player by
				// nickname later.
				item.Add (name1, 1);
				StartCoroutine (getcoins_avata1 (name1));

				if (so_g >= 3) {
					avta2.SetActive (true);
					chat_text2.name = name2;

					vong2.name = name2 + "vong";
					ko_luoc2.name = name2 + "luoc";
					vitriban2 = true;
					item.Add (name2, 2);
					StartCoroutine (getcoins_avata2 (name2));
				}

				if (so_g >= 4) {
					avta3.SetActive (true);
					chat_text3.name = name3;

					vong3.name = name3 + "vong";
					ko_luoc3.name = name3 + "luoc";
					vitriban3 = true;
					item.Add (name3, 3);
					StartCoroutine (getcoins_avata3 (name3));
				}
			}

			if (g2) {
				avta3.SetActive (true);
				chat_text3.name = name0;

				vong3.name = name0 + "vong";
				ko_luoc3.name = name0 + "luoc";
				vitriban3 = true;
				item.Add (name0, 3);
				StartCoroutine (getcoins_avata3 (name0));

				if (so_g >= 3) {
					avta1.SetActive (true);
					chat_text1.name = name2;

					vong1.name = name2 + "vong";
					ko_luoc1.name = name2 + "luoc";
					vitriban1 = true;
					item.Add (name2, 1);
					StartCoroutine (getcoins_avata1 (name2));
				}

				if (so_g >= 4) {
					avta2.SetActive (true);
					chat_text2.name = name3;

					vong2.name = name3 + "vong";
					ko_luoc2.name = name3 + "luoc";
					vitriban2 = true;
					item.Add (name3, 2);
					StartCoroutine (getcoins_avata2 (name3));
				}
			}

			if (g3) {
				avta2.SetActive (true);
				chat_text2.name = name0;
				vong2.name = name0 + "vong";
				ko_luoc2.name = name0 + "luoc";
				vitriban2 = true;
				item.Add (name0, 2);
				StartCoroutine (getcoins_avata2 (name0));

				if (so_g >= 3) {
					avta3.SetActive (true);
					chat_text3.name = name1;

					vong3.name = name1 + "vong";
					ko_luoc3.name = name1 + "luoc";
					vitriban3 = true;
					item.Add (name1, 3);
					StartCoroutine (getcoins_avata3 (name1));
				}

				if (so_g >= 4) {
					avta1.SetActive (true);
					chat_text1.name = name3;

					vong1.name = name3 + "vong";
					ko_luoc1.name = name3 + "luoc";
					vitriban1 = true;
					item.Add (name3, 1);
					StartCoroutine (getcoins_avata1 (name3));
				}
			}

			if (g4) {
				avta1.SetActive (true);
				chat_text1.name = name0;

				vong1.name = name0 + "vong";
				ko_luoc1.name = name0 + "luoc";
				vitriban1 = true;
				item.Add (name0, 1);
				StartCoroutine (getcoins_avata1 (name0));

				if (so_g >= 3) {
					avta2.SetActive (true);
					chat_text2.name = name1;

					vong2.name = name1 + "vong";
					ko_luoc2.name = name1 + "luoc";
					vitriban2 = true;
					item.Add (name1, 2);
					StartCoroutine (getcoins_avata2 (name1));
				}

				if (so_g >= 4) {
					avta3.SetActive (true);
					chat_text3.name = name2; 

					vong3.name = name2 + "vong";
					ko_luoc3.name = name2 + "luoc";
					vitriban3 = true;
					item.Add (name2, 3);
					StartCoroutine (getcoins_avata3 (name2));
				}
			}
		}
	}

	//thoat phong
	public void leaveroom()
	{
		// The room is left only after the fade coroutine finishes.
		StartCoroutine (LoadLevelProgress ());
	}

    /// <summary>
    /// Photon calls this once the room has been left, after the LeaveRoom at the end of
    /// LoadLevelProgress, and the client goes back to Login.
    /// </summary>
    private void OnLeftRoom()
    {
        PhotonNetwork.LoadLevel("Login");

    }
    void Update(){
	}

	/// <summary>
	/// Fades black_sreen from clear to opaque by adding each frame's delta time to alpha. The fade
	/// lasts about one second (roughly 60 frames at 60 fps) before LeaveRoom is called.
	/// </summary>
	IEnumerator LoadLevelProgress(){
		black_sreen.SetActive (true);
		Color alpha = new Color (0, 0, 0, 0);
		black_sreen.GetComponent<Image> ().color = alpha;

		while (alpha.a < 1f) {
			alpha.a += Time.deltaTime;
			black_sreen.GetComponent<Image> ().color = alpha;
			yield return null;
		}

		PhotonNetwork.LeaveRoom (true);
	}

	/// <summary>
	/// Facebook Graph callback for the local picture. A good reply becomes a sprite cut from the
	/// texture's lower-left 128 by 128 pixels, with its pivot at (0, 0); any error or missing
	/// texture falls back to avtas.
	/// </summary>
	void GetPicture_local(Facebook.Unity.IGraphResult result)
	{
		if (result.Error == null && result.Texture != null)
		{
			localimage.sprite = Sprite.Create (result.Texture, new Rect(0f, 0f, 128f, 128f), new Vector2());
		} else {
			localimage.sprite = avtas;
		}
	}

	/// <summary>
	/// Posts the name and reads a comma-separated reply of at least six fields. Field 0 is the
	/// shown name, field 1 the coins, fields 2 and 3 the two counters, and field 5 the Graph path
	/// the picture request is built on; field 4 is not read. An empty name does nothing.
	/// </summary>
	IEnumerator getcoins_ten_local(string usename)
	{
		if (usename != string.Empty) {
			WWWForm mForm = new WWWForm ();
			mForm.AddField ("name", usename);

			WWW www = new WWW ("http://tienlen-server.example/getinfo4.php", mForm);
			yield return www;
			string result = www.text;
			// An unanswered or short reply is asked again, so the coins check still runs.
			if (result.Split (',').Length < 6) {
				// After the one second wait a fresh coroutine is started and this one ends, so
				// only one request per name is pending at a time.
				yield return new WaitForSeconds (1f);
				StartCoroutine (getcoins_ten_local (usename));
				yield break;
			}
			nameloc.text = result.Split (',') [0];
			coinslocal.text = result.Split (',') [1];
			// int.Parse throws on a non-numeric coins field, which ends this coroutine before the
			// balance check.
			coinslocal_int = int.Parse (result.Split (',') [1]);
			thanglocal.text = "Thắng:" + result.Split (',') [2];
			thualocal.text = "Thua:" + result.Split (',') [3];

			int cuoc_ban=int.Parse(cuoc_main.text);

			// The player must hold at least 20 times the table bet. With a bet of 100 the floor is
			// 2000, so 1999 coins sets the shared khongdu_coins flag and leaves through the fade.
			if (coinslocal_int < (cuoc_ban * 20)) {
				thongbao_static.khongdu_coins=true;
				leaveroom();
			}

			// The picture is requested only while fb_crip.bool_login is true; otherwise the image
			// keeps its current sprite.
			if (fb_crip.bool_login)
			{
				Facebook.Unity.FB.API(result.Split(',')[5]+"/picture?type=square&height=128&width=128", Facebook.Unity.HttpMethod.GET, GetPicture_local);  
			}
		}
	}

	/// <summary>
	/// Same picture handling as the local callback, but for slot 1, with avtas1 as the fallback.
	/// </summary>
	void GetPicture_avata1(Facebook.Unity.IGraphResult result)
	{
		if (result.Error == null && result.Texture != null)
		{
			image1.sprite = Sprite.Create (result.Texture, new Rect(0f, 0f, 128f, 128f), new Vector2());
		} else {
			image1.sprite = avtas1;
		}
	}
	/// <summary>
	/// Same request and field layout as the local fetch, filling slot 1's texts. Unlike the local
	/// fetch, a reply with fewer than six fields is dropped without a retry, which leaves the
	/// slot's earlier texts in place, and no coins check is made.
	/// </summary>
	IEnumerator getcoins_avata1(string usename)
	{
		if (usename != string.Empty) {
			WWWForm mForm = new WWWForm ();
			mForm.AddField ("name", usename);

			WWW www = new WWW ("http://tienlen-server.example/getinfo4.php", mForm);
			yield return www;
			string result = www.text;
			if (result.Split (',').Length < 6) yield break;
			nav1.text = result.Split (',') [0];
			coins1.text = result.Split (',') [1];
			thang1.text = "Thắng:" + result.Split (',') [2];
			thua1.text = "Thua:" + result.Split (',') [3];

			if (fb_crip.bool_login)
			{
				Facebook.Unity.FB.API(result.Split(',')[5]+"/picture?type=square&height=128&width=128", Facebook.Unity.HttpMethod.GET, GetPicture_avata1);  
			}
		}
	}

	/// <summary>
	/// Picture callback for slot 2, falling back to avtas2.
	/// </summary>
	void GetPicture_avata2(Facebook.Unity.IGraphResult result)
	{
		if (result.Error == null && result.Texture != null)
		{
			image2.sprite = Sprite.Create (result.Texture, new Rect(0f, 0f, 128f, 128f), new Vector2());
		} else {
			image2.sprite = avtas2;
		}
	}
	/// <summary>
	/// Slot 2 version of the slot info fetch; a short reply is dropped without a retry.
	/// </summary>
	IEnumerator getcoins_avata2(string usename)
	{
		if (usename != string.Empty) {
			WWWForm mForm = new WWWForm ();
			mForm.AddField ("name", usename);

			WWW www = new WWW ("http://tienlen-server.example/getinfo4.php", mForm);
			yield return www;
			string result = www.text;
			if (result.Split (',').Length < 6) yield break;
			nav2.text = result.Split (',') [0];
			coins2.text = result.Split (',') [1];
			thang2.text = "Thắng:" + result.Split (',') [2];
			thua2.text = "Thua:" + result.Split (',') [3];

			if (fb_crip.bool_login)
			{
				Facebook.Unity.FB.API(result.Split(',')[5]+"/picture?type=square&height=128&width=128", Facebook.Unity.HttpMethod.GET, GetPicture_avata2);  
			}
		}
	}

	/// <summary>
	/// Picture callback for slot 3, falling back to avtas3.
	/// </summary>
	void GetPicture_avata3(Facebook.Unity.IGraphResult result)
	{
		if (result.Error == null && result.Texture != null)
		{
			image3.sprite = Sprite.Create (result.Texture, new Rect(0f, 0f, 128f, 128f), new Vector2());
		} else {
			image3.sprite = avtas3;
		}
	}
	/// <summary>
	/// Slot 3 version of the slot info fetch; a short reply is dropped without a retry.
	/// </summary>
	IEnumerator getcoins_avata3(string usename)
	{
		if (usename != string.Empty) {
			WWWForm mForm = new WWWForm ();
			mForm.AddField ("name", usename);

			WWW www = new WWW ("http://tienlen-server.example/getinfo4.php", mForm);
			yield return www;
			string result = www.text;
			if (result.Split (',').Length < 6) yield break;
			nav3.text = result.Split (',') [0];
			coins3.text = result.Split (',') [1];
			thang3.text = "Thắng:" + result.Split (',') [2];
			thua3.text = "Thua:" + result.Split (',') [3];
				
			if (fb_crip.bool_login)
			{
				Facebook.Unity.FB.API(result.Split(',')[5]+"/picture?type=square&height=128&width=128", Facebook.Unity.HttpMethod.GET, GetPicture_avata3);  
			}
		}
	}

	/// <summary>
	/// Photon callback on losing the connection, including the Disconnect made in
	/// OnApplicationPause; it returns to Login.
	/// </summary>
	public void OnDisconnectedFromPhoton()
	{
		Application.LoadLevel ("Login");
	}

	/// <summary>
	/// A failed connection attempt also returns to Login.
	/// </summary>
	public void OnFailedToConnectToPhoton()
	{
		Application.LoadLevel ("Login");
	}

	/// <summary>
	/// Going to the background disconnects from Photon, which leads to OnDisconnectedFromPhoton and
	/// the Login scene. Resuming does nothing here, so play starts again from Login.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) {

		if (pauseStatus) {
			PhotonNetwork.Disconnect ();
		} else {

		}
	}
}
