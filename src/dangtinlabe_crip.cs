/*
 * Fills one post button with a name and text. On a click it makes that post's author the reply
 * target on the shared dangtin_cirp panel, shows the reply panel, and fetches the author's record
 * into its detail text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class dangtinlabe_crip : MonoBehaviour
{
    public Text Ten;
    public Text noidung;
    public GameObject objectCompoxel;

    public Button traloi;


    private GameObject oject_dangtin;
    public dangtin_cirp tong_dtin;

    public string id;
    public string fullname;

    // Use this for initialization

    void Start()
    {
        
        // Relies on an object named OjectDang_tin that holds dangtin_cirp; without it, Start
        // throws.
        oject_dangtin = GameObject.Find("OjectDang_tin");
        tong_dtin = oject_dangtin.GetComponent<dangtin_cirp>();

        traloi.onClick.AddListener(() => HandleClick());


        GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
    }


    public void setup_noidungtin(string text)
    {
        noidung.text = text;
    }

    public void setup_id(string idname)
    {
        id = idname;
    }



    public void setup_ten(string text)
    {
        Ten.text = text;
    }
    public void sttx(string stt)
    {
    }

    public void setup_fullname(string full_name)
    {
        fullname = full_name;
    }

    public void HandleClick()
    {

        tong_dtin.id_namenhan_tt = id;
        tong_dtin.full_namenhan_tt = fullname;
        StartCoroutine(getifo(id));
        tong_dtin.hienchi_tietguoi();
    }


    IEnumerator getifo(string id)
    {
        WWWForm mForm = new WWWForm();
        mForm.AddField("name", id);
        bl_LoadingEffect.Loading = true;


        WWW www = new WWW("http://game-server.example/getinfo4.php", mForm);

        yield return www;
        bl_LoadingEffect.Loading = false;
        string result = www.text;


        // The response is comma-separated, with the name, the coins, and then wins, losses and
        // draws in fields 2 to 4. It needs at least five fields, or the indexing throws.
        string fullthongtin = result.Split(","[0])[0]
            + "\nThắng:"
            + result.Split(","[0])[2]
            + "Thua:"
            + result.Split(","[0])[3]
            + "Hòa:"
            + result.Split(","[0])[4] + "\nCoins:"
            + result.Split(","[0])[1];
        tong_dtin.chitietdang.text = fullthongtin;


    }


}
