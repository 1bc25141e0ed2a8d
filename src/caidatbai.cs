/*
 * Deals a shuffled 52-card deck into four hand strings on the master client, syncs them over
 * Photon, and animates the local player's hand being dealt, flipped and sorted. chia_truoctienlen
 * fills list_bai1..4 on the master, and OnPhotonSerializeView copies them to the other clients.
 * banmoi parses the string for the local seat into list_sauchia and starts a chain in which each
 * card's tween completion calls MyCallback again. In "tienlen" mode, tween callbacks raise the
 * flags xoayy, sapxepx and kt, and Update consumes them: it swaps in the face cards, then sorts
 * them, then calls maingames.kiemdauban.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;

public class caidatbai : Photon.MonoBehaviour
{
   /// <summary>
   /// ingames and ingames_cao supply the local seat number (vitri_ss) for the "tienlen" and "cao"
   /// modes, which picks the hand string to show.
   /// </summary>
   [SerializeField]
    private ingame_tienlen ingames;
    [SerializeField]
    private ingame ingames_cao;

    [SerializeField]
    private maingame maingames;
    [SerializeField]
    private insankhack insankhacks;
    [SerializeField]
    private insankhachcao insankhachcaos;

    [SerializeField]
    private maingamecao maingamecaos;
    public GameObject bai_kack;
    public GameObject matbai_chia;
    public string loai = "tienlen";
	
    /// <summary>
    /// Landing spot for the next dealt card back; each card moves it 0.25 right and 0.01 back in z.
    /// banmoi resets it to z = 0, not to this starting 0.12.
    /// </summary>
    Vector3 endMarker = new Vector3(-1.4f, 0, 0.12f);
    Vector3 endMarkercao = new Vector3(-0.3f, 0, 0.12f);
      
	public Transform startMarker;
	
    public float speed = 2f;
    private float startTime;
    private float journeyLength;
    public List<int> baihh = new List<int>();
    public GameObject cai;
    private bool tiep = true;
    private string nameunit = string.Empty;
	public GameObject[] la;
   

    private bool bs;
    /// <summary>
    /// Counts MyCallback calls in the current deal; banmoi resets it to 0.
    /// </summary>
    private int so;
    private int[] arr;

    /// <summary>
    /// The AudioSource must be added here before the source property is used. The call below starts
    /// a deal, but only the master fills the hand strings.
    /// </summary>
    void Start()
    {
        kt = false;
        gameObject.AddComponent<AudioSource>();
        source.playOnAwake = false;

        chia_truoctienlen();
    }

        /// <summary>
        /// Tween callbacks only set flags, so each later stage of the deal runs on the next frame
        /// here and clears its flag.
        /// </summary>
        void Update()
    {
        if (xoayy)
        {
            insanbai();
            xoayy = false;
        }

        if (sapxepx)
        {
            addlist();
            sapxepx = false;
        }

        kiemtrabai();
    }



    /// <summary>
    /// Looks the component up on each access; it relies on the AudioSource that Start adds.
    /// </summary>
    private AudioSource source
    {
        get { return GetComponent<AudioSource>(); }
    }

    /// <summary>
    /// Only the master changes the flag, and it first takes ownership of the view so that its
    /// writes in OnPhotonSerializeView reach the other clients.
    /// </summary>
    public void tg_true()
    {
        if (PhotonNetwork.isMasterClient)
        {
            if (photonView.ownerId != PhotonNetwork.player.ID)
            {
                photonView.RequestOwnership();
            }
           thoigianbd = true;
        }
    }
   
    public void tg_false()
    {
        if (PhotonNetwork.isMasterClient)
        {
            if (photonView.ownerId != PhotonNetwork.player.ID)
            {
                photonView.RequestOwnership();
            }
            thoigianbd = false;
        }
    }
   
        /// <summary>
        /// Each hand is stored as ",a,b,c" with a leading comma, so splitting it gives an empty
        /// first element, and banmoi starts reading at index 1.
        /// </summary>
        public string list_bai1;
        public string list_bai2;
        public string list_bai3;
        public string list_bai4;


  
    /// <summary>
    /// Cards still undrawn while the master deals.
    /// </summary>
    public List<int> list_labai = new List<int>();
    /// <summary>
    /// Card indices for the local seat; each one indexes the la prefab array in insanbai.
    /// </summary>
    public List<int> list_sauchia = new List<int>();
    private bool addl = true;
    private bool chia_k = true;

        private bool xoayy;
        private bool sapxepx;
        public bool thoigianbd;


    public void clearlist()
    {
        baihh.Clear();
        list_sauchia.Clear();
    }
    
    /// <summary>
    /// "tienlen" gives 13 cards to each of four hands, which uses the whole deck; "cao" gives 3
    /// each, drawing 12. Any other mode leaves so_bai at 0 and the strings empty. On non-master
    /// clients only the local lists are cleared, and the hands arrive by serialization.
    /// </summary>
    public void chia_truoctienlen()
    {
        xoayy = false;
        sapxepx = false;
        clearlist();
        list_labai.Clear();
        caocong = 0;

        kt = false;
        int so_bai = 0;
        if (loai == "tienlen")
        {
            so_bai = 13;
        }
        if (loai == "cao")
        {
            so_bai = 3;
        }
        if (PhotonNetwork.isMasterClient)
        {
            if (photonView.ownerId != PhotonNetwork.player.ID)
            {
                photonView.RequestOwnership();
            }
            thoigianbatdau = 15f;
            list_bai1 = string.Empty;
            list_bai2 = string.Empty;
            list_bai3 = string.Empty;
            list_bai4 = string.Empty;

            int soluongbai = 52;
            for (int i = 0; i < soluongbai; i++)
            {
                list_labai.Add(i);
            }

            for (int i = 0; i < so_bai; i++)
            {
                // Range with int arguments excludes the upper bound, so the index is always valid.
                // Removing the card afterwards keeps any card from landing in two hands: 52 cards
                // to pick from, then 51, and so on.
                int mangrandom = UnityEngine.Random.Range(0, list_labai.Count);
                list_bai1 = list_bai1 + "," + list_labai[mangrandom].ToString();
                list_labai.RemoveAt(mangrandom);
            }
            for (int i = 0; i < so_bai; i++)
            {
                int mangrandom = UnityEngine.Random.Range(0, list_labai.Count);
                list_bai2 = list_bai2 + "," + list_labai[mangrandom].ToString();
                list_labai.RemoveAt(mangrandom);
            }
            for (int i = 0; i < so_bai; i++)
            {
                int mangrandom = UnityEngine.Random.Range(0, list_labai.Count);
                list_bai3 = list_bai3 + "," + list_labai[mangrandom].ToString();
                list_labai.RemoveAt(mangrandom);
            }

            for (int i = 0; i < so_bai; i++)
            {
                int mangrandom = UnityEngine.Random.Range(0, list_labai.Count);
                list_bai4 = list_bai4 + "," + list_labai[mangrandom].ToString();
                list_labai.RemoveAt(mangrandom);
            }

        }
       
    }

    public float thoigianbatdau = 15f;
    public List<int> list_cao = new List<int>();

    /// <summary>
    /// The read order must match the write order exactly: four hand strings, then the timer, then
    /// the flag.
    /// </summary>
    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            stream.SendNext(list_bai1);
             stream.SendNext(list_bai2);
             stream.SendNext(list_bai3);
             stream.SendNext(list_bai4);
            
            stream.SendNext(thoigianbatdau);
            stream.SendNext(thoigianbd);
        }
        else
        {
              list_bai1 = (string)stream.ReceiveNext();
              list_bai2 = (string)stream.ReceiveNext();
              list_bai3 = (string)stream.ReceiveNext();
              list_bai4 = (string)stream.ReceiveNext();
              
            thoigianbatdau = (float)stream.ReceiveNext();
            thoigianbd = (bool)stream.ReceiveNext();
        }
     
    }

    /// <summary>
    /// Each spawned card's jump tween calls this again on completion, so cards are dealt one at a
    /// time. In "tienlen", banmoi's call makes so 1, and calls 1–13 spawn 13 backs; the 14th call
    /// starts xoay and stops the chain. In "cao", calls 1–3 spawn three cards, and the 4th resets
    /// so and hides the deck.
    /// </summary>
    void MyCallback()
    {
        so = so + 1;
        if (loai == "tienlen")
        {
            if (so >= 0 && so <= 13)
            {
                GameObject cube = Instantiate(bai_kack, new Vector3(0.356f, 0.996f, 0.23f), Quaternion.Euler(0, 0, 0));
                if (cube)
                {
                    cube.transform.DOLocalJump(endMarker, 0.8f, 1, 0.3f, false).OnComplete(MyCallback);
                    // Shifts the next card along the row.
                    endMarker = new Vector3(endMarker.x + 0.25f, 0, endMarker.z - 0.01f); ;
                    insankhacks.cai_bai();

                    source.clip = chiacham;
                    source.PlayOneShot(chiacham);
                }
            }

            if (so >= 14)
            {

                xoay();
                matbai_chia.SetActive(false);
            }
        }
        if (loai == "cao")
        {
            
            if (so >= 0 && so <= 3)
            {
                // caocong keeps counting across "cao" deals and is reset only in
                // chia_truoctienlen.
                caocong++;
                GameObject cube = Instantiate(bai_kack, new Vector3(0.356f, 0.996f, 0.23f), Quaternion.Euler(0, 0, 0));
                cube.tag = "select";
                // The name is namelocal followed by the counter and is parsed back to an int just
                // below, so namelocal must be numeric or int.Parse throws.
                cube.name = ingames_cao.namelocal+caocong.ToString();
                if (cube)
                {
                    list_cao.Add(int.Parse(cube.name));    
                    cube.transform.DOLocalJump(endMarkercao, 0.8f, 1, 0.3f, false).OnComplete(MyCallback);
                    endMarkercao = new Vector3(endMarkercao.x + 0.25f, 0, endMarkercao.z - 0.01f); ;
                    insankhachcaos.cai_bai();

                    source.clip = chiacham;
                    source.PlayOneShot(chiacham);
                }
               
            }
            if (so >= 4)
            {
                if (maingamecaos.sangsang == true)
                {
                    // Calls waitthoigiangiam on maingamecaos once the three cards are down, if its
                    // sangsang flag is set.
                    maingamecaos.waitthoigiangiam();
                }
                so = 0;
                matbai_chia.SetActive(false);
            }
            
        }
    }

    
    /// <summary>
    /// Rotates every "Player"-tagged object to y = -90. Each tween completion raises xoayy, and
    /// Update then calls insanbai.
    /// </summary>
    private void xoay()
    {
        xoayy = false;
        var cubes = GameObject.FindGameObjectsWithTag("Player");
     
        foreach (var cub in cubes)
        {
            cub.transform.DORotateQuaternion(Quaternion.Euler(0, -90, 0), 1.2f).OnComplete(completxoay);
        }
    }

    void completxoay()
    {
        xoayy = true;
    }

    /// <summary>
    /// Removes every "Player"-tagged object, including the dealt backs.
    /// </summary>
    private void destroyunit()
    {
        var cubes = GameObject.FindGameObjectsWithTag("Player");

        foreach (var cub in cubes)
        {
            Destroy(cub);
        }


    }

    /// <summary>
    /// Spawns the local hand from la, starting at x = -1.4 and rotated 90° on y, then tweens every
    /// "Player"-tagged object back to 0°. Each completion raises sapxepx so that Update sorts the
    /// hand.
    /// </summary>
    private void insanbai()
    {
        sapxepx = false;
        destroyunit();
        Vector3 endMarker = new Vector3(-1.4f, 0, 0);
        foreach (int i in list_sauchia)
        {
            Instantiate(la[i], endMarker, Quaternion.Euler(0, 90, 0));
            endMarker = new Vector3(endMarker.x + 0.25f, 0, endMarker.z - 0.01f);
        }

        var cubes = GameObject.FindGameObjectsWithTag("Player");
        foreach (var cubs in cubes)
        {
            cubs.transform.DORotateQuaternion(Quaternion.Euler(0, 0, 0), 1.2f).OnComplete(sauxoaycomplet);
        }   
    }

    void sauxoaycomplet()
    {
        sapxepx = true;
    }

    public void banmoicc()
    {
        StartCoroutine(banmoi());
    }

    /// <summary>
    /// Waits one second, then reads the hand string for the local seat (1–4). Any other seat, or an
    /// empty string, leaves list_sauchia empty. It then resets the counter and both markers and
    /// starts the deal: "cao" waits a further 1.4 s in chia_cao, while "tienlen" starts at once.
    /// </summary>
    IEnumerator banmoi()
    {
        list_sauchia.Clear();
        yield return new WaitForSeconds(1f);
        if (loai == "tienlen")
        {
            if(ingames.vitri_ss == 1 && list_bai1 != string.Empty)
            {
                string su = list_bai1;  
                string[] tachchuoi = su.Split(new char[] { ',' });
                for (int i = 1; i < tachchuoi.Length; i++)
                {
                    int tem = int.Parse(tachchuoi[i]);
                    list_sauchia.Add(tem);
                }
            }   
            if (ingames.vitri_ss == 2 && list_bai2 != string.Empty)
            {
                string su = list_bai2;
                string[] tachchuoi = su.Split(new char[] { ',' });
                for (int i = 1; i < tachchuoi.Length; i++)
                {
                    int tem = int.Parse(tachchuoi[i]);
                    list_sauchia.Add(tem);
                }
            }
            if (ingames.vitri_ss == 3 && list_bai3 != string.Empty)
            {
                string su = list_bai3;
                string[] tachchuoi = su.Split(new char[] { ',' });
                for (int i = 1; i < tachchuoi.Length; i++)
                {
                    int tem = int.Parse(tachchuoi[i]);
                    list_sauchia.Add(tem);
                }
            }
            if (ingames.vitri_ss == 4 && list_bai4 != string.Empty)
            {
                string su = list_bai4;
                string[] tachchuoi = su.Split(new char[] { ',' });
                for (int i = 1; i < tachchuoi.Length; i++)
                {
                    int tem = int.Parse(tachchuoi[i]);
                    list_sauchia.Add(tem);
                }
            }
        }
        if (loai == "cao")
        {
            if (ingames_cao.vitri_ss == 1 && list_bai1 != string.Empty)
            {
                string su = list_bai1;
                string[] tachchuoi = su.Split(new char[] { ',' });
                for (int i = 1; i < tachchuoi.Length; i++)
                {
                    int tem = int.Parse(tachchuoi[i]);
                    list_sauchia.Add(tem);
                }
            }
            if (ingames_cao.vitri_ss == 2 && list_bai2 != string.Empty)
            {
                string su = list_bai2;
                string[] tachchuoi = su.Split(new char[] { ',' });
                for (int i = 1; i < tachchuoi.Length; i++)
                {
                    int tem = int.Parse(tachchuoi[i]);
                    list_sauchia.Add(tem);
                }
            }
            if (ingames_cao.vitri_ss == 3 && list_bai3 != string.Empty)
            {
                string su = list_bai3;
                string[] tachchuoi = su.Split(new char[] { ',' });
                for (int i = 1; i < tachchuoi.Length; i++)
                {
                    int tem = int.Parse(tachchuoi[i]);
                    list_sauchia.Add(tem);
                }
            }
            if (ingames_cao.vitri_ss == 4 && list_bai4 != string.Empty)
            {
                string su = list_bai4;
                string[] tachchuoi = su.Split(new char[] { ',' });
                for (int i = 1; i < tachchuoi.Length; i++)
                {
                    int tem = int.Parse(tachchuoi[i]);
                    list_sauchia.Add(tem);
                }
            }

        }


        addl = true;
        so = 0;
        bs = false;
        tiep = true;
       
        bs = true;
        endMarker = new Vector3(-1.4f, 0, 0);
        endMarkercao = new Vector3(-0.3f, 0, 0);
        if (loai == "cao")
        {
            maingamecaos.kiemdauban();
            StartCoroutine(chia_cao());

            maingamecaos.batdau_sound();
        }
        if(loai == "tienlen")
        {
            MyCallback();          
        }
        matbai_chia.SetActive(true);
    }

    /// <summary>
    /// After the delay, kiemtravitrichia on insankhachcaos runs before the first "cao" card is
    /// spawned.
    /// </summary>
    IEnumerator chia_cao()
    {     
        yield return new WaitForSeconds(1.4f);
        insankhachcaos.kiemtravitrichia();
       
        MyCallback();

        
    }

    /// <summary>
    /// Re-sorts the hand into the centred layout of sapbaitienlen2, which raises no kt flag, so
    /// kiemdauban is not called.
    /// </summary>
    public void sapxep()
    {
        addlist2();
    }
    
    /// <summary>
    /// Collects giatri from each "Player" object that has an animotorcrip, sorts the values in
    /// ascending order and lays them out left to right.
    /// </summary>
    private void addlist()
    {
        new dinhgiatri_tienlen().giatri_tl();
        baihh.Clear();
        var cubes = GameObject.FindGameObjectsWithTag("Player");
       
        foreach (var cub in cubes)
        {
            animotorcrip everyScript = cub.GetComponent("animotorcrip") as animotorcrip;
            if (everyScript != null)
            {
                baihh.Add(everyScript.giatri);
            }

        }
        baihh.Sort();
       
        sapbaitienlen();
    }

    private bool kt;
    private int caocong;
    /// <summary>
    /// Maps each sorted value to an object name through giatritoname and finds that object. A value
    /// with no matching object is skipped, and the position does not advance for it. Each jump
    /// completion raises kt.
    /// </summary>
    void sapbaitienlen()
    {
        Vector3 endMarker = new Vector3(-1.4f, 0, 0);
        for (int i = 0; i < baihh.Count; i++)
        {
            string tem = string.Empty;
            new giatritoname().toname(baihh[i], ref tem);
            GameObject cube = GameObject.Find(tem);
           
            if (cube)
            {
                cube.transform.DOLocalJump(endMarker, 0.7f, 1, 0.4f, false).OnComplete(kts);
                endMarker = new Vector3(endMarker.x + 0.25f, 0, endMarker.z - 0.01f); ;

            }

        }

        
    }

    void kts()
    {
        kt = true;
    }

    /// <summary>
    /// Clears kt after handling it, so completions that land in the same frame produce one
    /// kiemdauban call. The call happens only in "tienlen" mode.
    /// </summary>
    void kiemtrabai()
    {
        if (kt == true)
        {
            if (loai == "tienlen")
            {
                maingames.kiemdauban();
            }         

            kt = false;
        }

    }

    private void addlist2()
    {
        new dinhgiatri_tienlen().giatri_tl();
        baihh.Clear();
        var cubes = GameObject.FindGameObjectsWithTag("Player");

        foreach (var cub in cubes)
        {
            animotorcrip everyScript = cub.GetComponent("animotorcrip") as animotorcrip;
            if (everyScript != null)
            {
                baihh.Add(everyScript.giatri);
            }

        }
        baihh.Sort();
        
        sapbaitienlen2();
    }

    /// <summary>
    /// Centres the row using integer division. For 13 cards, 13 / 2 = 6, so the start is -6 × 0.233
    /// = -1.398, and with steps of 0.25 the last card lands at 1.602. An empty hand keeps x = 0 and
    /// moves nothing.
    /// </summary>
    void sapbaitienlen2()
    {
        int chan_le = 0;
        float vitri_bat_dau = 0;
        if (baihh.Count > 0)
        {
            chan_le = baihh.Count / 2;
            vitri_bat_dau = -(chan_le) * 0.233f;
        }

        Vector3 endMarker = new Vector3(vitri_bat_dau, 0, 0);
        for (int i = 0; i < baihh.Count; i++)
        {
            string tem = string.Empty;
            new giatritoname().toname(baihh[i], ref tem);
            GameObject cube = GameObject.Find(tem);

            if (cube)
            {
              // DOMove tweens to a world position, unlike the local jump in sapbaitienlen.
              cube.transform.DOMove(endMarker, 1f, false);
              endMarker = new Vector3(endMarker.x + 0.25f, 0, endMarker.z - 0.01f);
            }
        }

    }
    /// <summary>
    /// Played once for each card dealt in MyCallback.
    /// </summary>
    [SerializeField]
    public AudioClip chiacham;
}
