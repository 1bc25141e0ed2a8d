/*
 * Scans the four straight lines from a rook-type piece over the shared board mang_crip.bb, indexed
 * [row, column], 10 rows by 9 columns. What it does with the result depends on the mode given to
 * xet_select_ht. Each line stops at its first occupied square: empty squares before it become
 * select markers or HighlightGrid marks, and the blocker may be marked, start a lightning effect,
 * or report check through chieu_no_ef. In mode 3, hien_list turns HighlightGrid into strings in
 * list_cang, and add_to_main copies them into the main list. get_vt_hientai and lay_vt_hientai
 * write code 1 for the white side or 3 otherwise into bb, and bo_vt_hientai clears it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RookController : Photon.MonoBehaviour
{
    /// <summary>
    /// vt_tren, vt_duoi, vt_phai and vt_trai hold the row or column of the first blocker found by
    /// the current xet call. Each is read only when that call set the matching flag, so values left
    /// by earlier calls are never used.
    /// </summary>
    int vt_tren;
    int vt_duoi;
    int vt_phai;
    int vt_trai;
    /// <summary>
    /// Set in Start from the object named Main_maneger; chieu_fx2 and add_to_main both need it, so
    /// they must not run before Start.
    /// </summary>
    mang_crip main_cf;
    /// <summary>
    /// Cached column; Start truncates the position, get_vt_hientai rounds it, and lay_vt_hientai
    /// leaves it unchanged.
    /// </summary>
    public int dong_x;
    public int GridY;

    public GameObject select;
    public GameObject acct;

    GameObject main_obj;
    /// <summary>
    /// 2D lightning effect. insantiarighttime and jelly_time each switch off the other's effect
    /// first, so the two start without overlapping.
    /// </summary>
    public _2dxFX_Lightning light_all;
    public _2dxFX_Jelly jelly;
    public bool Is3D;
    public bool IsWhiteSide = true;
    /// <summary>
    /// Filled only in mode 3, with one "name,row,column" string per nonzero HighlightGrid cell.
    /// </summary>
    public List<string> list_cang = new List<string>();
    /// <summary>
    /// Scratch grid indexed [row, column] like bb. xet writes 1 or 3 into it in mode 3, and
    /// hien_list empties it after reading.
    /// </summary>
    public int[,] HighlightGrid = new int[10, 9];
    void Start()
    {
        main_obj = GameObject.Find("Main_maneger");
        main_cf = main_obj.GetComponent<mang_crip>();
        dong_x = (int)transform.position.x;
        GridY = (int)transform.position.y;
    }
    /// <summary>
    /// In 2D it turns jelly off, then lightning on for six seconds; with no light_all assigned it
    /// ends after turning jelly off. In 3D it calls batlua, waits six seconds, then calls tatlua.
    /// </summary>
    IEnumerator insantiarighttime()
    {
        if(!Is3D)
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
            click_light_3d light = GetComponent<click_light_3d>();
            if(light)
            {
                light.batlua();
                yield return new WaitForSeconds(6);
                light.tatlua();
            }
        }
       
    }
    /// <summary>
    /// Reverse of insantiarighttime. In 3D it calls tatlua and rung at once, without waiting.
    /// </summary>
    IEnumerator jelly_time()
    {
        if(!Is3D)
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
            click_light_3d light = GetComponent<click_light_3d>();
            if (light)
            {
                light.tatlua();
                light.rung();
            }
        }
        
    }   
    public void bat_jelly()
    {
        StartCoroutine(jelly_time());
    }
    /// <summary>
    /// Same rule as the king: the white side marks codes above 2, the other side codes 1 and 2.
    /// </summary>
    void acct_i(int t, int d, int c)
    {

        if (IsWhiteSide)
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
    /// Mode 1: starts the lightning coroutine when the first piece on a line holds the other side's
    /// king code, 4 for white or 2 otherwise.
    /// </summary>
    void chieu_fx(int t)
    {
        if (IsWhiteSide)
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
    /// Reads the rook's own square from its rounded position. It signals check only while that
    /// square still holds this rook's code, so a rook cleared from bb by bo_vt_hientai gives no
    /// check.
    /// </summary>
    void chieu_fx2(int t)
    {
        int dong = Mathf.RoundToInt(transform.position.x);
        int cot = Mathf.RoundToInt(transform.position.y);
        int gt = mang_crip.bb[cot, dong];
        if (IsWhiteSide)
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
    /// Lifts the rook off bb so other pieces' line scans pass through this square; lay_vt_hientai
    /// puts it back. The cached dong_x and GridY are not touched.
    /// </summary>
    public void bo_vt_hientai()
    {
        int dong = Mathf.RoundToInt(transform.position.x);
        int cot = Mathf.RoundToInt(transform.position.y);
       
            mang_crip.bb[cot, dong] = 0;
        
       

    }
    /// <summary>
    /// Like get_vt_hientai, but keeps the cached dong_x and GridY, so xet_select_ht still scans
    /// from the cached square.
    /// </summary>
    public void lay_vt_hientai()
    {
        int dong = Mathf.RoundToInt(transform.position.x);
        int cot = Mathf.RoundToInt(transform.position.y);
        if (IsWhiteSide)
        {

            mang_crip.bb[cot, dong] = 1;
        }
        else
        {
            mang_crip.bb[cot, dong] = 3;
        }
    }
    public void get_vt_hientai()
    {

        dong_x = Mathf.RoundToInt(transform.position.x);
        GridY = Mathf.RoundToInt(transform.position.y);
        if(IsWhiteSide)
        {
          
            mang_crip.bb[GridY, dong_x] = 1;
        }
        else
        {
            mang_crip.bb[GridY, dong_x] = 3;
        }
    }
    /// <summary>
    /// Acts only in mode 3. Columns 0 to 8 form the outer loop and rows 0 to 9 the inner one, so
    /// entries come out column by column. For a rook named R, a mark at row 4, column 0 gives
    /// "R,4,0" ahead of every column 1 entry. Clearing the grid afterward stops the next mode 3
    /// scan from inheriting old marks.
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
                    if (HighlightGrid[j, i] != 0)
                    {
                        list_cang.Add(gameObject.name + "," + j + "," + i);
                    }
                }
            }
            clearphu();
        }
    }
    /// <summary>
    /// Resets both the strings and the grid, so no earlier marks carry over when hien_list has not
    /// run.
    /// </summary>
    public void clear_list()
    {
        list_cang.Clear();
        clearphu();
    }
    /// <summary>
    /// Appends without clearing list_cang or List_tong, so a second call adds the same entries
    /// again.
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
                HighlightGrid[j, i] = 0;
            }
        }
    }
    /// <summary>
    /// Scans from the cached square, then converts HighlightGrid to strings; hien_list ignores
    /// every other mode, so only mode 3 changes list_cang.
    /// </summary>
    public void xet_select_ht(int xet_c)
    {
        xet(GridY, dong_x, xet_c);
        hien_list(GridY, dong_x, xet_c);
    }
    /// <summary>
    /// Records a blocker only when its code is exactly 3 for the white side or 1 otherwise. A
    /// blocker with any other code, 4 and 2 included, leaves the cell at 0 and yields no list
    /// entry.
    /// </summary>
    void mang_gia_dinh_acct(int t,int cot,int dong)
    {
        if(IsWhiteSide)
        {
            if(t==3)
            {
                HighlightGrid[cot, dong] = 1;
            }
        }
        else
        {
            if(t==1)
            {
                HighlightGrid[cot, dong] = 3;

            }    
        }
    }
    /// <summary>
    /// Empty reachable squares are recorded on every call; hien_list only needs the stored 1 or 3
    /// to be nonzero.
    /// </summary>
    void mang_gia_dinh_select(int cot, int dong)
    {
        if (IsWhiteSide)
        {
                HighlightGrid[cot, dong] = 1;
        }
        else
        {
                HighlightGrid[cot, dong] = 3;
        }
    }
    /// <summary>
    /// cot is the row and dong the column. Each of the four passes has two loops. The first walks
    /// to the board edge and acts only on the first occupied square. The second walks again from
    /// the rook up to just before that square, or to the edge when the line is empty. With the rook
    /// at row 2 and the first piece up the column at row 6, rows 3 to 5 get select markers and row
    /// 6 goes to acct_i in mode 0.
    /// </summary>
    void xet(int cot, int dong, int v)
    {
        bool da_dau = false;
        int dauve = cot;
        int dem = 0;
        // Rows run up to 9; the loop keeps going after the first hit, but dem keeps later pieces
        // from acting.
        while (dauve < 9)
        {
            dauve += 1;
            int n = mang_crip.bb[dauve, dong];
            if (n != 0)
            {
                dem++;
                if (dem == 1)
                {
                    vt_tren = dauve;
                    da_dau = true;
                    {
                        switch (v)
                        {
                            case 0:
                                {
                                    acct_i(n, dong, dauve);
                                }
                                break;
                            case 1:
                                {
                                    chieu_fx(n);
                                }
                                break;
                            case 2:
                                {
                                    chieu_fx2(n);
                                }
                                break;
                            case 3:
                                {
                                    mang_gia_dinh_acct(n, dauve, dong);
                                }
                                break;
                        }
                    }
                }
            }
        }
        if (da_dau == true)
        {
            int dauve1 = cot;
            // Stops one short of the blocker, so the blocker's square never gets a select marker
            // or a select mark.
            while (dauve1 < vt_tren - 1)
            {
                dauve1 += 1;
                if (v == 0) { Instantiate(select, new Vector3(dong, dauve1, 0), Quaternion.identity); }
                if(v==3)
                {
                    mang_gia_dinh_select(dauve1, dong);
                }
            }
        }
        else
        {
            int dauve2 = cot;
            // No blocker, so every row above the rook up to row 9 is reachable.
            while (dauve2 < 9)
            {
                dauve2 += 1;
                if (v == 0) { Instantiate(select, new Vector3(dong, dauve2, 0), Quaternion.identity); }
                if (v == 3)
                {
                    mang_gia_dinh_select(dauve2, dong);
                }
            }
        }

        bool da_cuoi = false;
        dauve = cot;
        int dem2 = 0;
        // Downward pass toward row 0, the mirror of the upward one.
        while (dauve > 0)
        {
            dauve -= 1;
            int n = mang_crip.bb[dauve, dong];
            if (n != 0)
            {
                dem2++;
                if (dem2 == 1)
                {
                    vt_duoi = dauve;
                    da_cuoi = true;
                    {
                        switch (v)
                        {
                            case 0:
                                {
                                    acct_i(n, dong, dauve);
                                }
                                break;
                            case 1:
                                {
                                    chieu_fx(n);
                                }
                                break;
                            case 2:
                                {
                                    chieu_fx2(n);
                                }
                                break;
                            case 3:
                                {
                                    mang_gia_dinh_acct(n, dauve, dong);
                                }
                                break;
                        }
                    }
                }
            }
        }
        if (da_cuoi == true)
        {
            dauve = cot;
            while (dauve > vt_duoi + 1)
            {
                dauve -= 1;
                if (v == 0) { Instantiate(select, new Vector3(dong, dauve, 0), Quaternion.identity); }
                if (v == 3)
                {
                    mang_gia_dinh_select(dauve, dong);
                }
            }
        }
        else
        {
            dauve = cot;
            while (dauve > 0)
            {
                dauve -= 1;
                if (v == 0) { Instantiate(select, new Vector3(dong, dauve, 0), Quaternion.identity); }
                if (v == 3)
                {
                    mang_gia_dinh_select(dauve, dong);
                }
            }
        }

        bool da_phai = false;
        dauve = dong;
        int dem3 = 0;
        // Columns stop at 8, one below the row limit, because the board has 9 columns.
        while (dauve < 8)
        {
            dauve += 1;
            // The row is fixed and the column varies here, so the marker vectors below use (dauve,
            // cot), since x is the column.
            int n = mang_crip.bb[cot, dauve];
            if (n != 0)
            {
                dem3++;
                if (dem3 == 1)
                {
                    vt_phai = dauve;
                    da_phai = true;
                    {
                        switch (v)
                        {
                            case 0:
                                {
                                    acct_i(n, dauve, cot);
                                }
                                break;
                            case 1:
                                {
                                    chieu_fx(n);
                                }
                                break;
                            case 2:
                                {
                                    chieu_fx2(n);
                                }
                                break;
                            case 3:
                                {
                                    mang_gia_dinh_acct(n, cot, dauve);
                                }
                                break;
                        }
                    }
                }
            }
        }

        if (da_phai == true)
        {
            dauve = dong;
            while (dauve < vt_phai - 1)
            {
                dauve += 1;
                if (v == 0) { Instantiate(select, new Vector3(dauve, cot, 0), Quaternion.identity); }
                if (v == 3)
                {
                    mang_gia_dinh_select(cot, dauve);
                }
            }
        }
        else
        {
            dauve = dong;
            while (dauve < 8)
            {
                dauve += 1;
                if (v == 0) { Instantiate(select, new Vector3(dauve, cot, 0), Quaternion.identity); }
                if (v == 3)
                {
                    mang_gia_dinh_select(cot, dauve);
                }
            }
        }
        bool da_trai = false;
        dauve = dong;
        int dem4 = 0;
        // Leftward pass toward column 0, the mirror of the rightward one.
        while (dauve > 0)
        {
            dauve -= 1;
            int n = mang_crip.bb[cot, dauve];
            if (n != 0)
            {
                dem4++;
                if (dem4 == 1)
                {
                    vt_trai = dauve;
                    da_trai = true;
                    {
                        switch (v)
                        {
                            case 0:
                                {
                                    acct_i(n, dauve, cot);
                                }
                                break;
                            case 1:
                                {
                                    chieu_fx(n);
                                }
                                break;
                            case 2:
                                {
                                    chieu_fx2(n);
                                }
                                break;
                            case 3:
                                {
                                    mang_gia_dinh_acct(n, cot, dauve);
                                }
                                break;
                        }
                    }
                }
            }
        }
        if (da_trai == true)
        {
            dauve = dong;
            while (dauve > vt_trai + 1)
            {
                dauve -= 1;
                if (v == 0) { Instantiate(select, new Vector3(dauve, cot, 0), Quaternion.identity); }
                if (v == 3)
                {
                    mang_gia_dinh_select(cot, dauve);
                }
            }
        }
        else
        {
            dauve = dong;
            while (dauve > 0)
            {
                dauve -= 1;
                if (v == 0) { Instantiate(select, new Vector3(dauve, cot, 0), Quaternion.identity); }
                if (v == 3)
                {
                    mang_gia_dinh_select(cot, dauve);
                }
            }
        }
    }
}
