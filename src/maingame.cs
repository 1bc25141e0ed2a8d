/*
 * Counts down to the start of a round and shares seats, names and cards over RPCs. When a player
 * joins, the master, with two or more players and sangsang false, calls tg_true and has all
 * clients count down; at zero the master has all clients run sangsangtrue. clockwaitsangsang keeps
 * each client to one countdown at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TMPro;

public class maingame : Photon.MonoBehaviour
{
    [SerializeField] private caidatbai cai_dat;
    [SerializeField] private ingame_tienlen ingames;
    [SerializeField] private insankhack insankhacks;

    public GameObject m_batdau;
    public List<string> name_sangsang = new List<string>();

    public string name_vasobai1;
    public string name_vasobai2;
    public string name_vasobai3;
    public string name_vasobai4;

    private bool sangsang;
    private bool clockbatdauvan = true;
    private bool clockwaitsangsang = true;

    private void Start()
    {
        name_vasobai1 = string.Empty;
        name_vasobai2 = string.Empty;
        name_vasobai3 = string.Empty;
        name_vasobai4 = string.Empty;
        sangsang = false;
        StartCoroutine(thoi_dauban());
    }

    // gửi vị trí, tên và bài của mình cho mọi người
    public void kiemdauban()
    {
        string ta = string.Empty;
        for (int i = 0; i < cai_dat.list_sauchia.Count; i++)
        {
            // Each card gets a leading comma, so cards 3 and 17 give ",3,17" and kiemtrabai stores
            // "name;,3,17".
            ta += "," + cai_dat.list_sauchia[i].ToString();
        }
        photonView.RPC("kiemtrabai", PhotonTargets.All, ingames.vitri_ss, ingames.namelocal, ta);
    }

    [PunRPC]
    void kiemtrabai(int vt, string ten, string bai)
    {
        string ta = ten + ";" + bai;
        // Seats outside 1 to 4 are dropped, and a later message for a seat overwrites the earlier
        // one.
        if (vt == 1)
        {
            name_vasobai1 = ta;
        }
        if (vt == 2)
        {
            name_vasobai2 = ta;
        }
        if (vt == 3)
        {
            name_vasobai3 = ta;
        }
        if (vt == 4)
        {
            name_vasobai4 = ta;
        }
    }

    void matersansang()
    {
        // clockbatdauvan is cleared after the first start, so later joins do not start the count
        // again from here.
        if (PhotonNetwork.isMasterClient && PhotonNetwork.playerList.Length >= 2 && sangsang == false && clockbatdauvan)
        {
            cai_dat.tg_true();
            photonView.RPC("batdau_tatca", PhotonTargets.All);
            clockbatdauvan = false;
        }
    }

    [PunRPC]
    void batdau_tatca()
    {
        if (clockwaitsangsang)
        {
            StartCoroutine(thoigiangiam_dauban());
        }
    }

    IEnumerator thoi_dauban()
    {
        yield return new WaitForSeconds(1.2f);
        if (cai_dat.thoigianbd && clockwaitsangsang)
        {
            StartCoroutine(thoigiangiam_dauban());
        }
    }

    IEnumerator thoigiangiam_dauban()
    {
        // Cleared before waiting so that batdau_tatca or thoi_dauban cannot start a second
        // countdown; sangsangtrue sets it again.
        clockwaitsangsang = false;
        yield return new WaitUntil(() => cai_dat.thoigianbd == true);
        m_batdau.SetActive(true);
        while (cai_dat.thoigianbatdau > 0)
        {
            cai_dat.thoigianbatdau -= Time.deltaTime;
            int giay = Mathf.RoundToInt(cai_dat.thoigianbatdau);
            // The last pass can leave the time just below zero: -0.3 still shows 0, while a long
            // frame reaching -0.6 rounds to -1 and is not shown.
            if (giay >= 0)
            {
                m_batdau.GetComponent<TextMeshPro>().text = "Sãn Sàng:" + giay;
            }
            yield return null;
        }
        m_batdau.SetActive(false);
        // Only the master sends the result, so sangsangtrue runs once on each client.
        if (PhotonNetwork.isMasterClient)
        {
            photonView.RPC("sangsangtrue", PhotonTargets.All, true);
            cai_dat.tg_false();
        }
    }

    [PunRPC]
    void sangsangtrue(bool ss)
    {
        ingames.vitriss();
        insankhacks.kiemtravitrichia();
        name_sangsang.Clear();
        foreach (PhotonPlayer player in PhotonNetwork.playerList)
        {
            name_sangsang.Add(player.NickName);
        }
        sangsang = ss;
        cai_dat.banmoicc();
        clockwaitsangsang = true;
    }

    public void OnPhotonPlayerConnected(PhotonPlayer newplayer)
    {
        ingames.up_list();
        ingames.vaophong(newplayer.NickName);
        matersansang();
    }

    public void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
    {
        ingames.up_list();
        ingames.raphong(otherPlayer.NickName);
        // Removes the first matching name, and does nothing when the player was not in the list.
        name_sangsang.Remove(otherPlayer.NickName);
    }
}
