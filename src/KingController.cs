/*
 * Works out the moves of a king-type piece on the shared board mang_crip.bb, a 10-row by 9-column
 * array indexed [row, column] from the transform's y and x. get_vt_hientai writes the king's code
 * (2 for the white side, 4 otherwise) into bb and caches its square. xet_select_ht then runs every
 * step check from that cached square, in a mode picked by its argument. Mode 0 spawns select
 * prefabs on empty squares and acct prefabs on opposing pieces. Mode 2 calls chieu_no_ef when a
 * step, or an open column, reaches the other king.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KingController : MonoBehaviour
{
    int vt_tren;
    int vt_duoi;
    int vt_phai;
    int vt_trai;
    string ten_quan;
    mang_crip main_cf;
    /// <summary>
    /// Column (x) of the cached square; Start truncates the position while get_vt_hientai rounds
    /// it, so an x of 2.7 gives 2 after Start but 3 after get_vt_hientai.
    /// </summary>
    public int dong_x;
    public int GridY;

    public GameObject select;
    public GameObject acct;
    public bool IsWhiteSide = true;
    GameObject main_obj;
    public bool Is3D;
    public _2dxFX_Jelly jelly;
    // Start is called before the first frame update
    void Start()
    {
        // GameObject.Find returns null when no object has this name, and the GetComponent call
        // below would then throw.
        main_obj = GameObject.Find("Main_maneger");
        main_cf = main_obj.GetComponent<mang_crip>();
        ten_quan = transform.name;
        dong_x = (int)transform.position.x;
        GridY = (int)transform.position.y;
    }
    /// <summary>
    /// In 2D the jelly effect runs for six seconds, and nothing happens without one assigned; in 3D
    /// both click_light_3d calls run at once with no wait. A second start inside six seconds is cut
    /// short when the first coroutine switches jelly off.
    /// </summary>
    IEnumerator jelly_time()
    {
        if (!Is3D)
        {
            if(jelly)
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
    /// t is a nonzero bb code, d the column and c the row. The white side marks codes above 2 and
    /// the other side codes 1 and 2, so the king's own side gets no acct marker.
    /// </summary>
    void acct_i(int t,int d,int c)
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
    void chieu_fx(int t)
    {
        if (IsWhiteSide)
        {
            if (t == 4)
            {
            }
        }
        else
        {
            if (t == 2)
            {
            }
        }
    }
    public void get_vt_hientai()
    {

        dong_x = Mathf.RoundToInt(transform.position.x);
        GridY = Mathf.RoundToInt(transform.position.y);
        if (IsWhiteSide)
        {

            mang_crip.bb[GridY, dong_x] = 2;
        }
        else
        {
            mang_crip.bb[GridY, dong_x] = 4;
        }
    }
    /// <summary>
    /// Scans from the cached square, so get_vt_hientai must run after the king moves or the scan
    /// starts from the old square.
    /// </summary>
    public void xet_select_ht(int xet_c)
    {
        xet(GridY, dong_x, xet_c);
    }
    void xet(int cot, int dong, int xet_chieu)
    {
       
         tren_x(cot, dong, xet_chieu);
        duoi_x(cot, dong, xet_chieu);
        tren_mat_tuong(cot, dong, xet_chieu);
        duoi_mat_tuong(cot, dong, xet_chieu);

    }
    /// <summary>
    /// Acts only on the other side's king code (4 for white, 2 otherwise); every other piece is
    /// ignored.
    /// </summary>
    void chieu_fx2(int t)
    {
        
        if (IsWhiteSide)
        {
            if (t == 4)
            {
                main_cf.chieu_no_ef();
            }
        }
        else
        {
            if (t == 2)
            {
                main_cf.chieu_no_ef();
            }
        }
    }
    /// <summary>
    /// White side only: walks up the column to row 9 and acts only on the first occupied square, so
    /// any piece in between hides the other king. With the king at row 1, a 4 at row 5 triggers,
    /// but a piece at row 5 and a 4 at row 8 does not.
    /// </summary>
    void tren_mat_tuong(int cot, int dong, int v)
    {
        if(IsWhiteSide)
        {
            int vt_cot = cot;
            int dem = 0;
            while ( vt_cot < 9)
            {
                vt_cot += 1;
                int n = mang_crip.bb[vt_cot, dong];
                if (n != 0)
                {
                    dem++;
                    if (dem == 1)
                    {
                       if(v==2)
                        {
                            chieu_fx2(n);
                        }
                    }
                }
            }
        }
        
    }
    /// <summary>
    /// Mirror for the other side, walking down toward row 0.
    /// </summary>
    void duoi_mat_tuong(int cot, int dong, int v)
    {
        if(!IsWhiteSide)
        {
            int vt_cot = cot;
            int dem = 0;
            while (vt_cot > 0)
            {
                vt_cot -= 1;
                int n = mang_crip.bb[vt_cot, dong];
                if (n != 0)
                {
                    dem++;
                    if (dem == 1)
                    {
                        if (v == 2)
                        {
                            chieu_fx2(n);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Covers the upward step and both sideways steps; duoi_x covers the downward one. Each target
    /// is bounds-checked before bb is read.
    /// </summary>
    void tren_x(int cot, int dong, int v)
    {
        int cot1 = cot;
        int dong1 = dong;
        // Top row the king may reach: 2 for the white side, 9 otherwise.
        int max = IsWhiteSide ? 2 : 9;
        if (cot1 + 1 <= max)
        {
            int kt = mang_crip.bb[cot1 + 1, dong1];
            if (kt == 0)
            {
                if (v == 0) { Instantiate(select, new Vector3(dong1, cot1 + 1, 0), Quaternion.identity); }
                if (v == 3)
                {

                }
            }
            else
            {
                switch (v)
                {
                    case 0:
                        acct_i(kt, dong1, cot1 + 1);
                        break;
                    case 1:
                        chieu_fx(kt);
                        break;
                    case 2:
                        chieu_fx2(kt);
                        break;
                    case 3:
                        break;
                }
            }

        }

        // Columns 3 to 5 bound sideways steps for both sides, so a king on column 5 gets no right
        // step.
        if (dong1 + 1 <= 5)

        {
            int kt = mang_crip.bb[cot1, dong1 + 1];
            if (kt == 0)
            {
                if (v == 0) { Instantiate(select, new Vector3(dong1 + 1, cot1, 0), Quaternion.identity); }
                if (v == 3)
                {

                }
            }
            else
            {
                switch (v)
                {
                    case 0:
                        acct_i(kt, dong1 + 1, cot1); break;
                    case 1:
                        chieu_fx(kt); break;
                    case 2:
                        chieu_fx2(kt); break;
                    case 3:
                        break;
                }
            }

        }
        if (dong1 - 1 >= 3)
        {
            int kt = mang_crip.bb[cot1, dong1 - 1];
            if (kt == 0)
            {
                if (v == 0) { Instantiate(select, new Vector3(dong1 - 1, cot1, 0), Quaternion.identity); }
                if (v == 3)
                {

                }
            }
            else
            {
                switch (v)
                {
                    case 0:
                        acct_i(kt, dong1 - 1, cot1);
                        break;
                    case 1:
                        chieu_fx(kt);
                        break;
                    case 2:
                        chieu_fx2(kt);
                        break;
                    case 3:
                        break;
                }
            }

        }
    }
    void duoi_x(int cot, int dong, int v)
    {
        int cot1 = cot;
        int dong1 = dong;
        // Lowest row: 0 for white, 7 otherwise, so a non-white king on row 7 cannot step down.
        int min = IsWhiteSide ? 0 : 7;
        if (cot1 - 1 >= min)

        {
            int kt = mang_crip.bb[cot1 - 1, dong1];
            if (kt == 0)
            {
                if (v == 0) { Instantiate(select, new Vector3(dong1, cot1 - 1, 0), Quaternion.identity); }
                if (v == 3)
                {

                }
            }
            else
            {
                switch (v)
                {
                    case 0:
                        acct_i(kt, dong1, cot1 - 1);
                        break;
                    case 1:
                        chieu_fx(kt);
                        break;
                    case 2:
                        chieu_fx2(kt);
                        break;
                    case 3:
                        break;
                }
            }
        }
    }
}
