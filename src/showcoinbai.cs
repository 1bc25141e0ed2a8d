/*
 * Fills the player info panel: on start it asks the game server for the unread mail count and,
 * when a PlayerInfo object exists, for the coin balance of the logged-in id, then for Facebook
 * logins loads a 128-pixel profile picture through the Graph API. The mail badge stays hidden
 * unless the server returns a positive count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

public class showcoinbai : MonoBehaviour
{
    public bl_SaveInfo SaveInfo;
    public string namelayer;
    public int coin;
    public Text showcoins_v;
    public Text use_name;
    public Text somail;
    public GameObject mail;
    public Sprite avtas;
    public Image localimage;
    public static bool kodudiem = false;
    // Start is called before the first frame update
    void Start()
    {
        mail.SetActive(false);
        StartCoroutine(getmailchuadoc());
        if (GameObject.Find("PlayerInfo") != null)
        {
            SaveInfo = GameObject.Find("PlayerInfo").GetComponent<bl_SaveInfo>();
            use_name.text = fb_crip.fb_login;
            string usename = fb_crip.id_namelogin;
            StartCoroutine(getcoins(usename));

        }
        else
        {
            Debug.LogWarning("Please Login Before open this scene");

        }
    }

    private void GetPicture_phai(Facebook.Unity.IGraphResult result)
    {

        if (result.Error == null && result.Texture != null)
        {

            // The sprite is cut as a fixed 128x128 rect from the texture's bottom-left corner,
            // matching the size requested in getcoins, with its pivot at (0,0).
            localimage.sprite = Sprite.Create(result.Texture, new Rect(0, 0, 128, 128), new Vector2());
        }
        else
        {

            localimage.sprite = avtas;
        }
    }
    IEnumerator getcoins(string usename) 
    {
        WWWForm mForm = new WWWForm();
        mForm.AddField("name", usename);
        WWW www = new WWW("http://game-server.example/getinfo6.php", mForm);
        yield return www;
        string result = www.text;
        // The reply is comma-separated: field 1 is shown as coins and field 4 is used as the
        // Facebook user id, so a reply with fewer than five fields changes nothing.
        if (result.Split(',').Length < 5) yield break;
        showcoins_v.text = result.Split(',')[1];
        if (fb_crip.bool_login)
        {
            FB.API(result.Split(',')[4] + "/picture?type=square&height=128&width=128", HttpMethod.GET, GetPicture_phai);

        }
    }

    IEnumerator getmailchuadoc()
    {
        WWWForm mForm = new WWWForm();
        mForm.AddField("idname", fb_crip.id_namelogin);
        WWW www = new WWW("http://game-server.example/getmailchuadoc6.php", mForm);
        yield return www;
        int somailchuadoc;
        if (int.TryParse(www.text, out somailchuadoc) && somailchuadoc > 0)
        {
            mail.SetActive(true);
            somail.text = www.text;
        }
    }
}
