/*
 * A Unity component for a board piece whose moves are two squares diagonally, blocked when the
 * square in between is occupied and kept within one five-row half of a 10×9 grid. It reads and
 * writes the static grid mang_crip.bb, indexed [row from y, column from x], where 0 is empty, 1 is
 * a piece of the ben_do side and 3 is a piece of the other side. xet runs the same four-direction
 * scan in one of several modes, selected by an integer. Mode 0 spawns marker objects, mode 2 can
 * trigger an effect on the main manager, and mode 3 records targets in phu, which hien_list then
 * turns into strings in list_cang. The grid cell under this piece must be kept current through
 * lay_vt_hientai, bo_vt_hientai or get_vt_hientai, because the scan and chieu_fx2 read it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class tuong : MonoBehaviour {
    /// <summary>
    /// Column index taken from transform x; together with cot_y it is the origin xet_select_ht
    /// scans from, so get_vt_hientai must refresh it after the piece moves.
    /// </summary>
    public int dong_x;

    public int cot_y;

    public GameObject select;

    public GameObject acct;

    int vt_tren;
    int vt_duoi;
    int vt_phai;
    int vt_trai;

    string ten_quan;

    /// <summary>
    /// Picks the side code written to the grid (1 when true, 3 when false) and which half of the
    /// board the piece may use.
    /// </summary>
    public bool ben_do = true;

    mang_crip main_cf;
    GameObject main_obj;

    /// <summary>
    /// Scratch grid indexed [row, column], filled only by scan mode 3 and cleared by hien_list or
    /// clear_list; a nonzero cell marks a reachable square.
    /// </summary>
    public int[,] phu = new int[10, 9];

    /// <summary>
    /// Entries have the form "name,row,column", for example "X,4,6" for a reachable square at row
    /// 4, column 6.
    /// </summary>
    public List<string> list_cang = new List<string>();


    public _2dxFX_Jelly jelly;

    /// <summary>
    /// Chooses the branch of jelly_time: when false it uses the jelly component, and when true it
    /// uses click_light_3d.
    /// </summary>
    public bool d3;


    // Use this for initialization
    void Start () {

        main_obj = GameObject.Find("Main_maneger");

        main_cf = main_obj.GetComponent<mang_crip>();

        ten_quan = transform.name;

        // tim dong co gia tri x

        dong_x =(int) transform.position.x;

        // tìm cot co gia tri y

        cot_y = (int)transform.position.y;

    }

    /// <summary>
    /// When d3 is false and jelly is set, it enables jelly, waits six seconds and disables it
    /// again. Otherwise it calls tatlua then rung on a click_light_3d component, if one is
    /// attached. Each call to bat_jelly starts a separate run.
    /// </summary>
    IEnumerator jelly_time()
    {
        if (!d3)
        {
            if (jelly)
            {
                jelly.enabled = true;
                yield return new WaitForSeconds(6f);

                jelly.enabled = false;
            }
        }
        else
        {
            click_light_3d b = GetComponent<click_light_3d>();
            if (b)
            {
                b.tatlua();
                b.rung();
            }
        }
    }

    public void bat_jelly()
    {
        StartCoroutine(jelly_time());
    }

    /// <summary>
    /// Spawns the acct marker at x = d, y = c, slightly in front (z -0.03), only when the target
    /// code t belongs to the opposing side: above 2 for the ben_do side, 2 or less otherwise. Empty
    /// targets never reach here.
    /// </summary>
    void acct_i(int t , int d , int c)
    {
        if(ben_do)
        {
            if(t>2)
            {
                Instantiate(acct, new Vector3(d, c, -0.03f), Quaternion.identity);
            }
        }
        else
        {
            if(t<=2)
            {
                Instantiate(acct, new Vector3(d, c, -0.03f), Quaternion.identity);
            }
        }
    }

    void chieu_fx(int t)
    {
        if (ben_do)
        {
            if (t == 4)
            {
               
            }
        }
        else
        {
            if(t==2)
            {
                

            }
        }
    }

    /// <summary>
    /// Reads this piece's own grid cell and only proceeds when it holds this side's code, so the
    /// piece must be registered in bb first. It then calls chieu_no_ef when the reached target
    /// holds 4 for the ben_do side, or 2 for the other side.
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
    /// Only acts in mode 3. It walks phu column by column (all rows of column 0 first) and rebuilds
    /// list_cang from every nonzero cell, then clears phu so the next scan starts empty.
    /// </summary>
    void hien_list(int cot_y, int dong_x, int xet_c)
    {
        if (xet_c == 3)
        {
            list_cang.Clear();
            for (int i = 0; i < 9; i++)
            {
                for (int k = 0; k < 10; k++)
                {
                    if (phu[k, i] != 0)
                    {
                        list_cang.Add(gameObject.name + "," + k + "," + i);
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
    /// Appends without checking, so calling it twice, or without clear_list or a new scan in
    /// between, adds the same entries again to List_tong.
    /// </summary>
    public void add_to_main()
    {
        main_cf.List_tong.AddRange(list_cang);
    }

    void clearphu()
    {
        for (int i =0;i<9;i++)
        {
            for (int k =0; k < 10; k++)
            {
                phu[k, i] = 0;
            }
        }
    }

    /// <summary>
    /// Uses the stored cot_y and dong_x rather than the current transform, so a stale position
    /// gives moves from the old square. In modes other than 3, hien_list does nothing and list_cang
    /// is left as it was.
    /// </summary>
    public void xet_select_ht(int xet_c)
    {
        xet(cot_y, dong_x, xet_c);
        hien_list(cot_y, dong_x, xet_c);
    }

    /// <summary>
    /// A target held by the opposing side (3 for ben_do, 1 otherwise) is marked with this side's
    /// own code, the same value that mang_gia_dinh_select writes for an empty square, so phu does
    /// not tell captures from plain moves.
    /// </summary>
    void mang_gia_dinh_acct(int t , int cot , int dong)
    {
        if(ben_do)
        {
            if(t==3)
            {
                phu[cot, dong] = 1;
            }
        }
        else
        {
            if(t==1)
            {
                phu[cot, dong] = 3;
            }
        }
    }

    void mang_gia_dinh_select(int cot, int dong)
    {
        if(ben_do)
        {
            phu[cot, dong] = 1;
        }    
        else
        {
            phu[cot, dong] = 3;
        }
    }

    /// <summary>
    /// Rounds the transform position before indexing, so a piece slightly off a whole-number
    /// position still clears the right cell; an off-board position would index outside bb.
    /// </summary>
    public void bo_vt_hientai()
    {
        int dong = Mathf.RoundToInt(transform.position.x);
        int cot = Mathf.RoundToInt(transform.position.y);
        mang_crip.bb[cot, dong] = 0;
    }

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
    /// Like lay_vt_hientai, but it also updates dong_x and cot_y, which is what keeps later
    /// xet_select_ht calls starting from the current square.
    /// </summary>
    public void get_vt_hientai()
    {
        dong_x = Mathf.RoundToInt(transform.position.x);
        cot_y = Mathf.RoundToInt(transform.position.y);

        if(ben_do)
        {
            mang_crip.bb[cot_y, dong_x] = 1;
        }
        else
        {
            mang_crip.bb[cot_y, dong_x] = 3;
        }
    }

    /// <summary>
    /// Runs the upward pair of diagonals before the downward pair, so in mode 3 the phu marks and
    /// in mode 0 the spawned objects cover all four directions from one call.
    /// </summary>
    void xet (int cot , int dong , int xet_chieu)
    {
        tren_x(cot, dong, xet_chieu);
        duoi_x(cot, dong, xet_chieu);
    }

    /// <summary>
    /// Moves toward higher rows. cot_max is the highest row this side may reach: 4 keeps red in rows
    /// 0-4, and 9 lets the other side use rows 5-9. For example, red at row 2, column 4 may land on
    /// row 4, column 6 or row 4, column 2, but from row 4 it has no upward move.
    /// </summary>
    void tren_x (int cot , int dong , int v)
    {
        int cot1 = cot;
        int dong1 = dong;
        int cot_max;
        if (ben_do)
        {
            cot_max = 4;
        }
        else
        {
            cot_max = 9;
        }
        // The first bounds check guards the blocking square and the inner one guards the landing
        // square; both are needed because a move one square from an edge passes the first check
        // but not the second.
        if(cot1+1<=cot_max && dong1 + 1 <= 8)
        {
            int kt1 = mang_crip.bb[cot1 + 1, dong1 + 1];
            // Any nonzero code on the blocking square, from either side, cancels this direction
            // entirely: nothing is spawned, marked or checked beyond it.
            if (kt1 == 0)
            {
                if (cot1 + 2 <= cot_max && dong1 + 2 <= 8)
                {
                    int kt = mang_crip.bb[cot1 + 2, dong1 + 2];
                    if (kt == 0)
                    {
                        // Mode 0 spawns the select marker with x as the column and y as the row,
                        // the reverse of the grid's [row, column] order.
                        if(v == 0)
                        {
                            Instantiate(select, new Vector3(dong1 + 2, cot1 + 2, 0), Quaternion.identity);

                        }
                        if(v ==3)
                        {
                            mang_gia_dinh_select(cot1 + 2, dong1 + 2);
                        }
                    }
                    else
                    {

                        // An occupied landing square is handled here for all sides, including this
                        // piece's own; in mode 0, acct_i and in mode 3, mang_gia_dinh_acct then
                        // ignore squares held by the same side.
                        switch (v)
                        {
                            case 0:
                                {
                                    acct_i(kt , dong1 + 2, cot1 + 2);
                                    break;
                                }
                            case 1:
                                {
                                    chieu_fx(kt);
                                    break;
                                }
                            case 2:
                                {
                                    chieu_fx2(kt);
                                    break;
                                }

                            case 3:
                                {
                                    mang_gia_dinh_acct(kt,cot1 + 2, dong1 + 2);
                                    break;
                                }
                        }
                    }
                   
                }

            }

        }

        // This mirrors the block above, toward lower columns; dong1 - 2 >= 0 keeps the index inside
        // column 0.
        if(cot1+1<=cot_max && dong1 - 1 >= 0)
        {
            int kt1 = mang_crip.bb[cot1 + 1, dong1 - 1];
            if (kt1 == 0)
            {
                if (cot1 + 2 <= cot_max && dong1 - 2 >= 0)
                {
                    int kt = mang_crip.bb[cot1 + 2, dong1 - 2];
                    if (kt == 0)
                    {
                        if (v == 0)
                        {
                            Instantiate(select, new Vector3(dong1 - 2, cot1 + 2, 0), Quaternion.identity);
                        }

                        if(v==3)
                        {
                            mang_gia_dinh_select(cot1 + 2, dong1 -2);
                        }
                    }
                    else
                    {
                        switch (v)
                        {
                            case 0:
                                {
                                    acct_i(kt, dong1 - 2, cot1 + 2);
                                    break;
                                }
                            case 1:
                                {
                                    chieu_fx(kt);
                                    break;
                                }
                            case 2:
                                {
                                    chieu_fx2(kt);
                                    break;
                                }

                            case 3:
                                {
                                    mang_gia_dinh_acct(kt, cot1 + 2, dong1 - 2);
                                    break;
                                }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Moves toward lower rows. cot_min is the lowest row allowed: 0 for red and 5 for the other side,
    /// so the other side never crosses below row 5.
    /// </summary>
    void duoi_x (int cot, int dong , int v)
    {
        int cot1 = cot;
        int dong1 = dong;

        int cot_min;
        if(ben_do)
        {
            cot_min = 0;
        }
        else
        {
            cot_min = 5;
        }

        // Example for the other side: at row 7, column 4 the blocking squares are (6,5) and (6,3),
        // and the landing squares are (5,6) and (5,2). At row 6, cot1 - 2 = 4 is below cot_min 5,
        // so there is no downward move.
        if(cot1-1>=cot_min && dong1 + 1 <= 8)
        {
            int kt1 = mang_crip.bb[cot1 - 1, dong1 + 1];
            if(kt1 == 0)
            {
                if(cot1-2 >= cot_min && dong1+2 <= 8)
                {
                    int kt = mang_crip.bb[cot1 - 2, dong1 + 2];
                    if (kt == 0)
                    {
                        if (v == 0)
                        {
                            Instantiate(select, new Vector3(dong1 + 2, cot1 - 2, 0), Quaternion.identity);
                        }
                        if(v==3)
                        {
                            mang_gia_dinh_select(cot1 - 2, dong1 + 2);
                        }
                    }
                    else
                    {
                        switch (v)
                        {
                            case 0:
                                {
                                    acct_i(kt, dong1 + 2, cot1 - 2);
                                    break;
                                }
                            case 1:
                                {
                                    chieu_fx(kt);
                                    break;
                                }
                            case 2:
                                {
                                    chieu_fx2(kt);
                                    break;
                                }

                            case 3:
                                {
                                    mang_gia_dinh_acct(kt, cot1 - 2, dong1 + 2);
                                    break;
                                }
                        }
                    }
                }

            }
        }

        // Example: at column 1, dong1 - 1 = 0 passes, but dong1 - 2 = -1 fails the inner check, so
        // an empty blocking square at column 0 still gives no move in this direction.
        if(cot1-1>=cot_min && dong1 - 1 >= 0)
        {
            int kt1 = mang_crip.bb[cot1 - 1, dong1 - 1];
            if(kt1 == 0)
            {
                if (cot1 - 2 >= cot_min && dong1 - 2 >= 0)
                {
                    int kt = mang_crip.bb[cot1 - 2, dong1 - 2];
                    if (kt == 0)
                    {
                        if(v==0)
                        {
                            Instantiate(select, new Vector3(dong1 - 2, cot1 - 2, 0), Quaternion.identity);
                        }

                        if(v==3)
                        {
                            mang_gia_dinh_select(cot1 - 2, dong1 - 2);
                        }
                    }
                    else
                    {
                        switch (v)
                        {
                            case 0:
                                {
                                    acct_i(kt, dong1 - 2, cot1 - 2);
                                    break;
                                }
                            case 1:
                                {
                                    chieu_fx(kt);
                                    break;
                                }
                            case 2:
                                {
                                    chieu_fx2(kt);
                                    break;
                                }

                            case 3:
                                {
                                    mang_gia_dinh_acct(kt, cot1 - 2, dong1 - 2);
                                    break;
                                }
                        }
                    }
                }
            }
        }
    }


}
