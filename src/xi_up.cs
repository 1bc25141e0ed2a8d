/*
 * Finds and marks the squares one piece can reach by a single diagonal step on the 10-row by
 * 9-column grid in the static mang_crip.bb, indexed [row, column]. Unlike chot, both sides probe
 * all four diagonals and there is no half-board rule. By mode it spawns select or acct markers,
 * starts highlight effects, requests main_cf.chieu_no_ef, or fills phu, which hien_list turns into
 * "name,row,column" strings for main_cf.List_tong. ben_do picks this side's code, 1 or 3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class xi_up : MonoBehaviour
{
    /// <summary>
    /// dong_x is the column and cot_y the row that probes start from. The Vector2 overload of
    /// get_vt_hientai also sets them, without touching bb.
    /// </summary>
    public int dong_x;     public int cot_y;    public  GameObject select;public  GameObject acct;        int vt_tren = 0;int vt_duoi = 0;int vt_phai = 0; int vt_trai = 0;   string ten_quan;
     /// <summary>
     /// phu matches bb's [row, column] shape and is written only in mode 3.
     /// </summary>
     mang_crip main_cf;   GameObject main_obj;        public int[,] phu = new int[10 ,9];    public List<string> list_cang = new List<string>();            
/// <summary>
/// d3 chooses between the 2D sprite effects and the click_light_3d effects. ben_do sets this side's
/// code and which occupant codes count as targets.
/// </summary>
public _2dxFX_Lightning light_all;        public _2dxFX_Jelly jelly;public bool d3 = false;        public bool ben_do = true;

    void Start()
    {
        // The scene needs an object named "Main_maneger" carrying mang_crip; otherwise main_obj is null
        // and the next line throws.
        main_obj = GameObject.Find("Main_maneger");
        main_cf = main_obj.GetComponent<mang_crip>();
        ten_quan = transform.name;
        // The cast truncates toward zero, so a position of 3.999 gives 3 here, while
        // get_vt_hientai would give 4.
        dong_x =(int)transform.position.x;
        cot_y = (int)transform.position.y;
    }
    /// <summary>
    /// Highlights the piece for six seconds: lightning in 2D after turning jelly off, or the lua
    /// material in 3D. Without the needed component it returns at once.
    /// </summary>
    IEnumerator insantiarighttime()
    {
        if (d3 == false)
        {
            if (jelly)
                jelly.enabled = false;
            if (light_all)
            {
                light_all.enabled = true;
                yield return new WaitForSeconds(6f);
                light_all.enabled = false;
            }
        }
        else
        {

            click_light_3d cl = GetComponent<click_light_3d>();

            if (cl)
            {
                cl.batlua();
                yield return new WaitForSeconds(6f);
                cl.tatlua();
            }
        }
    }
    /// <summary>
    /// In 2D it shows jelly for six seconds after switching lightning off. In 3D it clears lua and
    /// calls rung, which shakes only once per re-arm.
    /// </summary>
    IEnumerator jelly_time()
    {

        if (d3 == false)
        {
            if (light_all)
                light_all.enabled = false;
            if (jelly)
            {
                jelly.enabled = true;
                yield return new WaitForSeconds(6f);
                jelly.enabled = false;
            }
        }
        else
        {
            click_light_3d cl = GetComponent<click_light_3d>();

            if (cl)
            {
                cl.tatlua();
                cl.rung();
            }
        }
    }
    public void bat_jelly()
    {
        StartCoroutine(jelly_time());
    }
    /// <summary>
    /// Spawns an acct marker at z -0.03 when the occupant code is the other side's: 3 or 4 for
    /// ben_do, 1 or 2 otherwise.
    /// </summary>
    void acct_i(int t, int d, int c)
    {
        if (ben_do)
        {
            if (t > 2)
            {
                Instantiate(acct, new Vector3(d, c, -0.03f), Quaternion.identity);
            }
        }
        else
        {
            if (t <= 2)
            {
                Instantiate(acct, new Vector3(d, c, -0.03f), Quaternion.identity);
            }
        }
    }
    /// <summary>
    /// Starts the highlight only when the neighbouring code is 4 for ben_do, or 2 otherwise.
    /// </summary>
    void chieu_fx(int t)
    {
        if (ben_do)
        {
            if (t == 4)
            {
                StartCoroutine(insantiarighttime());
            }
        }
        else
        {
            if (t == 2)
            {
                StartCoroutine(insantiarighttime());
            }
        }
    }
    /// <summary>
    /// Reads the code on its own rounded square. It calls main_cf.chieu_no_ef only when that code
    /// is this side's (1 for ben_do, 3 otherwise) and the neighbour holds 4 or 2 respectively, once
    /// for each qualifying diagonal.
    /// </summary>
    void chieu_fx2(int t)
    {
        int dong = Mathf.RoundToInt(transform.position.x);
        int cot = Mathf.RoundToInt(transform.position.y);
        int gt = mang_crip.bb[cot, dong];

        if (ben_do)
        {
            if (gt == 1)
            {
                if (t == 4)
                {
                    main_cf.chieu_no_ef();
                }
            }

        }
        else
        {
            if (gt == 3)
            {
                if (t == 2)
                {
                    main_cf.chieu_no_ef();
                }
            }

        }

    }
    /// <summary>
    /// Call this before moving the transform, since it rounds the current position to find the
    /// square to clear.
    /// </summary>
    public void bo_vt_hientai()
    {
        int dong = Mathf.RoundToInt(transform.position.x);
        int cot = Mathf.RoundToInt(transform.position.y);

        mang_crip.bb[cot, dong] = 0;
    }
    /// <summary>
    /// Marks the current square with 1 or 3 but leaves dong_x and cot_y as they were.
    /// </summary>
    public void lay_vt_hientai()
    {

        int dong = Mathf.RoundToInt(transform.position.x);
        int cot = Mathf.RoundToInt(transform.position.y);
        if (ben_do)
        {
            mang_crip.bb[cot, dong] = 1;
        }
        else

        {
            mang_crip.bb[cot, dong] = 3;
        }

    }

    /// <summary>
    /// Refreshes the probe origin and marks the square; call it before xet_select_ht after a move.
    /// </summary>
    public void get_vt_hientai()
    {
        dong_x = Mathf.RoundToInt(transform.position.x);
        cot_y = Mathf.RoundToInt(transform.position.y);
        if (ben_do)
        {
            mang_crip.bb[cot_y, dong_x] = 1;
        }
        else

        {
            mang_crip.bb[cot_y, dong_x] = 3;
        }
    }
    /// <summary>
    /// Works only in mode 3. It scans phu column by column, so phu[5,4] becomes "name,5,4", then
    /// clears phu.
    /// </summary>
    void hien_list(int cot_y, int dong_x,int xet_c)
    {
        if (xet_c == 3)
        {

            list_cang.Clear();
            for (int i = 0; i < 9; i++)
            {
                for (int j = 0; j < 10; j++)
                {
                    if (phu[j, i] != 0)
                    {
                        
                        // lượt giả dựa vào số phu!= 0 để thêm vào list đồng thời chia tọa độ trục x.y.z theo , để xét 
                        list_cang.Add(gameObject.name + "," + j.ToString() + "," + i.ToString());
                    }
                }
            }
            clearphu();
        }
    }
    public void clear_list()
    {
        list_cang.Clear();
        clearphu();
    }
    /// <summary>
    /// Appends without clearing, so repeated calls duplicate entries in List_tong.
    /// </summary>
    public void add_to_main()
    {
        main_cf.List_tong.AddRange(list_cang);
    }

    void clearphu()
    {
        for (int i = 0; i < 9; i++)
        {
            for (int j = 0; j < 10; j++)
            {

                phu[j, i] = 0;
            }
        }

    }
    /// <summary>
    /// Sets the origin by truncation and leaves bb untouched, so (2.7, 5.2) becomes column 2, row
    /// 5.
    /// </summary>
    public void get_vt_hientai(Vector2 a)
    {
        dong_x = (int)a.x;
        cot_y = (int)a.y;

    }
    public void xet_select_ht(int xet_c)
    {

        xet(cot_y, dong_x,xet_c);
        hien_list(cot_y, dong_x,xet_c);

    }
    /// <summary>
    /// Records an occupied diagonal only for code 3 when ben_do is set, or code 1 otherwise.
    /// </summary>
    void mang_gia_dinh_acct(int t, int cot, int dong)
    {
        if (ben_do)
        {
            if (t == 3)
            {
                        phu[cot, dong] = 1;
            }
        }
        else
        {
            if (t == 1)
            {
                phu[cot, dong] = 3;
            }
        }
    }
    void mang_gia_dinh_select(int cot, int dong)
    {
        if (ben_do)
        {
                    phu[cot, dong] = 1;
        }
        else
        {
            phu[cot, dong] = 3;
        }
    }

    /// <summary>
    /// Only two probe methods run, and each covers two diagonals: tren_x the row above, duoi_x the
    /// row below.
    /// </summary>
    void xet(int cot, int dong, int xet_chieu)
    {
        tren_x(cot, dong,xet_chieu);
        duoi_x(cot, dong,xet_chieu);
    }

    /// <summary>
    /// Checks (row+1, column+1) when row+1 ≤ 9 and column+1 ≤ 8. From row 9 neither upper diagonal
    /// runs; from column 8 only the left one does.
    /// </summary>
    void tren_x(int cot, int dong, int v)
    {

        int cot1 = cot;
        int dong1 = dong;

       if ((cot1 + 1) <=9 && (dong1 + 1) <= 8)
        {
            int kt = mang_crip.bb[(cot1 + 1), (dong1 + 1)];
            if (kt == 0)
            {
                if (v == 0)
                {
                    Instantiate(select, new Vector3((dong1 + 1), (cot1 + 1), 0), Quaternion.identity);
                }
                if (v == 3)
                {
                    mang_gia_dinh_select((cot1 + 1), (dong1 + 1));
                }
            }
            else
            {

               
                switch (v)
                {
                    case 0:
                        acct_i(kt, (dong1 + 1), (cot1 + 1));
                        break;
                    case 1:
                        chieu_fx(kt);
                        break;
                        
                    case 2:
                        chieu_fx2(kt);
                        break;
                    case 3:
                        mang_gia_dinh_acct(kt, (cot1 + 1), (dong1 + 1));
                        break;
                }
            }
        }


        // The second diagonal is checked even when the first was occupied or off the board.
        if ((cot1 + 1) <= 9 && (dong1 - 1) >= 0)
        {
            int kt = mang_crip.bb[(cot1 + 1), (dong1 - 1)];
            if (kt == 0)
            {
                if (v == 0)
                {

                    Instantiate(select, new Vector3((dong1 - 1), (cot1 + 1), 0), Quaternion.identity);

                }
                if (v == 3)
                {
                    mang_gia_dinh_select((cot1 + 1), (dong1 - 1));
                }
            }
            else
            {
                switch (v)
                {
                    case 0:
                        acct_i(kt, (dong1 - 1), (cot1 + 1));
                        break;
                    case 1:
                        chieu_fx(kt);

                        break;
                    case 2:
                        chieu_fx2(kt);
                        break;
                    case 3:
                        mang_gia_dinh_acct(kt, (cot1 + 1), (dong1 - 1));
                        break;

                }

            }
        }
    }

   

   

    /// <summary>
    /// Probes the two lower diagonals in the same way, with row-1 ≥ 0 as the row bound, so from row
    /// 0 both are skipped.
    /// </summary>
    void duoi_x(int cot, int dong, int v)
    {
        int cot1 = cot;
        int dong1 = dong;
         if ((cot1 - 1) >=0 && (dong1 +1)<=8)
        {
            int kt = mang_crip.bb[(cot1 - 1), (dong1 + 1)];
            if (kt == 0)
            {
                if (v == 0)
                {
                    Instantiate(select, new Vector3((dong1 + 1), (cot1 - 1), 0), Quaternion.identity);
                }
                if (v == 3)
                {
                    mang_gia_dinh_select((cot1 - 1), (dong1 + 1));
                } }
            else
            {
                switch (v)
                {
                    case 0:
                        acct_i(kt, (dong1 + 1), (cot1 - 1));
                        break;
                    case 1:
                        chieu_fx(kt);
                        break;
                    case 2:
                        chieu_fx2(kt);
                        break;
                    case 3:
                       mang_gia_dinh_acct(kt, (cot1 - 1), (dong1 + 1));
                        break;

                }
            }
        }
        if ((cot1 - 1) >= 0 && (dong1 - 1)>=0)
        {
            int kt = mang_crip.bb[(cot1 - 1), (dong1 - 1)];
            if (kt == 0)
            {
                if (v == 0)
                {

                    Instantiate(select, new Vector3((dong1 - 1), (cot1 - 1), 0), Quaternion.identity);

                }
                if (v == 3)
                {
                    mang_gia_dinh_select((cot1 - 1), (dong1 - 1));
                }
            }
            else
            {
                switch (v)
                {
                    case 0:
                        acct_i(kt, (dong1 - 1), (cot1 - 1));
                        break;
                    case 1:
                        chieu_fx(kt);
                        break;
                    case 2:
                        chieu_fx2(kt);
                        break;
                    case 3:
                        mang_gia_dinh_acct(kt, (cot1 - 1), (dong1 - 1));
                        break;

                }

            }
        }
    }

}
