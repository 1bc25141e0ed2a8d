using System;
using System.Collections.Generic;
using DG.Tweening;
using Photon;
using UnityEngine;
using UnityEngine.SceneManagement;

public class playergame : Photon.MonoBehaviour
{
    GameObject mg;
    public ingame_tienlen ingames;
    GameObject mf;
    public caidatbai cai_dat;
    //=============
    public int who_danh;
    public List<int> baihh = new List<int>();
    public string list_danh = string.Empty;
    public List<int> baitruoc = new List<int>();   // the play on the table, the one to beat
    void Start()
    {
       mg = GameObject.Find("Workingame");
       ingames = mg.GetComponent<ingame_tienlen>();
       mf = GameObject.Find("Caidatbai");
       cai_dat = mf.GetComponent<caidatbai>();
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
                   

                    GameObject ii;
                    ii = GameObject.Find(hit.collider.gameObject.transform.name + "(Clone)");
                    if (ii)
                    {
                        ii.SendMessageUpwards("playselect", SendMessageOptions.DontRequireReceiver);
                    }
                    
                        

                }
            }
        }
    }
    void tk_danh() 
    {
        GameObject[] sp;
        sp = GameObject.FindGameObjectsWithTag("Finish");
        foreach (GameObject sp_single in sp)
        {
            animotorcrip b = sp_single.GetComponent("animotorcrip") as animotorcrip;
            if (b != null)
            {
                b.finish_s();
            }
        }
    }
    public void danh()
    {
        if (ingames.g1) { who_danh = 1; };
        if (ingames.g2) { who_danh = 2; };
        if (ingames.g3) { who_danh = 3; };
        if (ingames.g4) { who_danh = 4; };
        tk_danh();
        bool ok = false;
        dinhgiatri_tienlen aa = new dinhgiatri_tienlen();
        aa.giatri_tl();
        baihh.Clear();
        list_danh = string.Empty;
        
        GameObject[] sp;
        sp = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject sp_single in sp)
        {
            animotorcrip b = sp_single.GetComponent("animotorcrip") as animotorcrip;
            if (b != null&&b.sl == 1)
            {
                baihh.Add(b.giatri);
                list_danh = list_danh + ',' + b.giatri.ToString();
                ok = true;
            }
        }
        kimetrabaitienlen kt = new kimetrabaitienlen();
        int giatri = 0;
        string tenkt = string.Empty;
        ok = ok && kt.kiemtradanhs(baihh, ref giatri, ref tenkt);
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
        
        int s = 0;
        float xx = 0;
        if (baihh.Count > 0)
        {
            s = baihh.Count / 2;
            xx = -s * 0.285f;
        }
        if (baihh.Count == 0)
        {
            xx = 0;
        }
        Vector3 vt = new Vector3(xx, 1f, 0.28f);
        for (int i = 0; i < baihh.Count; i++)
        {
            string tenp = string.Empty;
            giatritoname aa = new giatritoname();
            aa.toname(baihh[i],ref tenp);
            GameObject obj = GameObject.Find(tenp);
            if (obj)
            {
                obj.transform.DOLocalJump(vt, 0.7f, 1, 0.5f,false);
                vt = new Vector3(vt.x+0.3f, 1f, 0.28f);
                obj.tag = "Finish";
            }
            
        }
       
        
    }
}
