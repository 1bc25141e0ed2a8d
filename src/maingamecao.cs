/*
 * Runs one table of a three-card game over Photon. Once two or more players are in the room, the
 * master client starts a shared countdown, then broadcasts sangsangtrue so every client snapshots
 * the participants and reports its hand into List_name_va_la. Players click face-down cards to
 * reveal them locally and on other clients. A seven-second drain on cooldowcao ends with the
 * master revealing all cards, scoring itself against each participant, posting results to a web
 * form and sending venhatcaoshowother so the others can show their outcomes. delaycapnhat then
 * clears the table and lets the master start the next round.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PhotonHashtable = ExitGames.Client.Photon.Hashtable;
using System.Linq;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

/// <summary>
/// Photon.MonoBehaviour supplies photonView, through which every [PunRPC] method here is invoked on
/// the other clients.
/// </summary>
public class maingamecao : Photon.MonoBehaviour
{
    /// <summary>
    /// Holds the dealt state that scoring reads: list_cao holds the card object ids, list_sauchia
    /// holds the matching prefab indices and la holds the card prefabs, whose names' first letters
    /// drive scoring.
    /// </summary>
    [SerializeField] private caidatbai cai_dat;
    /// <summary>
    /// Supplies the local nickname and seat, the seat map item (nickname to seat), the bet so_cuoc
    /// and the player count so_g.
    /// </summary>
    [SerializeField] private ingame ingames;
    [SerializeField] private insankhachcao insankhachcaos;

    /// <summary>
    /// Calls GetComponent on every access, so it returns the AudioSource that Start adds; it is
    /// null before that.
    /// </summary>
    private AudioSource source { get { return GetComponent<AudioSource>(); } }

    /// <summary>
    /// sangsang is true from the sangsangtrue RPC until wait_tinhxong or a one-player reset. It
    /// blocks matersansang from starting another round and decides whether venhatcaoshowother shows
    /// results.
    /// </summary>
    public bool nhan_danh, sangsang;
    /// <summary>
    /// Participant count taken from ingames.so_g when a round becomes ready; it drops by one for
    /// each participant who disconnects and is the divisor for the leaver penalty split.
    /// </summary>
    public int songuoiss;

    private int giatri;
    public int giatris;
    public GameObject text_local, text_avat1, text_avat2, text_avat3;

    /// <summary>
    /// show_nam_sobai fills these four with the List_name_va_la key ("nickname;,a,b,c") of seats 1
    /// to 4; kthoatngan_x blanks the slots above the remaining player count.
    /// </summary>
    public string name_vasobai1;
    public string name_vasobai2;
    public string name_vasobai3;
    public string name_vasobai4;

    public int solaht;

    private bool clock_nhandanh = true;
    private Vector3 vtd1 = new Vector3(2.7f, 0.88f, 0);
    private Vector3 vtd2 = new Vector3(1.88f, 1.824f,0);
    private Vector3 vtd3 = new Vector3(-1.058f, 1.824f, 0);
    private Vector3 vtd = new Vector3(0, 0, 0);
    public TextMeshPro m_textMeshPro;

    public List<int> listxet = new List<int>();

    private string tenkt = string.Empty;
    public string tenkts = string.Empty;

    /// <summary>
    /// Dealer-marker objects: shownhacai enables only nhacailocal on the master, and shownhacairpc
    /// enables the object named after the master on other clients.
    /// </summary>
    public GameObject nhacai1, nhacai2, nhacai3, nhacailocal;

    public GameObject chuong3, chuong2, chuong1, chuonglocal;

    /// <summary>
    /// Image used as the reveal timer; thoigian_giam drains its fillAmount from 1 to 0.
    /// </summary>
    public GameObject cooldowcao;

    /// <summary>
    /// clockbatdauvan lets matersansang fire only once per round; it is cleared when the master
    /// broadcasts batdau_tatca and set again by wait_tinhxong, wait_sstrue and the one-player
    /// reset.
    /// </summary>
    public bool clockbatdauvan = true, tgiam;

    public GameObject m_batdau;
    /// <summary>
    /// Nicknames of everyone in the room when the round became ready. Scoring removes the local
    /// player (and on non-masters the dealer) before iterating, and the list is cleared after
    /// settlement.
    /// </summary>
    public List<string> name_sangsang = new List<string>();

    /// <summary>
    /// Score labels, mapped by seat so that seat 1 uses texmes2, seat 2 uses texmes3 and seat 3
    /// uses texmes1; texmeslocal is the local player's own label.
    /// </summary>
    public GameObject texmes1, texmes2, texmes3, texmeslocal;

    public string tenmaster;
    /// <summary>
    /// The countdown ends two seconds after this equals ingames.so_g; thoigiangiam_dauban and
    /// wait_tinhxong reset it to 0.
    /// </summary>
    public int nhanh;

    public GameObject eff_an;
    public AudioClip anbai, thuabai, startx, vaop, rap, chonbai;

    private float wait = 20;
    /// <summary>
    /// Makes the countdown show m_batdau once per countdown rather than on every frame; it is reset
    /// after each round.
    /// </summary>
    private bool lightt = true;
    /// <summary>
    /// Counter raised by moibairpc before Ex_mobai starts and lowered when Ex_mobai finishes.
    /// </summary>
    private int mobaiwait = 0;
    /// <summary>
    /// Stays false while a countdown coroutine is running, so batdau_tatca and thoi_dauban cannot
    /// start a second one; sangsangtrue and the resets set it back to true.
    /// </summary>
    private bool clockwaitsangsang = true;
    /// <summary>
    /// Maps "nickname;,a,b,c" (the player's name followed by the prefab indices of their hand) to
    /// their seat number. sangsangtrue clears it each round. Because the key holds both name and
    /// hand, finding a player means splitting on ';' and comparing the first part.
    /// </summary>
    private Dictionary<string, int> List_name_va_la = new Dictionary<string, int>();
    private int wait_addnamesola = 0;

    /// <summary>
    /// moall_f is armed by waitthoigiangiam and cleared by mobairpc. moall reveals nothing unless
    /// it is set.
    /// </summary>
    private bool moall_f;
    /// <summary>
    /// Set when fewer than two players remain; both the countdown and the reveal timer stop on
    /// their next frame when they see it.
    /// </summary>
    private bool nguoi_con_1;
    public bool nhanh_bock;
    /// <summary>
    /// Set by mobairpc so that a running thoigian_giam on this client stops and resets its image.
    /// </summary>
    private bool mo_all_rpc;

    public List<int> baihh = new List<int>();
    public string list_danh = string.Empty;

    // Use this for initialization

    private void Start()
    {
        // Start resets the round flags, adds the AudioSource that the source property looks up,
        // shows the dealer marker and, after 1.2 seconds, joins a countdown if one is already
        // running.
        nhanh_bock = true;
        nguoi_con_1 = false;
        // Must run before the next line, because source calls GetComponent and would find nothing
        // without this component.
        gameObject.AddComponent<AudioSource>();
        source.playOnAwake = false;
        nhanh = 0;
        clockbatdauvan = true;
        moall_f = false;
        name_vasobai1 = string.Empty;
        name_vasobai2 = string.Empty;
        name_vasobai3 = string.Empty;
        name_vasobai4 = string.Empty;
        sangsang = false;
        nhan_danh = false;

        tgiam = true;

        shownhacai();
        cooldowcao.SetActive(false);
        StartCoroutine(thoi_dauban());
    }

    /// <summary>
    /// Arms moall so its reveal-all does something, then starts the seven-second timer.
    /// </summary>
    public void waitthoigiangiam()
    {
        moall_f = true;
        cooldowcao.SetActive(true);
        StartCoroutine(thoigian_giam(7f));
    }

    /// <summary>
    /// Takes fillAmount off by deltaTime / t each frame, so t = 7 empties the image in about seven
    /// seconds (1/7 per second). The timer stops early without scoring if only one player is left
    /// or if mobairpc already arrived. When it runs out, only the master broadcasts the reveal and
    /// runs the settlement.
    /// </summary>
    public IEnumerator thoigian_giam(float t)
    {
        cooldowcao.GetComponent<Image>().fillAmount = 1;
        while (cooldowcao.GetComponent<Image>().fillAmount > 0)
        {
            cooldowcao.SetActive(true);
            cooldowcao.GetComponent<Image>().fillAmount -= Time.deltaTime / t;
            if (nguoi_con_1)
            {
                cooldowcao.SetActive(false);
                cooldowcao.GetComponent<Image>().fillAmount = 1;
                yield break;
            }
            if (mo_all_rpc)
            {
                cooldowcao.SetActive(false);
                cooldowcao.GetComponent<Image>().fillAmount = 1;
                mo_all_rpc = false;
                yield break;
            }
            yield return null;
        }
        if (PhotonNetwork.isMasterClient)
        {
            photonView.RPC("mobairpc", PhotonTargets.All);
            tinhdiem();
        }
    }

    /// <summary>
    /// Received by every client, the master included: flags the timer to stop, reveals all
    /// remaining cards through moall while moall_f is still set, then disarms moall_f and hides the
    /// timer.
    /// </summary>
    [PunRPC]
    private void mobairpc()
    {
        mo_all_rpc = true;
        cooldowcao.GetComponent<Image>().fillAmount = 1;
        moall();
        moall_f = false;
        cooldowcao.SetActive(false);
    }

    /// <summary>
    /// Each clickable card object is tagged "select" and named with its integer id. The id's
    /// position in list_cao gives the index into list_sauchia, and that entry is the prefab index
    /// in cai_dat.la. For example, name "9" with list_cao [3, 9, 12] gives vt 1 and prefab
    /// list_sauchia[1]. If no id matches, vt stays 0.
    /// </summary>
    private void select()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, Mathf.Infinity))
            {
                if (hit.collider.tag == "select")
                {
                    // int.Parse throws if a "select" object's name is not an integer.
                    int so = int.Parse(hit.collider.gameObject.transform.name);
                    string tenla = hit.collider.gameObject.transform.name;
                    int vt = 0;
                    for (int i = 0; i < cai_dat.list_cao.Count; i++)
                    {
                        if (so == cai_dat.list_cao[i])
                        {
                            vt = i;
                        }
                    }
                    int la = cai_dat.list_sauchia[vt];
                    source.clip = chonbai;
                    source.PlayOneShot(chonbai);
                    insancao(hit.collider.gameObject, vt);
                    // Sends the object name and prefab index so that other clients replace their
                    // object of the same name with the same face.
                    photonView.RPC("moibairpc", PhotonTargets.Others, tenla, la);
                    // Destroying the face-down object keeps it out of later
                    // FindGameObjectsWithTag("select") calls, so moall does not reveal it a second
                    // time.
                    Destroy(hit.collider.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Reveals every face-down card the same way select does, then labels the local hand: a score
    /// of 0 shows "bù", 10 shows "3cào", and anything else shows the number followed by "nút".
    /// </summary>
    public void moall()
    {
        if (moall_f)
        {
            GameObject[] list_la = GameObject.FindGameObjectsWithTag("select");
            foreach (GameObject go in list_la)
            {
                // Checks for an object destroyed earlier in this frame, since Destroy takes effect
                // only at the end of the frame.
                if (go)
                {
                    int vt = 0;
                    string tenla = go.name;
                    for (int i = 0; i < cai_dat.list_cao.Count; i++)
                    {
                        if (int.Parse(go.name) == cai_dat.list_cao[i])
                        {
                            vt = i;
                        }
                    }
                    int la = cai_dat.list_sauchia[vt];
                    insancao(go, vt);
                    photonView.RPC("moibairpc", PhotonTargets.Others, tenla, la);
                    Destroy(go);
                }
            }
            int diemss = 0;
            diemloacal(ref diemss);
            texmeslocal.SetActive(true);
            texmeslocal.GetComponent<TextMeshPro>().text = diemss.ToString() + "nút";
            if (diemss == 0)
            {
                texmeslocal.GetComponent<TextMeshPro>().text = "bù";
            }
            if (diemss == 10)
            {
                texmeslocal.GetComponent<TextMeshPro>().text = "3cào";
            }
        }
    }

    /// <summary>
    /// Spawns the revealed card prefab at the position of the face-down object; the caller destroys
    /// that object.
    /// </summary>
    void insancao(GameObject labai, int vt)
    {
        Vector3 vtn = labai.transform.position;
        int la = cai_dat.list_sauchia[vt];
        Instantiate(cai_dat.la[la], vtn, Quaternion.Euler(0, 0, 0));
    }

	/// <summary>
	/// Runs on the other clients for each card revealed by one player; the counter is raised before
	/// the coroutine so its wait is already satisfied.
	/// </summary>
	[PunRPC]
	void moibairpc(string tentim,int la)
	{
		mobaiwait++;
		StartCoroutine(Ex_mobai(tentim, la));
	}
	IEnumerator Ex_mobai(string tentim,int la)
	{
		yield return new WaitUntil (() => mobaiwait > 0);
		// GameObject.Find returns an active object with this name. If none exists, because the
		// card was already replaced or never dealt here, nothing is spawned.
		GameObject labai_up = GameObject.Find (tentim);
		if (labai_up) 
		{			
			Instantiate(cai_dat.la[la], labai_up.transform.position, Quaternion.Euler(0, 0, 0));
			Destroy (labai_up);
		}
		mobaiwait--;
	}
  


	/// <summary>
	/// Called when the DOFade on m_batdau completes; restores full opaque white after hiding it, so
	/// the next countdown does not appear faded.
	/// </summary>
	void completlight()
	{
		m_batdau.SetActive(false);
		m_batdau.GetComponent <TextMeshPro>().color = new Color32 (255,255,255,255);
	}
	/// <summary>
	/// After 1.2 seconds, sets the alpha of every Image tagged "chuong" to zero and keeps its
	/// colour.
	/// </summary>
	IEnumerator anchong()
	{
		yield return new WaitForSeconds(1.2f);
		GameObject[] Chuong = GameObject.FindGameObjectsWithTag("chuong");
		foreach (GameObject go in Chuong)
		{
			go.GetComponent<Image>().color = new Color(go.GetComponent<Image>().color.r, go.GetComponent<Image>().color.g, go.GetComponent<Image>().color.b, 0);
		}

	}

	/// <summary>
	/// After one second, destroys every object tagged "Player" or "select" and hides all score and
	/// payout labels, clearing the table for the next deal.
	/// </summary>
	IEnumerator clearbai_caomoi()
	{
		yield return new WaitForSeconds(1f);
		GameObject[] Players = GameObject.FindGameObjectsWithTag("Player");
		foreach(GameObject go in Players)
		{
			if (go) {
				Destroy(go);
			}
		}
		GameObject[] Players1 = GameObject.FindGameObjectsWithTag("select");
		foreach(GameObject go in Players1)
		{		
			if (go) {
				Destroy(go);
			}
		}
		texmeslocal.SetActive (false);
		texmes1.SetActive (false);
		texmes2.SetActive (false);
		texmes3.SetActive (false);
		text_local.SetActive (false);
		text_avat1.SetActive (false);
		text_avat2.SetActive (false);
		text_avat3.SetActive (false);
	}

    /// <summary>
    /// Serialises the local hand as ",a,b,c" from list_sauchia and broadcasts it with the local
    /// seat and name to all clients, this one included. show_nam_sobai then reads the collected
    /// entries.
    /// </summary>
    public void kiemdauban()
    {
        string ta = string.Empty;
        for (int i = 0; i < cai_dat.list_sauchia.Count; i++)
        {
            ta += "," + cai_dat.list_sauchia[i].ToString();
        }
        photonView.RPC("kiemtrabai", PhotonTargets.All,ingames.vitri, ingames.namelocal, ta);
        StartCoroutine(show_nam_sobai());
	}

	/// <summary>
	/// Removes the first entry whose name part matches the leaver. The break is required because
	/// removing from a Dictionary while its foreach is running invalidates the enumerator.
	/// </summary>
	void kiem_trathoatngan(string name_thoat)
	{
		foreach (KeyValuePair<string,int> result in List_name_va_la) {
			if (result.Key != string.Empty) {
				string ta = result.Key.Split (';') [0];
				if (ta == name_thoat) {
					List_name_va_la.Remove (result.Key);
					break;
				}
			}	
		}
	}

	/// <summary>
	/// Each player's hand report arrives here on every client; the counter is raised before the
	/// coroutine so its wait passes at once.
	/// </summary>
	[PunRPC]
	void kiemtrabai(int vt,string ten,string bai)//kiểm tra bài để show tên ra
	{
		wait_addnamesola++;
		StartCoroutine (addnamesola (vt, ten,bai));
	}
	/// <summary>
	/// Stores the report under the key "name;hand" with the seat as its value. sangsangtrue clears
	/// the dictionary each round; if the same key arrives twice in one round, Dictionary.Add
	/// throws.
	/// </summary>
	IEnumerator addnamesola(int vt,string ten,string bai)
	{
		yield return new WaitUntil (() => wait_addnamesola > 0);
		string ta = ten + ";" + bai;
		List_name_va_la.Add (ta, vt);
		wait_addnamesola--;
	}



    /// <summary>
    /// Reads the dictionary 0.4 seconds after the broadcast and copies each key into the slot for
    /// its seat (1 to 4); entries arriving after that are not picked up by this pass.
    /// </summary>
    IEnumerator show_nam_sobai()
    {
        yield return new WaitForSeconds(0.4f);
        foreach (KeyValuePair<string, int> result in List_name_va_la)
        {
            if (result.Value == 1)
            {
                name_vasobai1 = result.Key;
            }
            if (result.Value == 2)
            {
                name_vasobai2 = result.Key;
            }
            if (result.Value == 3)
            {
                name_vasobai3 = result.Key;
            }
            if (result.Value == 4)
            {
                name_vasobai4 = result.Key;
            }
        }
    }

    /// <summary>
    /// Master only: hides every "nhacai" image, shows its own marker, and tells others to show the
    /// object named nickname + "master" and to record the master's nickname.
    /// </summary>
    void shownhacai()
    {
        if (PhotonNetwork.isMasterClient)
        {
            GameObject[] Players = GameObject.FindGameObjectsWithTag("nhacai");
            foreach (GameObject go in Players)
            {
                go.GetComponent<Image>().enabled = false;
            }
            nhacailocal.GetComponent<Image>().enabled = true;
            photonView.RPC("shownhacairpc", PhotonTargets.Others, ingames.namelocal + "master", ingames.namelocal);
        }
    }
    [PunRPC]
    void shownhacairpc(string namemater, string mater)
    {
        GameObject[] Players = GameObject.FindGameObjectsWithTag("nhacai");
        foreach (GameObject go in Players)
        {
            go.GetComponent<Image>().enabled = false;
        }
        print(mater);
        tenmaster = mater;
        GameObject nhacai = GameObject.Find(namemater);
        if (nhacai)
        {
            nhacai.GetComponent<Image>().enabled = true;
        }
    }

    /// <summary>
    /// When fewer than two players remain, stops the countdown, restores the start time to 15
    /// seconds, clears the dealt list and round flags, and clears the table after a second.
    /// </summary>
    void con1nguoi()
    {
        int soluong = PhotonNetwork.playerList.Length;
        if (soluong < 2)
        {
            m_batdau.SetActive(false);
            cai_dat.tg_false();
            clockbatdauvan = true;
            cai_dat.thoigianbatdau = 15f;
            sangsang = false;
            cai_dat.list_cao.Clear();
            nhan_danh = false;
            lightt = true;
            // Also stops any running countdown or reveal timer on their next frame.
            nguoi_con_1 = true;
            clockwaitsangsang = true;
            StartCoroutine(clearbai_caomoi_1nguoi());
        }
    }



    /// <summary>
    /// The master starts a round only with two or more players, no round ready, and clockbatdauvan
    /// set; clearing clockbatdauvan makes this a one-shot until a reset.
    /// </summary>
    void matersansang()
    {
        int soluong = PhotonNetwork.playerList.Length;

        if (PhotonNetwork.isMasterClient && soluong >= 2 && sangsang == false && clockbatdauvan)
        {
            nguoi_con_1 = false;
            cai_dat.tg_true();
            photonView.RPC("batdau_tatca", PhotonTargets.All);
            clockbatdauvan = false;
        }
    }
    /// <summary>
    /// Every client starts its countdown unless one is already running.
    /// </summary>
    [PunRPC]
    void batdau_tatca()
    {
        if (clockwaitsangsang)
        {
            StartCoroutine(thoigiangiam_dauban());
        }
    }

    /// <summary>
    /// After 1.2 seconds, joins the countdown if cai_dat.thoigianbd is already set and none is
    /// running here.
    /// </summary>
    public IEnumerator thoi_dauban()
    {
        yield return new WaitForSeconds(1.2f);
        if (cai_dat.thoigianbd && clockwaitsangsang)
        {
            StartCoroutine(thoigiangiam_dauban());
        }
    }
    /// <summary>
    /// Waits for cai_dat.thoigianbd, then counts cai_dat.thoigianbatdau down by real time each
    /// frame. It ends normally at zero, ends two seconds after nhanh reaches so_g, or aborts if
    /// only one player is left. When it ends normally, the banner fades over two seconds and the
    /// master broadcasts sangsangtrue.
    /// </summary>
    public IEnumerator thoigiangiam_dauban()
    {
        nhanh_bock = true;
        nhanh = 0;
        yield return new WaitUntil(() => cai_dat.thoigianbd == true);

        clockwaitsangsang = false;
        mo_all_rpc = false;
        while (cai_dat.thoigianbatdau > 0)
        {
            if (lightt)
            {
                m_batdau.SetActive(true);
                lightt = false;
            }
            cai_dat.thoigianbatdau -= Time.deltaTime;
            // Rounds to the nearest second for display: 14.6 shows 15 and 0.4 shows 0.
            int giay = Mathf.RoundToInt(cai_dat.thoigianbatdau);
            if (giay >= 0)
            {
                m_batdau.GetComponent<TextMeshPro>().text = "Sãn Sàng:" + giay;
            }
            if (nguoi_con_1)
            {
                m_batdau.SetActive(false);
                cai_dat.tg_false();
                clockbatdauvan = true;
                cai_dat.thoigianbatdau = 15f;
                sangsang = false;
                cai_dat.list_cao.Clear();
                nhan_danh = false;
                lightt = true;
                clockwaitsangsang = true;
                StartCoroutine(clearbai_caomoi_1nguoi());
                yield break;
            }
            // The extra two-second wait comes before leaving the loop, so the timer value is not
            // decremented during it.
            if (nhanh == ingames.so_g)
            {
                yield return new WaitForSeconds(2f);
                break;
            }
            yield return null;
        }
        nhanh_bock = false;
        m_batdau.GetComponent<TextMeshPro>().DOFade(0, 2).OnComplete(completlight);
        if (PhotonNetwork.isMasterClient)
        {     
            photonView.RPC("sangsangtrue", PhotonTargets.All, true);
            cai_dat.tg_false();
        }
        // Runs on every client so the "chuong" images fade out.
        StartCoroutine(anchong());
    }
    [PunRPC]
    void tatlight()
    {
        StartCoroutine(anchong());
    }
    /// <summary>
    /// Starts the round on every client: clears previous hands and seat data, rebuilds seats,
    /// records the player count, and snapshots all nicknames as participants. clockwaitsangsang is
    /// set again so the next countdown can start.
    /// </summary>
    [PunRPC]
    void sangsangtrue(bool ss)
    {
        List_name_va_la.Clear();
        ingames.item_ss.Clear();
        ingames.vitriss();
        songuoiss = ingames.so_g;

        insankhachcaos.kiemtravitrichia();
        name_sangsang.Clear();
        foreach (PhotonPlayer player in PhotonNetwork.playerList)
        {
            name_sangsang.Add(player.NickName);
        }
        sangsang = ss;
        cai_dat.banmoicc();
        clockwaitsangsang = true;
    }

    public void batdau_sound()
    {
        source.clip = startx;
        source.PlayOneShot(startx);
    }

    // Update is called once per frame
    void Update()
    {
        // Polls for a card click once every frame.
        select();
    }
  
    /// <summary>
    /// Scores a hand string "name;,a,b,c". Splitting ",a,b,c" on ',' leaves an empty first element,
    /// so both loops start at 1. A third card whose prefab name starts with j, q or k makes the
    /// score 10. Otherwise tinhdiemcao.sodiem gives a value for each first letter, and a two-digit
    /// total keeps its second digit: a total of 17 scores 7, and 20 scores 0.
    /// </summary>
    void diem(string result, ref int diemso1, ref string namec)
    {
        int diemcuoi = 0;
        int sohinh = 0;
        bool bacao = false;
        namec = result.Split(';')[0];
        string t = result.Split(';')[1];
        string[] parts = t.Split("," [0]);
        for (int i = 1; i < parts.Length; i++)
        {
            string ten = cai_dat.la[int.Parse(parts[i])].name;
            ten = ten.Substring(0, 1);
            if (ten == "j" || ten == "q" || ten == "k")
            {
                sohinh++;
            }
            // Checked inside the loop, so the score is set as soon as the third face card is
            // counted.
            if (sohinh == 3)
            {
                diemso1 = 10;
                bacao = true;
            }
        }
        if (!bacao)
        {
            for (int i = 1; i < parts.Length; i++)
            {
                int so = 0;
                string ten = cai_dat.la[int.Parse(parts[i])].name;
                ten = ten.Substring(0, 1);
                new tinhdiemcao().sodiem(ten, ref so);
                diemcuoi += so;
            }
        }
        if (!bacao)
        {
            string tong = diemcuoi.ToString();
            if (tong.Length > 1)
            {
                diemso1 = int.Parse(tong.Substring(1, 1));
            }
            else
            {
                diemso1 = diemcuoi;
            }
        }
    }





    /// <summary>
    /// Works like diem, but builds the hand string from this client's own list_sauchia instead of
    /// reading it from a report.
    /// </summary>
    private void diemloacal(ref int diemso1)
    {
        string ta = string.Empty;
        for (int i = 0; i < cai_dat.list_sauchia.Count; i++)
        {
            ta += "," + cai_dat.list_sauchia[i].ToString();
        }
        string result = ingames.namelocal + ";" + ta;
        int diemcuoi = 0;
        int sohinh = 0;
        bool bacao = false;
        string t = result.Split(';')[1];
        string[] parts = t.Split("," [0]);
        for (int i = 1; i < parts.Length; i++)
        {
            string ten = cai_dat.la[int.Parse(parts[i])].name;
            ten = ten.Substring(0, 1);
            if (ten == "j" || ten == "q" || ten == "k")
            {
                sohinh++;
            }
            if (sohinh == 3)
            {
                diemso1 = 10;
                bacao = true;
            }
        }
        if (!bacao)
        {
            for (int i = 1; i < parts.Length; i++)
            {
                int so = 0;
                string ten = cai_dat.la[int.Parse(parts[i])].name;
                ten = ten.Substring(0, 1);
                new tinhdiemcao().sodiem(ten, ref so);
                diemcuoi += so;
            }
        }
        if (!bacao)
        {
            string tong = diemcuoi.ToString();
            if (tong.Length > 1)
            {
                diemso1 = int.Parse(tong.Substring(1, 1));
            }
            else
            {
                diemso1 = diemcuoi;
            }
        }
    }

    /// <summary>
    /// Master settlement. For each other participant seated at 1, 2 or 3 with a reported hand, it
    /// scores that hand and compares it with the master's. A higher master score adds the bet to
    /// the master's total and posts "thua" for the player; a lower one subtracts it and posts
    /// "thang"; a tie changes nothing. The player's label is signed from their side.
    /// </summary>
    private void tinhdiem()
    {
        int diemss = 0;
        diemloacal(ref diemss);
        texmeslocal.SetActive(true);
        texmeslocal.GetComponent<TextMeshPro>().text = diemss.ToString() + "nút";
        if (diemss == 0)
        {
            texmeslocal.GetComponent<TextMeshPro>().text = "bù";
        }
        if (diemss == 10)
        {
            texmeslocal.GetComponent<TextMeshPro>().text = "3cào";
        }
        int tongcuoc = 0;
        // Takes the master out so only opponents are compared.
        for (int i = 0; i < name_sangsang.Count; i++)
        {
            if (name_sangsang[i] == ingames.namelocal)
            {
                name_sangsang.RemoveAt(i);
            }
        }
        for (int i = 0; i < name_sangsang.Count; i++)
        {
            int vitri;
            // TryGetValue leaves vitri at 0 for an unseated name, so no seat branch below matches
            // that player.
            ingames.item.TryGetValue(name_sangsang[i], out vitri);
            if (vitri == 1)
            {
                string ten = name_sangsang[i];
                string result = string.Empty;
                foreach (KeyValuePair<string, int> result1 in List_name_va_la)
                {
                    if (result1.Key != string.Empty)
                    {
                        string taa = result1.Key.Split(';')[0];
                        if (taa == ten)
                        {
                            result = result1.Key;
                            break;
                        }
                    }
                }
                // A participant who never reported a hand has no entry and is skipped, so neither
                // the total nor any label changes for them.
                if (result != string.Empty)
                {
                    string baii = result;
                    int diemsov = 0;
                    string nameso = string.Empty;
                    if (baii != string.Empty)
                    {
                        diem(baii, ref diemsov, ref nameso);
                    }
                    if (diemss > diemsov)
                    {
                        tongcuoc += ingames.so_cuoc;
                        StartCoroutine(postthangthua(ten, ingames.so_cuoc.ToString(), "thua"));
                    }
                    if (diemss < diemsov)
                    {
                        tongcuoc -= ingames.so_cuoc;
                        StartCoroutine(postthangthua(ten, ingames.so_cuoc.ToString(), "thang"));
                    }

                    string tcc = string.Empty;
                    if (diemss == diemsov)
                    {
                        tcc = "0";
                    }
                    if (diemss > diemsov)
                    {
                        // Written from the opponent's side: the master winning means the opponent
                        // loses the bet, hence the minus sign.
                        tcc = "-" + ingames.so_cuoc.ToString();
                    }
                    if (diemss < diemsov)
                    {
                        tcc = "+" + ingames.so_cuoc.ToString();
                    }
                    text_avat1.SetActive(true);
                    text_avat1.GetComponent<Text>().text = tcc;
                    texmes2.SetActive(true);
                    texmes2.GetComponent<TextMeshPro>().text = diemsov.ToString() + "nút";
                    if (diemsov == 0)
                    {
                        texmes2.GetComponent<TextMeshPro>().text = "bù";
                    }
                    if (diemsov == 10)
                    {
                        texmes2.GetComponent<TextMeshPro>().text = "3cào";
                    }
                }
            }
            if (vitri == 2)
            {
                string ten = name_sangsang[i];
                string result = string.Empty;
                foreach (KeyValuePair<string, int> result1 in List_name_va_la)
                {
                    if (result1.Key != string.Empty)
                    {
                        string taa = result1.Key.Split(';')[0];
                        if (taa == ten)
                        {
                            result = result1.Key;
                            break;
                        }
                    }
                }
                if (result != string.Empty)
                {
                    string baii = result;
                    int diemsov = 0;
                    string nameso = string.Empty;
                    if (baii != string.Empty)
                    {
                        diem(baii, ref diemsov, ref nameso);
                    }
                    if (diemss > diemsov)
                    {
                        tongcuoc += ingames.so_cuoc;
                        StartCoroutine(postthangthua(ten, ingames.so_cuoc.ToString(), "thua"));
                    }
                    if (diemss < diemsov)
                    {
                        tongcuoc -= ingames.so_cuoc;
                        StartCoroutine(postthangthua(ten, ingames.so_cuoc.ToString(), "thang"));
                    }
                    string tcc = string.Empty;
                    if (diemss == diemsov)
                    {
                        tcc = "0";
                    }
                    if (diemss > diemsov)
                    {
                        tcc = "-" + ingames.so_cuoc.ToString();
                    }
                    if (diemss < diemsov)
                    {
                        tcc = "+" + ingames.so_cuoc.ToString();
                    }
                    text_avat2.SetActive(true);
                    text_avat2.GetComponent<Text>().text = tcc;
                    texmes3.SetActive(true);
                    texmes3.GetComponent<TextMeshPro>().text = diemsov.ToString() + "nút";
                    if (diemsov == 0)
                    {
                        texmes3.GetComponent<TextMeshPro>().text = "bù";
                    }
                    if (diemsov == 10)
                    {
                        texmes3.GetComponent<TextMeshPro>().text = "3cào";
                    }
                }
            }
            if (vitri == 3)
            {
                string ten = name_sangsang[i];
                string result = string.Empty;
                foreach (KeyValuePair<string, int> result1 in List_name_va_la)
                {
                    if (result1.Key != string.Empty)
                    {
                        string taa = result1.Key.Split(';')[0];
                        if (taa == ten)
                        {
                            result = result1.Key;
                            break;
                        }
                    }
                }
                if (result != string.Empty)
                {
                    string baii = result;
                    int diemsov = 0;
                    string nameso = string.Empty;
                    if (baii != string.Empty)
                    {
                        diem(baii, ref diemsov, ref nameso);
                    }
                    if (diemss > diemsov)
                    {
                        tongcuoc += ingames.so_cuoc;
                        StartCoroutine(postthangthua(ten, ingames.so_cuoc.ToString(), "thua"));
                    }
                    if (diemss < diemsov)
                    {
                        tongcuoc -= ingames.so_cuoc;
                        StartCoroutine(postthangthua(ten, ingames.so_cuoc.ToString(), "thang"));
                    }
                    string tcc = string.Empty;
                    if (diemss == diemsov)
                    {
                        tcc = "0";
                    }
                    if (diemss > diemsov)
                    {
                        tcc = "-" + ingames.so_cuoc.ToString();
                    }
                    if (diemss < diemsov)
                    {
                        tcc = "+" + ingames.so_cuoc.ToString();
                    }
                    text_avat3.SetActive(true);
                    text_avat3.GetComponent<Text>().text = tcc;
                    texmes1.SetActive(true);
                    texmes1.GetComponent<TextMeshPro>().text = diemsov.ToString() + "nút";
                    if (diemsov == 0)
                    {
                        texmes1.GetComponent<TextMeshPro>().text = "bù";
                    }
                    if (diemsov == 10)
                    {
                        texmes1.GetComponent<TextMeshPro>().text = "3cào";
                    }
                }
            }
        }
        text_local.SetActive(true);
        text_local.GetComponent<Text>().text = tongcuoc.ToString();
        if (tongcuoc > 0)
        {
            StartCoroutine(postthangthua(ingames.namelocal, tongcuoc.ToString(), "thang"));
            text_local.GetComponent<Text>().text = "+" + tongcuoc.ToString();
            eff_an.SetActive(true);
            eff_an.GetComponent<ParticleSystem>().Emit(3);
            source.clip = anbai;
            source.PlayOneShot(anbai);
        }
        // Checks for a negative total through its string form; the minus sign is stripped before
        // posting, so losses are sent as a positive amount with "thua".
        if (tongcuoc.ToString().Contains("-"))
        {
            StartCoroutine(postthangthua(ingames.namelocal, tongcuoc.ToString().Replace("-", string.Empty), "thua"));
            text_local.GetComponent<Text>().text = tongcuoc.ToString();
            source.clip = thuabai;
            source.PlayOneShot(thuabai);
        }
        if (tongcuoc == 0)
        {
            text_local.GetComponent<Text>().text = "0";
        }
        // Gives the other clients the master's net total, the master's score and the master's
        // name, so they can settle their own display.
        photonView.RPC("venhatcaoshowother", PhotonTargets.Others, tongcuoc, diemss, ingames.namelocal);
        name_sangsang.Clear();
        StartCoroutine(delaycapnhat());
    }

    /// <summary>
    /// Waits 1.6 seconds for the result labels to show, refreshes coins and scores, resets the
    /// round, then lets the master start another.
    /// </summary>
    private IEnumerator delaycapnhat()
    {
        yield return new WaitForSeconds(1.6f);
        ingames.showcoinslocal();
        ingames.capnhapdiem();
        wait_tinhxong();
        StartCoroutine(wait_sstrue());
    }

    /// <summary>
    /// Resets round state, calls cai_dat.chia_truoctienlen, and clears the table after a second;
    /// list_cao is emptied here so old card ids no longer match clicks.
    /// </summary>
    void wait_tinhxong()
    {
        nhanh = 0;
        eff_an.SetActive(false);
        name_vasobai1 = string.Empty;
        name_vasobai2 = string.Empty;
        name_vasobai3 = string.Empty;
        name_vasobai4 = string.Empty;
        sangsang = false;
        nhan_danh = false;
        clockbatdauvan = true;
        cai_dat.chia_truoctienlen();

        StartCoroutine(clearbai_caomoi());
        cai_dat.list_cao.Clear();

        tgiam = true;
        lightt = true;
    }

    /// <summary>
    /// Passes as soon as sangsang is false, which wait_tinhxong has just done, then lets
    /// matersansang decide whether the master starts again.
    /// </summary>
    IEnumerator wait_sstrue()
    {
        yield return new WaitUntil(() => sangsang == false);
        clockbatdauvan = true;
        matersansang();
    }

    public void roiphong()
    {
        Application.LoadLevel("menugame");
        PhotonNetwork.LeaveRoom();
    }
    /// <summary>
    /// Signs the bet from the viewpoint of the second score: with dncai 7 and diemss 5 the result
    /// is "-" plus the bet; with 5 and 7 it is "+"; equal scores give "0".
    /// </summary>
    void congtru(int dncai, int diemss, ref string bt)
    {
        if (dncai == diemss)
        {
            bt = "0";
        }
        if (dncai > diemss)
        {
            bt = "-" + ingames.so_cuoc.ToString();
        }
        if (dncai < diemss)
        {
            bt = "+" + ingames.so_cuoc.ToString();
        }
    }
    /// <summary>
    /// After a leaver, blanks the seat slots above the remaining participant count; for example,
    /// with songuoiss 2, slots 3 and 4 are cleared.
    /// </summary>
    void kthoatngan_x()
    {
        if (songuoiss == 1)
        {
            name_vasobai2 = string.Empty;
            name_vasobai3 = string.Empty;
            name_vasobai4 = string.Empty;
        }
        if (songuoiss == 2)
        {

            name_vasobai3 = string.Empty;
            name_vasobai4 = string.Empty;
        }
        if (songuoiss == 3)
        {
            name_vasobai4 = string.Empty;
        }
    }

    /// <summary>
    /// Refreshes the room, and if the leaver was a participant this round, drops them from the
    /// round data. The master then charges the leaver four times the bet and splits that amount
    /// among the remaining participants. The one-player check runs before payouts, so a round left
    /// with one player is reset as well.
    /// </summary>
    public void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
    {
        ingames.up_list();
        ingames.raphong(otherPlayer.NickName);
        int diemthoat = 0;
        string nameTho = string.Empty;
        bool dang_choi = false;
        for (int i = 0; i < name_sangsang.Count; i++)
        {
            if (otherPlayer.NickName == name_sangsang[i])
            {
                dang_choi = true;
                nameTho = otherPlayer.NickName;
                // The penalty is four bets: a bet of 10 gives 40.
                diemthoat = Mathf.RoundToInt(4 * ingames.so_cuoc);
                songuoiss -= 1;
                name_sangsang.RemoveAt(i);
                kiem_trathoatngan(otherPlayer.NickName);
                kthoatngan_x();
            }
        }
        shownhacai();
        source.clip = rap;
        source.PlayOneShot(rap);
        con1nguoi(); // kiem tra con 1 phong
        if (nameTho != string.Empty && dang_choi && PhotonNetwork.isMasterClient)
        {
            StartCoroutine(postthangthua(nameTho, diemthoat.ToString(), "thua"));
            // Integer division over the count already lowered by one: 40 over 3 remaining gives 13
            // each, and the first also takes 40 % 3 = 1, so 14 + 13 + 13 = 40.
            int diemdu = Mathf.RoundToInt(diemthoat / songuoiss);

            for (int i = 0; i < name_sangsang.Count; i++)
            {
                // The first player also takes what the even split leaves over.
                StartCoroutine(postthangthua(name_sangsang[i], (i == 0 ? diemdu + diemthoat % songuoiss : diemdu).ToString(), "thang"));
            }
        }
        StartCoroutine(capnhatdiem_thoat());
    }

    /// <summary>
    /// A newcomer may complete the two-player minimum, so the master checks whether to start a
    /// round before updating the room display.
    /// </summary>
    public void OnPhotonPlayerConnected(PhotonPlayer newplayer)
    {
        ingames.up_list();
        matersansang();
        ingames.vaophong(newplayer.NickName);
        shownhacai();
        source.clip = vaop;
        source.PlayOneShot(vaop);
    }

    public void OnMasterClientSwitched(PhotonPlayer player)
    {
        ingames.up_list();
    }

    /// <summary>
    /// Waits 1.5 seconds before refreshing scores and coins after a departure.
    /// </summary>
    IEnumerator capnhatdiem_thoat()
    {
        yield return new WaitForSeconds(1.5f);
        ingames.capnhapdiem();
        ingames.showcoinslocal();
    }

    /// <summary>
    /// Settlement as seen by non-master clients. Only a participant of this round (sangsang) shows
    /// its own score and its result against the dealer, the dealer's net total and score at the
    /// dealer's seat, and every other participant's result against the dealer. name_sangsang is
    /// cleared and delaycapnhat runs whether or not this client took part.
    /// </summary>
    [PunRPC]
    void venhatcaoshowother(int tc, int dncai, string ten_nhacai)
    {
        if (sangsang)
        {
            int diemss = 0;
            diemloacal(ref diemss);
            texmeslocal.SetActive(true);
            texmeslocal.GetComponent<TextMeshPro>().text = diemss.ToString() + "nút";
            if (diemss == 0)
            {
                texmeslocal.GetComponent<TextMeshPro>().text = "bù";
            }
            if (diemss == 10)
            {
                texmeslocal.GetComponent<TextMeshPro>().text = "3cào";
            }
            string tcc = string.Empty;
            // The dealer's score comes first, so "+" means this player beat the dealer and
            // triggers the win effect.
            congtru(dncai, diemss, ref tcc);
            text_local.SetActive(true);
            text_local.GetComponent<Text>().text = tcc;
            if (tcc.Contains("+"))
            {
                eff_an.SetActive(true);
                eff_an.GetComponent<ParticleSystem>().Emit(3);
                source.clip = anbai;
                source.PlayOneShot(anbai);
            }
            if (tcc.Contains("-"))
            {
                source.clip = thuabai;
                source.PlayOneShot(thuabai);
            }
            for (int i = 0; i < name_sangsang.Count; i++)
            {
                if (name_sangsang[i] == ingames.namelocal)
                {
                    name_sangsang.RemoveAt(i);
                }
            }
            for (int i = 0; i < name_sangsang.Count; i++)
            {
                int vitri;
                ingames.item.TryGetValue(name_sangsang[i], out vitri);
                if (name_sangsang[i] == ten_nhacai)
                {
                    int vt_nc;
                    ingames.item.TryGetValue(ten_nhacai, out vt_nc);
                    if (vt_nc == 1)
                    {
                        text_avat1.SetActive(true);
                        text_avat1.GetComponent<Text>().text = tc.ToString();
                        // Negative totals already carry their minus sign from ToString; only
                        // positive ones get a "+".
                        if (tc > 0)
                        {
                            text_avat1.GetComponent<Text>().text = "+" + tc.ToString();
                        }
                        texmes2.SetActive(true);
                        texmes2.GetComponent<TextMeshPro>().text = dncai.ToString() + "nút";
                        if (dncai == 0)
                        {
                            texmes2.GetComponent<TextMeshPro>().text = "bù";
                        }
                        if (dncai == 10)
                        {
                            texmes2.GetComponent<TextMeshPro>().text = "3cào";
                        }
                    }
                    if (vt_nc == 2)
                    {
                        text_avat2.SetActive(true);
                        text_avat2.GetComponent<Text>().text = tc.ToString();
                        if (tc > 0)
                        {
                            text_avat2.GetComponent<Text>().text = "+" + tc.ToString();
                        }
                        texmes3.SetActive(true);
                        texmes3.GetComponent<TextMeshPro>().text = dncai.ToString() + "nút";
                        if (dncai == 0)
                        {
                            texmes3.GetComponent<TextMeshPro>().text = "bù";
                        }
                        if (dncai == 10)
                        {
                            texmes3.GetComponent<TextMeshPro>().text = "3cào";
                        }
                    }
                    if (vt_nc == 3)
                    {
                        text_avat3.SetActive(true);
                        text_avat3.GetComponent<Text>().text = tc.ToString();
                        if (tc > 0)
                        {
                            text_avat3.GetComponent<Text>().text = "+" + tc.ToString();
                        }
                        texmes1.SetActive(true);
                        texmes1.GetComponent<TextMeshPro>().text = dncai.ToString() + "nút";
                        if (dncai == 0)
                        {
                            texmes1.GetComponent<TextMeshPro>().text = "bù";
                        }
                        if (dncai == 10)
                        {
                            texmes1.GetComponent<TextMeshPro>().text = "3cào";
                        }
                    }
                }
            }
            // Takes the dealer out so the loop below compares only the remaining players against
            // the dealer's score.
            for (int i = 0; i < name_sangsang.Count; i++)
            {
                if (name_sangsang[i] == ten_nhacai)
                {
                    name_sangsang.RemoveAt(i);
                }
            }
            for (int i = 0; i < name_sangsang.Count; i++)
            {
                int vitri;
                ingames.item.TryGetValue(name_sangsang[i], out vitri);
                if (vitri == 1)
                {
                    string ten = name_sangsang[i];
                    string result = string.Empty;
                    foreach (KeyValuePair<string, int> result1 in List_name_va_la)
                    {
                        if (result1.Key != string.Empty)
                        {
                            string taa = result1.Key.Split(';')[0];
                            if (taa == ten)
                            {
                                result = result1.Key;
                                break;
                            }
                        }
                    }
                    if (result != string.Empty)
                    {
                        string baii = result;
                        int diemsov = 0;
                        string nameso = string.Empty;
                        if (baii != string.Empty)
                        {
                            diem(baii, ref diemsov, ref nameso);
                        }
                        // Uses the same seat-to-label mapping as the master: seat 1 goes to
                        // text_avat1 and texmes2.
                        texmes(dncai, diemsov, text_avat1, texmes2);
                    }
                }
                if (vitri == 2)
                {
                    string ten = name_sangsang[i];
                    string result = string.Empty;
                    foreach (KeyValuePair<string, int> result1 in List_name_va_la)
                    {
                        if (result1.Key != string.Empty)
                        {
                            string taa = result1.Key.Split(';')[0];
                            if (taa == ten)
                            {
                                result = result1.Key;
                                break;
                            }
                        }
                    }
                    if (result != string.Empty)
                    {
                        string baii = result;
                        int diemsov = 0;
                        string nameso = string.Empty;
                        if (baii != string.Empty)
                        {
                            diem(baii, ref diemsov, ref nameso);
                        }
                        texmes(dncai, diemsov, text_avat2, texmes3);
                    }
                }
                if (vitri == 3)
                {
                    string ten = name_sangsang[i];
                    string result = string.Empty;
                    foreach (KeyValuePair<string, int> result1 in List_name_va_la)
                    {
                        if (result1.Key != string.Empty)
                        {
                            string taa = result1.Key.Split(';')[0];
                            if (taa == ten)
                            {
                                result = result1.Key;
                                break;
                            }
                        }
                    }
                    if (result != string.Empty)
                    {
                        string baii = result;
                        int diemsov = 0;
                        string nameso = string.Empty;
                        if (baii != string.Empty)
                        {
                            diem(baii, ref diemsov, ref nameso);
                        }
                        texmes(dncai, diemsov, text_avat3, texmes1);
                    }
                }
            }
        }
        name_sangsang.Clear();
        StartCoroutine(delaycapnhat());
    }

    /// <summary>
    /// Shows one opponent's result against the dealer's score on the payout label given and their
    /// score on the mesh given, with the same "bù" and "3cào" cases for 0 and 10.
    /// </summary>
    void texmes(int dncai, int diemsov, GameObject text, GameObject Mesh1)
    {
        string tcc = string.Empty;
        congtru(dncai, diemsov, ref tcc);
        text.SetActive(true);
        text.GetComponent<Text>().text = tcc;
        Mesh1.SetActive(true);
        Mesh1.GetComponent<TextMeshPro>().text = diemsov.ToString() + "nút";
        if (diemsov == 0)
        {
            Mesh1.GetComponent<TextMeshPro>().text = "bù";
        }
        if (diemsov == 10)
        {
            Mesh1.GetComponent<TextMeshPro>().text = "3cào";
        }
    }

    /// <summary>
    /// Posts the player name, amount and "thang" or "thua" as a form to the scores service. An
    /// empty id sends nothing. The coroutine waits for the reply.
    /// </summary>
    IEnumerator postthangthua(string id, string score, string thangthua)
    {
        if (id != string.Empty)
        {
            WWWForm mForm = new WWWForm();
            mForm.AddField("id", id);
            mForm.AddField("score", score);
            mForm.AddField("thangthua", thangthua);
            WWW www = new WWW("http://scores.example/savediem6.php", mForm);
            yield return www;
            string result = www.text;
            if (result.Contains("done"))
            {
                string scoh = result.Replace("done", string.Empty);
            }
        }
       
    }


    /// <summary>
    /// Clears the table the same way as clearbai_caomoi; used when a countdown is aborted because
    /// only one player is left.
    /// </summary>
    IEnumerator clearbai_caomoi_1nguoi()
    {
        yield return new WaitForSeconds(1f);
        GameObject[] Players = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject go in Players)
        {
            if (go)
            {
                Destroy(go);
            }
        }
        GameObject[] Players1 = GameObject.FindGameObjectsWithTag("select");
        foreach (GameObject go in Players1)
        {
            if (go)
            {
                Destroy(go);
            }
        }
        texmeslocal.SetActive(false);
        texmes1.SetActive(false);
        texmes2.SetActive(false);
        texmes3.SetActive(false);
        text_local.SetActive(false);
        text_avat1.SetActive(false);
        text_avat2.SetActive(false);
        text_avat3.SetActive(false);
    }
}
