/*
 * Finds and marks the squares one piece can reach in a single step on the 10-row by 9-column grid
 * in the static mang_crip.bb, indexed [row, column], where row is the transform's y and column its
 * x. Each probe looks one step away and acts by mode: 0 spawns select or acct markers, 1 starts
 * highlight effects, 2 asks main_cf for a check effect, and 3 records targets in phu, which
 * hien_list turns into strings for main_cf.List_tong. ben_do sets direction and side codes. dong_x
 * and cot_y must be current before xet_select_ht runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class chot : MonoBehaviour
{
    /// <summary>
    /// dong_x is the column (x) and cot_y is the row (y). Start truncates the position while
    /// get_vt_hientai rounds it, so an x of 2.999 gives 2 in Start but 3 in get_vt_hientai.
    /// </summary>
    public int dong_x; public int cot_y; public GameObject select; public GameObject acct; int vt_tren = 0; int vt_duoi = 0; int vt_phai = 0; int vt_trai = 0; 
    /// <summary>
    /// d3 chooses between the 2D sprite effects (light_all, jelly) and the click_light_3d material
    /// effects. ben_do sets the forward direction, this piece's board code (1 or 3) and which
    /// occupant codes count as targets.
    /// </summary>
    mang_crip main_cf; GameObject main_obj; public _2dxFX_Lightning light_all; public _2dxFX_Jelly jelly; public bool d3 = false; public bool ben_do = true;

    /// <summary>
    /// phu has the same [row, column] shape as bb. Mode 3 writes 1 or 3 into it for each reachable
    /// square, and hien_list reads it and then clears it.
    /// </summary>
    public int[,] phu = new int[10, 9]; public List<string> list_cang = new List<string>();

    void Start()
    {
        // If the scene has no object named Main_maneger, main_obj is null and the GetComponent
        // call throws.
        main_obj = GameObject.Find("Main_maneger");
        main_cf = main_obj.GetComponent<mang_crip>();
        dong_x = (int)transform.position.x;
        cot_y = (int)transform.position.y;


       
    }

    /// <summary>
    /// Highlights the piece for six seconds. In 2D it first turns jelly off, so only the lightning
    /// effect shows. In 3D it swaps in the lua material through click_light_3d. If the needed
    /// component is missing, the coroutine ends without waiting.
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
    /// Works opposite to insantiarighttime. In 2D it switches light_all off and shows jelly for six
    /// seconds. In 3D it clears lua and calls rung, which shakes only once until
    /// click_light_3d.chieu1lan_all re-arms it.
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
    /// Spawns an acct marker slightly in front (z -0.03) at column d, row c when the occupant code
    /// t belongs to the other side: 3 or 4 for ben_do, 1 or 2 otherwise. Empty squares never reach
    /// here, so t is never 0.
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
            if (t <=2)
            {
                Instantiate(acct, new Vector3(d, c, -0.03f), Quaternion.identity);
            }

        }

    }

    /// <summary>
    /// Mode 1 effect. It starts the six-second highlight only when the neighbouring code is 4 for
    /// ben_do, or 2 otherwise, and ignores every other code.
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
    /// Reads its own square from its rounded position, so a transform a hair off the whole grid
    /// still finds its own code.
    /// </summary>
    void chieu_fx2(int t)
    {
        int dong = Mathf.RoundToInt(transform.position.x);
        int cot = Mathf.RoundToInt(transform.position.y);
        // Acts only when this square holds this side's code (1 for ben_do, 3 otherwise).
        // chieu_no_ef is called once per qualifying neighbour, so two matching neighbours trigger
        // it twice.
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
    /// Call this before the transform moves. It rounds the current position to find the square, so
    /// calling it afterwards would clear the new square instead of the old one.
    /// </summary>
    public void bo_vt_hientai()
    {
        int dong = Mathf.RoundToInt(transform.position.x);
        int cot = Mathf.RoundToInt(transform.position.y);

        mang_crip.bb[cot, dong] = 0;
    }

    /// <summary>
    /// Writes this side's code into the square under the rounded position. It leaves dong_x and
    /// cot_y unchanged, so xet_select_ht would still probe from the old square.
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
    /// Refreshes dong_x and cot_y and marks the square. This is the step that makes the next
    /// xet_select_ht probe start from where the piece actually is.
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
    /// Builds the list only in mode 3. It walks phu column by column and adds "name,row,column" for
    /// each marked cell, so phu[5,4]=1 gives "name,5,4", then clears phu for the next probe. Other
    /// modes leave list_cang untouched.
    /// </summary>
    void hien_list(int cot_y,int dong_x,int xet_c)
    {
        if (xet_c == 3)
        {
            list_cang.Clear();
            for (int i = 0; i < 9; i++)
            {
                for (int j = 0; j < 10; j++)
                {
                    if (phu[j,i] !=0)
                    {

                        list_cang.Add(gameObject.name+","+j.ToString()+","+i.ToString());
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
    /// Appends without clearing, so a second call adds the same entries to List_tong again.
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
    /// Runs every probe from the stored square. In mode 3 it then converts the marks in phu into
    /// list_cang.
    /// </summary>
    public void xet_select_ht(int xet_c)
    {

        xet(cot_y, dong_x,xet_c);
        hien_list(cot_y, dong_x,xet_c);

    }
    /// <summary>
    /// Marks an occupied square as a target only for code 3 when ben_do is set, or code 1
    /// otherwise. Codes 2 and 4 are never recorded in phu.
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
    /// Probes run forward, backward, right, then left. Each probe checks its own side and bounds,
    /// so for a given ben_do only one of tren_x and duoi_x can act.
    /// </summary>
    void xet(int cot, int dong, int xet_chieu)
    {
        tren_x(cot, dong,xet_chieu);

        duoi_x(cot, dong, xet_chieu);
        phai_x(cot, dong, xet_chieu);
        trai_x(cot, dong, xet_chieu);
   }


    /// <summary>
    /// Forward step for ben_do only: it checks the row above, up to row 9. A piece already on row 9
    /// probes nothing here.
    /// </summary>
    void tren_x(int cot, int dong, int v)
    {

        int cot1 = cot;
        int dong1 = dong;


        if (ben_do && (cot1 + 1) <= 9)
        {
            int kt = mang_crip.bb[(cot1 + 1), dong1];
            if (kt == 0)
            {

                if (v == 0)
                {

                    Instantiate(select, new Vector3(dong1, (cot1 + 1), 0), Quaternion.identity);
                }
                if (v == 3)
                {
                    
                    mang_gia_dinh_select((cot1 + 1), dong1);
                }
            }
            else
            {
                switch (v)
                {
                    case 0:
                        acct_i(kt, dong1, (cot1 + 1));
                        break;
                    case 1:
                        chieu_fx(kt);
                        break;
                    case 2:
                        chieu_fx2(kt);
                        break;
                    case 3:
                        mang_gia_dinh_acct(kt, (cot1 + 1), dong1);
                        break;

                }

            }
        }




    }
    /// <summary>
    /// Sideways steps are allowed only on the far half of the board: rows 5 to 9 for ben_do, rows 0
    /// to 4 otherwise. A ben_do piece on row 4 gets no right move, while on row 5 it may reach
    /// column+1, as long as that is at most 8.
    /// </summary>
    void phai_x(int cot, int dong, int v)
    {
        int cot1 = cot;
        int dong1 = dong;
        bool so5 = false;
        if (ben_do && (cot1 >= 5))
        {
            so5 = true;
        }
        if (!ben_do && (cot1 <= 4))
        {
            so5 = true;
        }

        if (so5)
        {
            if ((dong1 + 1) <= 8)
            {
                int kt = mang_crip.bb[cot1, (dong1 + 1)];
                if (kt == 0)
                {
                    if (v == 0)
                    {
                        Instantiate(select, new Vector3((dong1 + 1), cot1, 0), Quaternion.identity);
                    }
                    if (v == 3)
                    {
                        mang_gia_dinh_select(cot1, (dong1 + 1));
                    }
                }
                else
                {
                    switch (v)
                    {
                        case 0:
                            acct_i(kt, (dong1 + 1), cot1);
                            break;
                        case 1:
                            chieu_fx(kt);

                            break;
                        case 2:
                            chieu_fx2(kt);
                            break;
                        case 3:
                            mang_gia_dinh_acct(kt, cot1, (dong1 + 1));
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Mirrors phai_x toward column-1, with the same half-board rule and column 0 as the lower
    /// bound.
    /// </summary>
    void trai_x(int cot, int dong, int v)
    {
        int cot1 = cot;
        int dong1 = dong;

        bool so5 = false;
        if (ben_do && (cot1 >= 5))
        {
            so5 = true;
        }
        if (!ben_do && (cot1 <= 4))
        {
            so5 = true;
        }
        if (so5)
        {
            if ((dong1 - 1) >= 0)
            {
                int kt = mang_crip.bb[cot1, (dong1 - 1)];
                if (kt == 0)
                {
                    if (v == 0)
                    {
                        Instantiate(select, new Vector3((dong1 - 1), cot1, 0), Quaternion.identity);
                    }
                    if (v == 3)
                    {
                        mang_gia_dinh_select(cot1, (dong1 - 1));
                    }
                }
                else
                {
                    switch (v)
                    {
                        case 0:
                            acct_i(kt, (dong1 - 1), cot1);
                            break;
                        case 1:
                            chieu_fx(kt);

                            break;
                        case 2:
                            chieu_fx2(kt);
                            break;
                        case 3:
                            mang_gia_dinh_acct(kt, cot1, (dong1 - 1));
                            break;

                    }
                }
            }
        }
    }

    /// <summary>
    /// Forward step for the side without ben_do: it checks the row below, never going past row 0.
    /// </summary>
    void duoi_x(int cot, int dong, int v)
    {
        int cot1 = cot;
        int dong1 = dong;

        if (!ben_do && (cot1 - 1) >= 0)
        {
            int kt = mang_crip.bb[(cot1 - 1), dong1];
            if (kt == 0)
            {
                if (v == 0)
                {

                    Instantiate(select, new Vector3(dong1, (cot1 - 1), 0), Quaternion.identity);

                }
                if (v == 3)
                {
                    mang_gia_dinh_select((cot1 - 1), dong1);
                }
            }
            else
            {
                switch (v)
                {
                    case 0:
                        acct_i(kt, dong1, (cot1 - 1));
                        break;
                    case 1:
                        chieu_fx(kt);

                        break;
                    case 2:
                        chieu_fx2(kt);
                        break;
                    case 3:
                        mang_gia_dinh_acct(kt, (cot1 - 1), dong1);
                        break;

                }

            }
        }
    }

}
