/*
 * Shows the friend-request panel that lists the other players in the room. It collects their
 * nicknames, queries a web server for each one in turn, and adds a pooled button for each valid
 * answer. Opening and closing the panel also hide and restore canvas_control's start button while
 * the player is not yet ready.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using DoozyUI;
public class getlistaddbanbe : Photon.MonoBehaviour
{
    public Transform contentPanel;
    public SimpleObjectPool buttonObjectPool;

    private List<string> List_id;
    private int id_tang;


    [SerializeField]
    private player_control canvas_control;

    public UIElement uiElement_online;
    public UIElement uiElement_banbe;

    // Use this for initialization
    void Start()
    {
    }

    public void hide()
    {

        UIManager.HideUiElement("ketban","cotuong");

    }
    public void show()
    {

        UIManager.ShowUiElement("ketban", "cotuong");

    }

    public void click_ketban()
    {
        PhotonPlayer[] playerList = PhotonNetwork.playerList;
        int nplayer = playerList.Length;
        // The panel only opens when someone else is in the room.
        if (nplayer > 1)
        {
            show();
            canvas_control.seting_on_off();
            RefreshDisplay();
            if (!canvas_control.da_san_sang)
            {
                canvas_control.bat_dau.SetActive(false);
            }
        }
       

    }

    public void closelistonline()
    {
        // Removing before adding keeps close registered exactly once however often this is called,
        // so it runs once when the out animation finishes.
        uiElement_online.OnOutAnimationsFinish.RemoveListener(close);
        uiElement_online.OnOutAnimationsFinish.AddListener(close);
        
    }

    public void closebanbe()
    {
        uiElement_banbe.OnOutAnimationsFinish.RemoveListener(close);
        uiElement_banbe.OnOutAnimationsFinish.AddListener(close);

    }

    public void close()
    {
        hide();

        if (!canvas_control.da_san_sang)
        {
            canvas_control.bat_dau.SetActive(true);
        }
    }

    public void RefreshDisplay()
    {
        RemoveButtons();

        AddButtons();


    }

    private void RemoveButtons()
    {
        GameObject[] listbutton;
        listbutton = GameObject.FindGameObjectsWithTag("scbuton");
        foreach (GameObject myobj in listbutton)
        {
            Destroy(myobj);
        }
    }


    private void AddButtons()
    {
        // Stops a lookup chain still running from an earlier refresh, so its buttons do not mix
        // with the new list.
        StopAllCoroutines();
        id_tang = 0;
        List_id = new List<string>();

        foreach (PhotonPlayer pla1 in PhotonNetwork.otherPlayers)
        {
            List_id.Add(pla1.NickName);
        }

        if (List_id.Count > 0)
        {
            // Requests run one at a time, because each getifo advances id_tang and starts the
            // next; for example, three players give getifo for indices 0, 1 and 2, and then the
            // chain stops.
            StartCoroutine(getifo(List_id[0]));
        }
       
    }

    IEnumerator getifo(string id)
    {
        WWWForm mForm = new WWWForm();
        mForm.AddField("name", id);

        WWW www = new WWW("http://game-server.example/getinfo5.php", mForm);

        yield return www;

        string result = www.text;

        // A button is added only when the answer has at least six comma fields; field 0 is the
        // name and field 5 is the id.
        if (result.Split(","[0]).Length > 5)
        {
            string fullthongtin = result.Split(","[0])[0];

            GameObject newButton = buttonObjectPool.GetObject();
            newButton.transform.SetParent(contentPanel, false);


            buttonbanbe nut = newButton.GetComponent<buttonbanbe>();

            nut.text_thongtin(fullthongtin);
            nut.text_id(result.Split(","[0])[5]);
            nut.text_fullname(result.Split(","[0])[0]);
        }


        id_tang = id_tang + 1;

        if(id_tang < List_id.Count)
        {
            StartCoroutine(getifo(List_id[id_tang]));
        }

    }

}
