/*
 * Card table logic for a networked game: clicks toggle card selection, danh gathers the selected
 * cards, checks they form a legal play that beats the last one, lays them out and broadcasts them
 * over Photon, and danh_rpc repeats the layout on other clients. baitruoc is replaced on every
 * accepted local or remote play, and laid-out cards are retagged Finish so the next play can find
 * them.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Photon;
using UnityEngine;
using UnityEngine.SceneManagement;

public class playergame : Photon.MonoBehaviour
{
    GameObject workingame;
    public ingame_tienlen ingames;
    GameObject caidat;
    public caidatbai cai_dat;
    //=============
    public int who_danh;
    public List<int> baihh = new List<int>();
    public string list_danh = string.Empty;
    public List<int> baitruoc = new List<int>();   // the play on the table, the one to beat
    void Start()
    {
       workingame = GameObject.Find("Workingame");
       ingames = workingame.GetComponent<ingame_tienlen>();
       caidat = GameObject.Find("Caidatbai");
       cai_dat = caidat.GetComponent<caidatbai>();
    }
    // Update is called once per frame
    void Update()
    {
        select();
    }

    void select()
    {
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit, Mathf.Infinity))
            {
                if (hit.collider)
                {
                   

                    GameObject labai;
                    // The clicked collider's name plus "(Clone)" finds the instantiated card
                    // object, which then receives playselect.
                    labai = GameObject.Find(hit.collider.gameObject.transform.name + "(Clone)");
                    if (labai)
                    {
                        labai.SendMessageUpwards("playselect", SendMessageOptions.DontRequireReceiver);
                    }
                    
                        

                }
            }
        }
    }
    void tk_danh() 
    {
        GameObject[] list_la;
        list_la = GameObject.FindGameObjectsWithTag("Finish");
        foreach (GameObject la in list_la)
        {
            animotorcrip labai = la.GetComponent("animotorcrip") as animotorcrip;
            if (labai != null)
            {
                labai.finish_s();
            }
        }
    }
    public void danh()
    {
        // The last true flag wins, so who_danh takes the highest set seat number.
        if (ingames.g1) { who_danh = 1; };
        if (ingames.g2) { who_danh = 2; };
        if (ingames.g3) { who_danh = 3; };
        if (ingames.g4) { who_danh = 4; };
        tk_danh();
        bool ok = false;
        new dinhgiatri_tienlen().giatri_tl();
        baihh.Clear();
        list_danh = string.Empty;
        
        GameObject[] list_la;
        // Hand cards tagged Player with sl 1 are the selected ones; their values go into baihh and
        // into a comma-led string such as ",5,12" for the RPC.
        list_la = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject la in list_la)
        {
            animotorcrip labai = la.GetComponent("animotorcrip") as animotorcrip;
            if (labai != null&&labai.sl == 1)
            {
                baihh.Add(labai.giatri);
                list_danh = list_danh + ',' + labai.giatri.ToString();
                ok = true;
            }
        }
        kimetrabaitienlen kt = new kimetrabaitienlen();
        int giatri = 0;
        string tenkt = string.Empty;
        // With nothing selected ok is false and kiemtradanhs is not called, because of
        // short-circuiting.
        ok = ok && kt.kiemtradanhs(baihh, ref giatri, ref tenkt);
        // An empty baitruoc means nothing on the table to beat, so only the play's own shape is
        // checked.
        if (ok && baitruoc.Count > 0)
        {
            kt.kiemtraan(baitruoc, baihh, ref ok);
        }
        if (ok)
        {
            
            
            baihh.Sort();
            baitruoc = new List<int>(baihh);
            sapbaitienlen();
            
            cai_dat.sapxep();
            photonView.RPC("danh_rpc", PhotonTargets.Others, who_danh, list_danh);
        }
       
        
        
    }
    // Another player's play: its cards face up on this table, and the play to beat.
    [PunRPC]
    void danh_rpc(int who, string bai)
    {
        who_danh = who;
        list_danh = bai;
        baihh.Clear();
        // Splitting ",5,12" gives an empty first item, skipped here; each value v instantiates
        // prefab cai_dat.la[v - 1], so values are 1-based indexes.
        foreach (string v in bai.Split(','))
        {
            if (v != string.Empty)
            {
                baihh.Add(int.Parse(v));
                Instantiate(cai_dat.la[int.Parse(v) - 1]);
            }
        }
        baihh.Sort();
        baitruoc = new List<int>(baihh);
        sapbaitienlen();
    }
    void sapbaitienlen() 
    {
        
        int nua = 0;
        float vitri_bat_dau = 0;
        // Cards are centred around x 0: with 5 cards nua is 2, the first card sits at -0.57, and
        // each next one lands 0.3 further right.
        if (baihh.Count > 0)
        {
            nua = baihh.Count / 2;
            vitri_bat_dau = -nua * 0.285f;
        }
        if (baihh.Count == 0)
        {
            vitri_bat_dau = 0;
        }
        Vector3 vt = new Vector3(vitri_bat_dau, 1f, 0.28f);
        for (int i = 0; i < baihh.Count; i++)
        {
            string tenp = string.Empty;
            // A value whose named object isn't found is skipped without advancing x.
            new giatritoname().toname(baihh[i],ref tenp);
            GameObject labai = GameObject.Find(tenp);
            if (labai)
            {
                labai.transform.DOLocalJump(vt, 0.7f, 1, 0.5f,false);
                vt = new Vector3(vt.x+0.3f, 1f, 0.28f);
                labai.tag = "Finish";
            }
            
        }
       
        
    }
}
