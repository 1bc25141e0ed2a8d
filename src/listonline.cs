/*
 * Shows a list of waiting players fetched from a web endpoint, one pooled samplebuttonbai per
 * player under contentPanel. It also shares invited ids with the room through the Photon custom
 * property "listid". conglistongid appends an id and republishes the property. A coroutine started
 * by that call empties and republishes the property 20 seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Hashtable = ExitGames.Client.Photon.Hashtable;
public class listonline : MonoBehaviour {
	public Transform contentPanel;
    public SimpleObjectPool buttonObjectPool;
    public string listtongid;
    // Use this for initialization
    void Start()
    {
        RefreshDisplay();
    }

    public void conglistongid(string id)
    {
        // Appends with a leading comma, so adding "7" to an empty list gives ",7" and adding "9"
        // next gives ",7,9". Each call starts its own 20-second timer, and the first timer to
        // finish clears every id added so far.
        listtongid = listtongid + ',' + id;
        Hashtable thuoctinh = new Hashtable();
        thuoctinh.Add("listid", listtongid);
        PhotonNetwork.room.SetCustomProperties(thuoctinh, null, false);
        StartCoroutine(clear_thumoi());
    }
    IEnumerator clear_thumoi()
    {
        yield return new WaitForSeconds(20);
        listtongid = string.Empty;
        Hashtable thuoctinh = new Hashtable();
        thuoctinh.Add("listid", listtongid);

        PhotonNetwork.room.SetCustomProperties(thuoctinh, null, false);
    }
    public void RefreshDisplay()
    {
        RemoveButtons();
        AddButtons();
    }
    void RemoveButtons()
    {

        // Destroys every object in the scene with this tag before new buttons are added.
        GameObject[] buttons = GameObject.FindGameObjectsWithTag("buton_online");
        for (int i = 0; i < buttons.Length; i++)
        {
            if (buttons[i]) {
                Destroy(buttons[i]);
            }
        }

    }

    void AddButtons()
    {

        StartCoroutine(getifo());

    }
    /// <summary>
    /// Players are separated by '|', and the last piece after the final separator is skipped. Inside
    /// each player's piece, field 1 is the name and field 2 is the id.
    /// </summary>
    IEnumerator getifo()
    {
       
        WWW www = new WWW("http://game-server.example/listphongcho6.php");
        yield return www;
        string result = www.text;
        string[] nguoichoi = result.Split('|');
        for(int i = 0; i < nguoichoi.Length-1; i++) {
            // Each piece needs at least three comma fields. A shorter piece throws here and ends
            // the coroutine, leaving only the buttons added before it.
            string ten_nguoi = nguoichoi[i].Split(',')[1];
            string id_nguoi = nguoichoi[i].Split(',')[2];
       
                GameObject newButton = buttonObjectPool.GetObject();
            // Passing false keeps the button's local layout values relative to contentPanel
            // instead of preserving its world position.
            newButton.transform.SetParent(contentPanel,false);
            samplebuttonbai nut = newButton.GetComponent<samplebuttonbai>();
            nut.ten_x(ten_nguoi);
            nut.id_x(id_nguoi);
        }
  

    }
}
