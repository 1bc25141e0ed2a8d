/*
 * Sends chat text to every client through an RPC. Each client then looks up the sender's display
 * name on a web server and shows the recent messages newest first in one Text. Room joins and
 * leaves are announced the same way through getcoins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Photon;

public class chatco : Photon.MonoBehaviour
{
    [SerializeField]
    private WorkerInGame ingames;

    public Text chat;
    public InputField textnoidung;

    private List<string> messages = new List<string>();


    // Use this for initialization
    void Start() { }

    public void chatsend()
    {
        // PhotonTargets.All includes the sender, so the local copy also arrives through chatss.
        photonView.RPC("chatss", PhotonTargets.All, textnoidung.text);

        textnoidung.text = string.Empty;
    }
    [PunRPC]
    void chatss(string noidung, PhotonMessageInfo mi)
    {

        string gets_name_photon = "anonymous";

        // Messages with no sender are dropped; the anonymous default only applies to a sender who
        // has no nickname.
        if (mi.sender != null)
        {
            if (!string.IsNullOrEmpty(mi.sender.NickName))
            {
                gets_name_photon = mi.sender.NickName;
            }
            StartCoroutine(getcoins(gets_name_photon, noidung));
        }
    }

    IEnumerator getcoins(string usename, string nd)
    {
        

        if (usename != string.Empty)
        {
            WWWForm mForm = new WWWForm();
            mForm.AddField("name", usename);

            WWW www = new WWW("http://game-server.example/getinfo4.php", mForm);
            yield return www;

            string result = www.text;

            // The display name is the first comma-separated field of the server response.
            string name_full = result.Split(","[0])[0];
            messages.Add(name_full + ":" + nd);

            var sb = new System.Text.StringBuilder();
           
           
            int vtri = 0;
            for (int i = messages.Count - 1; i >= 0; i--)
            {
                sb.Append(messages[i] + "\n");
               vtri = vtri + 1;
              
            }
            chat.text = sb.ToString();
            // vtri ends up equal to messages.Count, so once four or more lines are shown the list
            // empties and the next message starts a new batch.
            if(vtri >= 4)
            {
                messages.Clear();
            }
        }
    }

    public void OnPhotonPlayerConnected(PhotonPlayer player)
    {
        PhotonPlayer[] playerList = PhotonNetwork.playerList;
        int nplayer = playerList.Length;

       

        // Joins are only announced once the room holds more than two players.
        if (nplayer > 2)
        {
            StartCoroutine(getcoins(player.NickName, "đang xem"));
        }
    }

    public void OnPhotonPlayerDisconnected(PhotonPlayer player)
    {
        PhotonPlayer[] playerList = PhotonNetwork.playerList;
        int nplayer = playerList.Length;

        if (nplayer > 1)
        {
            StartCoroutine(getcoins(player.NickName, "thoát"));
        }
    }
}
