/*
 * Builds the friend-request list from the other players in the current Photon room. Each player's
 * NickName is posted to a web endpoint one request at a time. Each reply with enough fields
 * becomes a pooled buttonbanbe under contentPanel. Because the requests are chained, the buttons
 * appear in the order of PhotonNetwork.otherPlayers.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
public class listbanbe : Photon.MonoBehaviour
{
    public Transform contentPanel;
    public SimpleObjectPool buttonObjectPool;
    List<string> List_id;
    int id_tang;
    
    void Start()
    {
    }
    public void click_ketban()
    {
        PhotonPlayer[] allPlayers = PhotonNetwork.playerList;

        // playerList includes the local player, so a length above one means there is at least one
        // other player to list.
        if (allPlayers.Length > 1)
        {
            RefreshDisplay();

        }
    }
    public void close()
    {
    }
    public void RefreshDisplay()
    {
        RemoveButtons();
        AddButtons();
    }
    void RemoveButtons()
    {

        // Removes every object in the scene tagged scbuton, not only the children of contentPanel.
        GameObject[] buttons = GameObject.FindGameObjectsWithTag("scbuton");
        for (int i = 0; i < buttons.Length; i++)
        {
            Destroy(buttons[i]);
        }

    }

    void AddButtons()
    {
       
        // Stops any chain still running from an earlier refresh. Otherwise it would keep appending
        // buttons while sharing id_tang and List_id with the new chain.
        StopAllCoroutines();
        id_tang = 0;
        List_id = new List<string>();

        foreach (PhotonPlayer player in PhotonNetwork.otherPlayers)
        {
            List_id.Add(player.NickName);
        }


        if (List_id.Count > 0)
        {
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
        // The reply is split on commas: 0 is the name, 1 the coins, 2 to 4 the wins, losses and
        // draws, 5 the id. A reply with fewer than six fields adds no button, and the chain goes on.
        if (result.Split(',').Length > 5)
        {
            string fullthongtin = result.Split(',')[0] + "\n" + "Thắng:" + result.Split(',')[2] + "Thua:" + result.Split(',')[3] + "Hòa:" + result.Split(',')[4] + "\n" +
                "Coins:" + result.Split(',')[1];
            GameObject newButton = buttonObjectPool.GetObject();
            newButton.transform.SetParent(contentPanel);
            buttonbanbe nut = newButton.GetComponent<buttonbanbe>();
            nut.text_thongtin( fullthongtin);
            nut.text_id(result.Split(',')[5]);
            nut.text_fullname(result.Split(',')[0]);
        }
        // Advances after every reply, used or not, so a short reply doesn't halt the rest. The
        // chain ends when id_tang reaches the number of collected names.
        id_tang = id_tang + 1;
        if (id_tang < List_id.Count)
        {
            StartCoroutine(getifo(List_id[id_tang]));
        }

    }

}
