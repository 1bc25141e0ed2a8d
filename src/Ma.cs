/*
 * Drives one piece on a shared grid, mang_crip.bb, indexed [row, column] with 10 rows and 9
 * columns, where 0 marks an empty cell and this piece writes 1 or 3 depending on ben_do. From the
 * stored row and column, xet probes four directions. Each direction needs the orthogonally
 * adjacent cell empty, then checks the two cells one step further and one to the side. A mode
 * number decides what happens at each reached cell: spawn markers (0), start an effect coroutine
 * (1), notify the manager (2) or record the cell in phu (3). hien_list turns phu into list_cang
 * strings for add_to_main, and Start must run first to find the manager and read the position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ma : MonoBehaviour
{

    /// <summary>
    /// Column of the piece (world x), used as the second index of bb; set by truncation in Start
    /// and by rounding in get_vt_hientai.
    /// </summary>
    public int dong_x;
    /// <summary>
    /// Row of the piece (world y), used as the first index of bb.
    /// </summary>
    public int cot_y;

    /// <summary>
    /// Picks the side: true writes 1 and treats occupant values above 2 as opposing; false writes 3
    /// and treats values of 2 or less as opposing.
    /// </summary>
    public bool ben_do = true;

    /// <summary>
    /// Scratch grid indexed [row, column], sized like bb; mode 3 fills it and hien_list empties it
    /// after reading.
    /// </summary>
    public int[,] phu = new int[10, 9];

    /// <summary>
    /// Holds entries of the form "objectname,row,column" built from phu; cleared before each
    /// rebuild.
    /// </summary>
    public List<string> list_cang = new List<string>();

    /// <summary>
    /// Prefab spawned at empty reachable cells, at z 0.
    /// </summary>
    public GameObject select;
    /// <summary>
    /// Prefab spawned at reachable cells held by the opposing side, at z -0.03.
    /// </summary>
    public GameObject acct;

    int vt_tren;
    int vt_duoi;
    int vt_phai;
    int vt_trai;

    string ten_quan;
    mang_crip main_cf;
	GameObject main_obj;

    /// <summary>
    /// 2D effects toggled by the coroutines; if one is unassigned, the step that uses it is
    /// skipped.
    /// </summary>
    public _2dxFX_Lightning light_all;
    public _2dxFX_Jelly jelly;

    /// <summary>
    /// When true, effects go through a click_light_3d component on the same object instead of the
    /// two 2D effect components.
    /// </summary>
    public bool d3 = false;

    void Start()
    {
		   // Found by name, so the object must exist when Start runs; every later use of main_cf
		   // depends on this lookup.
		   main_obj = GameObject.Find ("Main_maneger");
		   main_cf = main_obj.GetComponent<mang_crip> ();

        ten_quan = transform.name;

        // The cast truncates, so x = 2.7 gives column 2 here, while the rounding in get_vt_hientai
        // gives 3.
        dong_x = (int)transform.position.x;
        cot_y = (int)transform.position.y;
    }
    /// <summary>
    /// Runs the highlight for 6 seconds: in 2D it turns jelly off and lightning on, then lightning
    /// off again; in 3D it calls batlua and later tatlua. If the needed component is absent, the
    /// coroutine ends at once without waiting.
    /// </summary>
    IEnumerator insantiarighttime()
    {
        if (!d3)
        {
            if (jelly)
            {
                jelly.enabled = false;
            }
            if (light_all)
            {
                light_all.enabled = true;
                yield return new WaitForSeconds(6);
                light_all.enabled = false;
            }
        }
        else
        {
            click_light_3d gg = GetComponent<click_light_3d>();
            if (gg)
            {
                gg.batlua();
                yield return new WaitForSeconds(6);
                gg.tatlua();
            }
        }
    }

    /// <summary>
    /// Counterpart of the highlight coroutine for the jelly effect. It turns lightning off first so
    /// only one 2D effect runs, and in 3D it calls rung once with no wait or undo.
    /// </summary>
    IEnumerator jelly_time()
    {
        if (!d3)
        {
            if (light_all)
            {
                light_all.enabled = false;
            }
            if (jelly)
            {
                jelly.enabled = true;
                yield return new WaitForSeconds(6);
                jelly.enabled = false;
            }
        }
        else
        {
            click_light_3d gg = GetComponent<click_light_3d>();
            if (gg)
            {
                gg.rung();
            }
        }
    }

    /// <summary>
    /// Each call starts a new run, so with overlapping calls the first run's 6-second mark switches
    /// jelly off while later runs are still waiting.
    /// </summary>
    public void bat_jelly()
    {
        StartCoroutine(jelly_time());
    }

    /// <summary>
    /// Spawns acct at world (d, c), where d is the column and c the row, only for an opposing
    /// occupant. For ben_do that means t greater than 2 (e.g. 3); otherwise it means t of 2 or less
    /// (e.g. 1).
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
    /// Mode 1 handler: starts the highlight only when the reached cell holds 4 for the ben_do side
    /// or 2 for the other side; other values do nothing.
    /// </summary>
    void chieu_fx(int t)
    {
        if (ben_do)
        { if (t == 4) { StartCoroutine(insantiarighttime()); } }
        else
        { if (t == 2) { StartCoroutine(insantiarighttime()); } }
    }

    void chieu_fx2(int t)
    {
        // Reads the piece's own cell by its rounded current position rather than the stored
        // fields.
        int dong_x1 = Mathf.RoundToInt(transform.position.x);
        int cot_y1 = Mathf.RoundToInt(transform.position.y);

        int gt = mang_crip.bb[cot_y1, dong_x1];
        // The manager is called only when the own cell still holds this side's value (1 or 3) and
        // the reached cell holds 4 or 2 respectively.
        if (ben_do)
        {
            if (gt == 1&&t==4)
            {
            
                main_cf.chieu_no_ef();
            }
        }
        else
        {
            if (gt == 3 && t == 2)
            {
                main_cf.chieu_no_ef();
            }
        }
    }

    /// <summary>
    /// Empties the current cell in bb; after a move, lay_vt_hientai or get_vt_hientai must rewrite
    /// the new cell to keep the grid in step.
    /// </summary>
    public void bo_vt_hientai()
    {
        int dong_x = Mathf.RoundToInt(transform.position.x);
        int cot_y = Mathf.RoundToInt(transform.position.y);

        mang_crip.bb[cot_y, dong_x] = 0;
    }

    /// <summary>
    /// Writes the side value but leaves dong_x and cot_y unchanged, so a later xet_select_ht still
    /// probes from the old cell.
    /// </summary>
    public void lay_vt_hientai()
    {
        int dong_x = Mathf.RoundToInt(transform.position.x);
        int cot_y = Mathf.RoundToInt(transform.position.y);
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
    /// Does the same write as lay_vt_hientai and also refreshes dong_x and cot_y; call this after a
    /// move and before xet_select_ht.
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
    /// Only mode 3 does anything here. Columns form the outer loop and rows the inner one, so
    /// entries come out column by column; for example, phu[2,1] = 1 gives "name,2,1", row first.
    /// phu is cleared afterwards so the next mode-3 pass starts empty.
    /// </summary>
    void hien_list(int cot_y, int dong_x, int xet_c)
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
                        list_cang.Add(gameObject.name + "," + j + "," + i);
                    }
                }
            }

            clearphu();
        }
    }

    /// <summary>
    /// Appends without checks, so two calls without clear_list in between add the same entries
    /// twice to List_tong.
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

    public void clear_list()
    {
        list_cang.Clear();
        clearphu();
    }

    /// <summary>
    /// Probes from the stored cot_y and dong_x, then builds list_cang. The order matters because
    /// hien_list reads and clears what xet wrote into phu.
    /// </summary>
    public void xet_select_ht(int xet_c)
    {
        xet(cot_y, dong_x, xet_c);
        hien_list(cot_y, dong_x, xet_c);
    }

    /// <summary>
    /// Each helper covers two of the eight target cells, so from row 0, column 0 only (2,1) and
    /// (1,2) can be reached.
    /// </summary>
    void xet(int cot, int dong, int xet_chieu)
    {
        tren_x(cot, dong, xet_chieu);
        duoi_x(cot, dong, xet_chieu);
        phai_x(cot, dong, xet_chieu);
        trai_x(cot, dong, xet_chieu);
    }

    /// <summary>
    /// Records an occupied cell with this side's value only when the occupant is the opposing plain
    /// value (3 against ben_do, 1 otherwise); 2 and 4 are not recorded.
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

    /// <summary>
    /// Empty cells get the same value as recorded capture cells, so list_cang does not tell them
    /// apart.
    /// </summary>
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
    /// Reaches row cot + 2 at columns dong ± 1, but only if the cell at row cot + 1 in the same
    /// column is empty. Example: at row 0, column 1, with (1,1) empty, it reaches (2,2) and (2,0).
    /// </summary>
    void tren_x(int cot, int dong, int v)
    {

        int cot1 = cot;
        int dong1 = dong;
        // Bounds are checked before each read of bb: rows run 0 to 9 and columns 0 to 8.
        if ((cot1 + 1) <= 9)
        {
            int kt1 = mang_crip.bb[cot1 + 1, dong1];

            if (kt1 == 0)
            {

                if (((cot1 + 2) <= 9) && ((dong1 + 1) <= 8))
                {
                    int kt = mang_crip.bb[cot1 + 2, dong1 + 1];
                    if (kt == 0)
                    {
                        // For an empty target, mode 0 spawns select with x as the column and y as
                        // the row, and mode 3 records the cell; modes 1 and 2 ignore empty cells.
                        if (v == 0)
                        {
                            Instantiate(select, new Vector3(dong1 + 1, cot1 + 2, 0), Quaternion.identity);
                        }
                        if (v == 3)
                        {
                            mang_gia_dinh_select(cot1 + 2, dong1 + 1);
                        }
                    }
                    else
                    {
                        // For an occupied target, the mode picks the handler; any other mode value
                        // does nothing.
                        switch (v)
                        {
                            case 0:
                                acct_i(kt, dong1 + 1, cot1 + 2);
                                break;
                            case 1:
                                chieu_fx(kt);
                                break;
                            case 2:
                                chieu_fx2(kt);
                                break;
                            case 3:
                                mang_gia_dinh_acct(kt, cot1 + 2, dong1 + 1);
                                break;

                        }
                    }

                }


                // Second target of this direction, reached through the same blocking cell.
                if (((cot1 + 2) <= 9) && ((dong1 - 1) >= 0))
                {
                    int kt = mang_crip.bb[cot1 + 2, dong1 - 1];
                    if (kt == 0)
                    {
                        if (v == 0)
                        {
                            Instantiate(select, new Vector3(dong1 - 1, cot1 + 2, 0), Quaternion.identity);
                        }
                        if (v == 3)
                        {
                            mang_gia_dinh_select(cot1 + 2, dong1 - 1);
                        }
                    }
                    else
                    {

                        switch (v)
                        {
                            case 0:
                                acct_i(kt, dong1 - 1, cot1 + 2);
                                break;
                            case 1:
                                chieu_fx(kt);
                                break;
                            case 2:
                                chieu_fx2(kt);
                                break;
                            case 3:
                                mang_gia_dinh_acct(kt, cot1 + 2, dong1 - 1);
                                break;

                        }
                    }

                }

            }

        }
    }

    /// <summary>
    /// Mirror of tren_x downward: needs row cot - 1 empty, then reaches row cot - 2 at columns dong
    /// ± 1.
    /// </summary>
    void duoi_x(int cot, int dong, int v)
    {
        int cot1 = cot;
        int dong1 = dong;

        if ((cot1 - 1) >= 0)
        {
            int kt1 = mang_crip.bb[cot1 - 1, dong1];

            if (kt1 == 0)
            {

                if (((cot1 - 2) >= 0) && ((dong1 + 1) <= 8))
                {
                    int kt = mang_crip.bb[cot1 - 2, dong1 + 1];
                    if (kt == 0)
                    {
                        if (v == 0)
                        {
                            Instantiate(select, new Vector3(dong1 + 1, cot1 - 2, 0), Quaternion.identity);
                        }
                        if (v == 3)
                        {
                            mang_gia_dinh_select(cot1 - 2, dong1 + 1);
                        }
                    }
                    else
                    {
                        switch (v)
                        {
                            case 0:
                                acct_i(kt, dong1 + 1, cot1 - 2);
                                break;
                            case 1:
                                chieu_fx(kt);
                                break;
                            case 2:
                                chieu_fx2(kt);
                                break;
                            case 3:
                                mang_gia_dinh_acct(kt, cot1 - 2, dong1 + 1);
                                break;

                        }
                    }

                }


                if (((cot1 - 2) >= 0) && ((dong1 - 1) >= 0))
                {

                    int kt = mang_crip.bb[cot1 - 2, dong1 - 1];
                    if (kt == 0)
                    {
                        if (v == 0)
                        {
                            Instantiate(select, new Vector3(dong1 - 1, cot1 - 2, 0), Quaternion.identity);
                        }
                        if (v == 3)
                        {
                            mang_gia_dinh_select(cot1 - 2, dong1 - 1);
                        }
                    }
                    else
                    {
                        switch (v)
                        {
                            case 0:
                                acct_i(kt, dong1 - 1, cot1 - 2);
                                break;
                            case 1:
                                chieu_fx(kt);
                                break;
                            case 2:
                                chieu_fx2(kt);
                                break;
                            case 3:
                                mang_gia_dinh_acct(kt, cot1 - 2, dong1 - 1);
                                break;

                        }
                    }

                }
            }

        }
    }

    /// <summary>
    /// Sideways version: needs column dong + 1 in the same row empty, then reaches column dong + 2
    /// at rows cot ± 1. Example: from (4,4), with (4,5) empty, it reaches (5,6) and (3,6).
    /// </summary>
    void phai_x(int cot, int dong, int v)
    {

        int cot1 = cot;
        int dong1 = dong;
        if ((dong1 + 1) <= 8)
        {
            int kt1 = mang_crip.bb[cot1, dong1 + 1];
            if (kt1 == 0)
            {

                if (((cot1 + 1) <= 9) && ((dong1 + 2) <= 8))
                {
                    int kt = mang_crip.bb[cot1 + 1, dong1 + 2];
                    if (kt == 0)
                    {
                        if (v == 0)
                        {
                            Instantiate(select, new Vector3(dong1 + 2, cot1 + 1, 0), Quaternion.identity);
                        }
                        if (v == 3)
                        {
                            mang_gia_dinh_select(cot1 + 1, dong1 + 2);
                        }
                    }
                    else
                    {
                        switch (v)
                        {
                            case 0:
                                acct_i(kt, dong1 + 2, cot1 + 1);
                                break;
                            case 1:
                                chieu_fx(kt);
                                break;
                            case 2:
                                chieu_fx2(kt);
                                break;
                            case 3:
                                mang_gia_dinh_acct(kt, cot1 + 1, dong1 + 2);
                                break;

                        }
                    }

                }


                if (((cot1 - 1) >= 0) && ((dong1 + 2) <= 8))
                {
                    int kt = mang_crip.bb[cot1 - 1, dong1 + 2];
                    if (kt == 0)
                    {
                        if (v == 0)
                        {
                            Instantiate(select, new Vector3(dong1 + 2, cot1 - 1, 0), Quaternion.identity);
                        }
                        if (v == 3)
                        {
                            mang_gia_dinh_select(cot1 - 1, dong1 + 2);
                        }
                    }
                    else
                    {
                        switch (v)
                        {
                            case 0:
                                acct_i(kt, dong1 + 2, cot1 - 1);
                                break;
                            case 1:
                                chieu_fx(kt);
                                break;
                            case 2:
                                chieu_fx2(kt);
                                break;
                            case 3:
                                mang_gia_dinh_acct(kt, cot1 - 1, dong1 + 2);
                                break;

                        }
                    }
                }

            }
        }
    }

    /// <summary>
    /// Leftward mirror of phai_x: needs column dong - 1 empty, then reaches column dong - 2 at rows
    /// cot ± 1.
    /// </summary>
    void trai_x(int cot, int dong, int v)
    {

        int cot1 = cot;
        int dong1 = dong;
        if ((dong1 - 1) >= 0)
        {
            int kt1 = mang_crip.bb[cot1, dong1 - 1];
            if (kt1 == 0)
            {

                if (((cot1 + 1) <= 9) && ((dong1 - 2) >= 0))
                {
                    int kt = mang_crip.bb[cot1 + 1, dong1 - 2];
                    if (kt == 0)
                    {
                        if (v == 0)
                        {
                            Instantiate(select, new Vector3(dong1 - 2, cot1 + 1, 0), Quaternion.identity);
                        }
                        if (v == 3)
                        {
                            mang_gia_dinh_select(cot1 + 1, dong1 - 2);
                        }
                    }
                    else
                    {
                        switch (v)
                        {
                            case 0:
                                acct_i(kt, dong1 - 2, cot1 + 1);
                                break;
                            case 1:
                                chieu_fx(kt);
                                break;
                            case 2:
                                chieu_fx2(kt);
                                break;
                            case 3:
                                mang_gia_dinh_acct(kt, cot1 + 1, dong1 - 2);
                                break;

                        }
                    }


                }



                // Lower-left target; at row 0 this block is skipped because cot - 1 is negative.
                if (((cot1 - 1) >= 0) && ((dong1 - 2) >= 0))
                {
                    int kt = mang_crip.bb[cot1 - 1, dong1 - 2];
                    if (kt == 0)
                    {
                        if (v == 0)
                        {
                            Instantiate(select, new Vector3(dong1 - 2, cot1 - 1, 0), Quaternion.identity);
                        }
                        if (v == 3)
                        {
                            mang_gia_dinh_select(cot1 - 1, dong1 - 2);
                        }
                    }
                    else
                    {
                        switch (v)
                        {
                            case 0:
                                acct_i(kt, dong1 - 2, cot1 - 1);
                                break;
                            case 1:
                                chieu_fx(kt);
                                break;
                            case 2:
                                chieu_fx2(kt);
                                break;
                            case 3:
                                mang_gia_dinh_acct(kt, cot1 - 1, dong1 - 2);
                                break;

                        }
                    }
                }
            }
        }
    }
}
