/*
 * Runs a message board panel that switches among the compose panel, the reply panel and the guide
 * panel. It downloads the post list, rebuilds one pooled button per post, and sends new posts or
 * private replies to a web server. Posting reloads the list, and each reload scrolls back to the
 * top. The post buttons write the reply target into id_namenhan_tt and full_namenhan_tt before
 * dangtin_guoi sends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class dangtin_cirp : MonoBehaviour
{
    public Text chitietdang;
    public Transform contentPanel;
    public SimpleObjectPool buttonObjectPool;
    private string result = string.Empty;
    private string[] mSplit;

    public InputField noidung_dang;
    public InputField noidung_guoi;
    public string id_namenhan_tt;
    public string full_namenhan_tt;

    public GameObject guoi_lai;
    public GameObject huong_dan;
    public GameObject san_tin_dang;
    public ScrollRect scrollRect;
    // Use this for initialization
    void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void hien_soan_tindang()
    {
        san_tin_dang.SetActive(true);
        guoi_lai.SetActive(false);
        huong_dan.SetActive(false);
    }

   public void hienchi_tietguoi()
    {
        guoi_lai.SetActive(true);
        huong_dan.SetActive(false);
        san_tin_dang.SetActive(false);
    }

    public void an_chitiet()
    {
       StartCoroutine(an_chitiet_w());
    }

    public void dong_soan_tin()
    {
        StartCoroutine(dong_soan_tin_w());
    }

    /// <summary>
    /// The 0.3 second wait delays the switch back to the guide panel until after the close call.
    /// </summary>
    IEnumerator dong_soan_tin_w()
    {
        yield return new WaitForSeconds(0.3f);
        san_tin_dang.SetActive(false);
        huong_dan.SetActive(true);
    }

    IEnumerator an_chitiet_w()
    {
        yield return new WaitForSeconds(0.3f);
        guoi_lai.SetActive(false);
        huong_dan.SetActive(true);
    }


    public void load_tindang_finish()
    {
         StartCoroutine(laytindang_local());
    }
    public void load_tindang_hill()
    {
         RemoveButtons();
    }

    public void load_tindang()
    {
        StartCoroutine(laytindang_local());
    }

    public void dangtin()
    {
        // Empty text sends nothing; the field is cleared right away, while the coroutine keeps its
        // own copy of the text.
        if(noidung_dang.text != string.Empty)
        {
            StartCoroutine(dangtin_local(noidung_dang.text));
            noidung_dang.text = string.Empty;
        }
        

    }

    public void dangtin_guoi()
    {
        if (noidung_guoi.text != string.Empty)
        {
            StartCoroutine(sendmail_local(id_namenhan_tt, full_namenhan_tt, noidung_guoi.text));
            noidung_guoi.text = string.Empty;
        }


    }

    private void RemoveButtons()
    {
        GameObject[] listbutton;
        // Destroys every object tagged scbuton in the scene, not only children of contentPanel,
        // and destroys them rather than returning them to the pool.
        listbutton = GameObject.FindGameObjectsWithTag("scbuton");
        foreach (GameObject myobj in listbutton)
        {
            Destroy(myobj);
        }
    }


    private void AddButtons()
    {
        // result stays empty until the first download completes, which also keeps the unset mSplit
        // from being read.
        if (result != string.Empty)
        {
           
                // Stops one short of the last segment, so text after the final '|' never becomes a
                // button.
                for (int i = 0; i < mSplit.Length-1; i++)
                {

                    GameObject newButton = buttonObjectPool.GetObject();
                    newButton.transform.SetParent(contentPanel, false);

                    dangtinlabe_crip label = newButton.GetComponent<dangtinlabe_crip>();

                    

                    string tin = mSplit[i];

                    // Each post is comma-separated, with the id in field 1, the name in field 2
                    // and the text in field 3; any text after a further comma is not shown.
                    string id = tin.Split(","[0])[1];

                string full_name_re = tin.Split(","[0])[2];

                    string noidung = tin.Split(","[0])[3];



                    label.setup_noidungtin(noidung);
                    label.setup_ten(full_name_re);
                    label.sttx(i.ToString());
                    label.setup_id(id);

                label.setup_fullname(full_name_re);
                }
           
        }



    }

    public void RefreshDisplay()
    {
        RemoveButtons();
        AddButtons();
    }



    IEnumerator laytindang_local()
    {
        // bl_LoadingEffect.Loading stays true for the length of the request.
        bl_LoadingEffect.Loading = true;
        WWW www = new WWW("http://game-server.example/chatbox.php");

        yield return www;
        bl_LoadingEffect.Loading = false;

        result = www.text;
        mSplit = result.Split("|"[0]);
        RefreshDisplay();
        StartCoroutine(vedau());
    }


    IEnumerator dangtin_local(string noidunggui)
    {
        WWWForm mForm = new WWWForm();
        // The sender comes from the logged-in values held in fb_crip.
        mForm.AddField("idnamegui", fb_crip.id_namelogin);
        mForm.AddField("fullnamegui", fb_crip.fb_login);
        mForm.AddField("noidunggui", noidunggui);

        bl_LoadingEffect.Loading = true;

        WWW www = new WWW("http://game-server.example/sendchat.php",mForm);
        yield return www;
        bl_LoadingEffect.Loading = false;
        // Reloads the board once the post request completes.
        StartCoroutine(laytindang_local());


    }

    IEnumerator sendmail_local(string idnamenhan,string namenhan,string noidunggui)
    {
        WWWForm mForm = new WWWForm();
        mForm.AddField("idname", idnamenhan);
        mForm.AddField("namenhan", namenhan);
        mForm.AddField("idnamegui", fb_crip.id_namelogin);
        mForm.AddField("fullnamegui", fb_crip.fb_login);
        mForm.AddField("noidunggui", noidunggui);

        bl_LoadingEffect.Loading = true;

        WWW www = new WWW("http://game-server.example/sendmail.php", mForm);
        yield return www;
        bl_LoadingEffect.Loading = false;


    }
    IEnumerator vedau()
    {
        yield return new WaitForSeconds(0.4f);
        // A value of 1 is the top of the scroll view; the scroll happens 0.4 seconds after the
        // rebuild.
        scrollRect.verticalNormalizedPosition = 1f;
    }
}
