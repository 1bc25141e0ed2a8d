/*
 * Computes the moves of a board piece that slides over empty squares in the four straight
 * directions and, past exactly one intervening piece, reaches the next piece beyond it. The board
 * is the static mang_crip.bb, indexed [row y, column x] over 10 rows and 9 columns, and this piece
 * writes its own cell as 1 when ben_do is set and 3 otherwise. xet walks the four lines and,
 * depending on its mode, spawns markers, plays an effect, notifies mang_crip or fills the scratch
 * grid phu, which hien_list turns into strings for add_to_main. bo_vt_hientai clears the piece's
 * cell before a move, and lay_vt_hientai or get_vt_hientai write the new one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class phao : MonoBehaviour
{
    public int dong_x;
    public int cot_y;
    public bool ben_do = true;
    /// <summary>
    /// Scratch grid in the same [row, column] layout as mang_crip.bb; xet mode 3 writes 1 or 3 into
    /// reachable cells, and hien_list reads them and then zeroes the grid.
    /// </summary>
    public int[,] phu = new int[10, 9];
     /// <summary>
     /// Entries are "name,row,column" strings built by hien_list.
     /// </summary>
     public List<string> list_cang = new List<string>();
    public GameObject select;
    public GameObject acct;
    /// <summary>
    /// Row or column of the first piece met in each direction, set only when xet finds one.
    /// </summary>
    int vt_tren;
    int vt_duoi;
    int vt_phai;
    int vt_trai;
    mang_crip main_cf;
    GameObject main_obj;
    string ten_quan;
    public _2dxFX_Lightning light_all;
    public _2dxFX_Jelly jelly;
    public bool d3;
    // Start is called before the first frame update
    void Start()
    {
       main_obj = GameObject.Find("Main_maneger");
     main_cf= main_obj.GetComponent<mang_crip>();
     ten_quan =  transform.name;
       // Start truncates with a cast while get_vt_hientai rounds; xet_select_ht uses these stored
       // values, so they must be refreshed after the piece moves.
       dong_x = (int)transform.position.x;
        cot_y = (int)transform.position.y;
    }
    /// <summary>
    /// In 2D, turns jelly off and shows lightning for six seconds; in 3D, switches the
    /// click_light_3d fire on and then off. If light_all or click_light_3d is missing, the
    /// coroutine ends at once.
    /// </summary>
    IEnumerator insantiarighttime()
    {
      if(!d3){
        if(jelly ){
             jelly.enabled = false;
        }
      if ( light_all)
       {
            light_all.enabled = true;
           
            yield return new WaitForSeconds(6f);
            light_all.enabled = false;
        }
      } else {
          click_light_3d cl = GetComponent<click_light_3d>();
        if(cl ){
               
            cl.batlua();
            yield return new WaitForSeconds(6f);
            cl.tatlua();
        }
      }
         }
          /// <summary>
          /// Counterpart of insantiarighttime: in 2D it hides lightning and shows jelly for six
          /// seconds; in 3D it stops the fire and calls rung, with no wait.
          /// </summary>
          IEnumerator jelly_time()
    {
       if(!d3){
        if(light_all){
            light_all.enabled = false;
        }
      if ( jelly)
       {
             jelly.enabled = true;
           
            yield return new WaitForSeconds(6f);
            jelly.enabled = false;
        }
       } else {
           click_light_3d cl = GetComponent<click_light_3d>();
        if(cl ){
                cl.tatlua();
            cl.rung();
            
        }
       }
    }
    public void bat_jelly(){
        StartCoroutine(jelly_time());
    }
    /// <summary>
    /// Splits piece values at 2: for ben_do a marker appears only on values above 2, otherwise only
    /// on values 1 or 2, matching the 1 and 3 this class writes for each side.
    /// </summary>
    void acct_i(int t ,int d ,int c ){
      if(ben_do){
            if (t > 2)
            {
                Instantiate(acct, new Vector3(d, c, -0.03f), Quaternion.identity);
            }
      } else {
        if (t <= 2)
            {
                Instantiate(acct, new Vector3(d, c, -0.03f), Quaternion.identity);
            }
      }
    }
/// <summary>
/// Plays the lightning effect only when the reached piece has value 4 for ben_do, or 2 for the
/// other side.
/// </summary>
void chieu_fx(int t ){
    if(ben_do){
        if (t == 4){StartCoroutine(insantiarighttime());}
    } else {
         if (t == 2){StartCoroutine(insantiarighttime());}
    }
}
/// <summary>
/// Reads this piece's own current cell rather than ben_do alone, so chieu_no_ef is called only when
/// that cell holds 1 and the target is 4, or holds 3 and the target is 2.
/// </summary>
void chieu_fx2(int t ){
    int px = Mathf.RoundToInt(transform.position.x);
        int py = Mathf.RoundToInt(transform.position.y);
        int piece = mang_crip.bb[py, px];
    if(ben_do){
        if ((piece == 1) && t == 4)
            {
                main_cf.chieu_no_ef();
            }
    } else {
         if ((piece == 3) && t == 2)
            {
                main_cf.chieu_no_ef();
            }
    }
}
/// <summary>
/// Call before moving so the old cell reads empty; lay_vt_hientai or get_vt_hientai then writes the
/// new one.
/// </summary>
public void bo_vt_hientai(){
     int px = Mathf.RoundToInt(transform.position.x);
        int py = Mathf.RoundToInt(transform.position.y);
        mang_crip.bb[py, px] = 0;
}
/// <summary>
/// Same write as get_vt_hientai, but leaves dong_x and cot_y unchanged.
/// </summary>
public void lay_vt_hientai(){
    int px = Mathf.RoundToInt(transform.position.x);
        int py = Mathf.RoundToInt(transform.position.y);
        if(ben_do){
        mang_crip.bb[py, px] = 1;
        } else {
        mang_crip.bb[py, px] = 3;    
        }
}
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
    /// Acts only in mode 3. It lists every non-zero phu cell column by column and then zeroes phu
    /// so the next call starts clean. For a piece named P with reachable cells at row 3, column 1
    /// and row 7, column 1, the list becomes "P,3,1" and "P,7,1".
    /// </summary>
    void hien_list(int cot_y,int dong_x,int xet_c){
              if(xet_c == 3){
                  list_cang.Clear();
                  for (int n = 0; n < 9; n++)
            {
                for (int m = 0; m < 10; m++)
                {
                    if (phu[m, n] != 0)
                    {
                        list_cang.Add(name+","+m.ToString() + "," + n.ToString());
                    }
                }
            }
            clearphu();
              }       
    }
    public void clear_list(){
        list_cang.Clear();
        clearphu();
    }
    /// <summary>
    /// AddRange appends without removing duplicates, so calling this twice for the same list adds
    /// every entry twice.
    /// </summary>
    public void add_to_main(){
        main_cf.List_tong.AddRange(list_cang);
    }
    
    void clearphu(){
        for (int n = 0; n < 9; n++)
            {
                for (int m = 0; m < 10; m++)
                {
                    phu[m, n] = 0;
                }
            }
    }
    /// <summary>
    /// Modes for xet_c: 0 spawns markers, 1 plays the lightning effect, 2 may call chieu_no_ef, and
    /// 3 rebuilds list_cang; modes 0 to 2 leave list_cang as it was.
    /// </summary>
    public void xet_select_ht(int xet_c){
         xet(cot_y, dong_x, xet_c);
         hien_list(cot_y,dong_x,xet_c);
    }
    /// <summary>
    /// Marks a reached piece in phu with 1 for ben_do when its value is 3, or with 3 for the other
    /// side when its value is 1; values 4 and 2 are not marked here, unlike in acct_i.
    /// </summary>
    void mang_gia_dinh_acct(int t,int cot,int dong)
    {
           if(ben_do){
            if (t == 3)
            {
                phu[cot, dong] = 1;
            }
           } else {
            if (t == 1)
            {
                phu[cot, dong] = 3;
            }
           }
         }

    void mang_gia_dinh_select(int cot,int dong){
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
    /// cot is the row and dong the column. In each direction the method finds the nearest piece,
    /// treats the empty cells before it as moves, then takes the first piece beyond it as the
    /// single target for the mode switch. Example: from row 2, column 1, with pieces at rows 4 and
    /// 7 of that column, going up gives row 3 as a move and row 7 as the target; with no piece
    /// above, rows 3 to 9 are all moves.
    /// </summary>
    void xet(int cot,int dong,int v)
    {
        bool xet = false;
        int phu_cot = cot;
        int dem_acc = 0;
        // Scans every cell up to row 9 but records only the first occupied one in vt_tren.
        while ((phu_cot < 9) )
        {
            phu_cot++;
            int lap = mang_crip.bb[phu_cot, dong];
            if (lap != 0)
            {
                dem_acc++;
                if (dem_acc == 1)
                {
                    vt_tren = phu_cot;
                    xet = true;
                }
               

            }

        }
          if (xet)
        {
            int phu_giua = cot;
            int phu_sau = vt_tren;
            // Covers the cells strictly between this piece and the first piece upward; the first
            // piece's own cell is not a move.
            while (phu_giua < (vt_tren-1))
            {
                phu_giua++;
               if(v == 0){
                Instantiate(select, new Vector3(dong, phu_giua, 0f), Quaternion.identity);
               }
               if(v == 3){mang_gia_dinh_select(phu_giua,dong);}
            }
            int dem_acc2 = 0;
            // Only the first occupied cell past vt_tren is acted on; any further pieces are
            // counted and ignored.
            while (phu_sau < 9)
            {
                phu_sau++;
                int lap = mang_crip.bb[phu_sau, dong];
                if (lap != 0)
                {
                    dem_acc2++;
                    if (dem_acc2 == 1)
                    {
                        switch (v)
                        {
                            case 0:
                                // acct_i places the marker with the column as x and the row as y.
                                acct_i(lap, dong, phu_sau);
                                break;
                            case 1:
                                chieu_fx(lap);
                                break;
                            case 2:
                                chieu_fx2(lap);
                                break;
                            case 3:
                                mang_gia_dinh_acct(lap, phu_sau, dong);
                                break;
                        }

                    }
                   
                }

            }
        }
          else
            {
                // No piece above: every cell up to the top row is a move, and there is no target.
                phu_cot = cot;
                while ((phu_cot < 9))
                {
                    phu_cot++;
                    if(v == 0){
                    Instantiate(select, new Vector3(dong, phu_cot, 0f), Quaternion.identity);
                    }
                     if(v == 3){mang_gia_dinh_select(phu_cot,dong);}
                }
            }
         bool xet2 = false;
        int phu_cot2 = cot;
        int dem_acc32 = 0;
        // The downward pass mirrors the upward one toward row 0, with vt_duoi as the first piece
        // found.
        while ((phu_cot2 > 0) )
        {
            phu_cot2--;
            int lap2 = mang_crip.bb[phu_cot2, dong];
            if (lap2 != 0)
            {
                dem_acc32++;
                if (dem_acc32 == 1)
                {
                    vt_duoi = phu_cot2;
                    xet2 = true;
                }
               

            }

        }
       
        if (xet2)
        {
            phu_cot2 = cot;
            
            int phu_sau = vt_duoi;
            while (phu_cot2 > (vt_duoi+1))
            {
                phu_cot2--;
                if(v == 0){
                Instantiate(select, new Vector3(dong, phu_cot2, 0f), Quaternion.identity);
                }
                 if(v == 3){mang_gia_dinh_select(phu_cot2,dong);}
            }
             int dem_acc2 = 0;
            while ((phu_sau > 0) )
            {
                phu_sau--;
                int lap = mang_crip.bb[phu_sau, dong];
                if (lap != 0)
                {
                    dem_acc2++;
                    if (dem_acc2 == 1)
                    {
                        switch (v)
                        {
                            case 0:
                                acct_i(lap, dong, phu_sau);
                                break;
                            case 1:
                                chieu_fx(lap);
                                break;
                            case 2:
                                chieu_fx2(lap);
                                break;
                            case 3:
                                mang_gia_dinh_acct(lap, phu_sau, dong);
                                break;
                        }

                    }
                   
                }

            }
        }
    
            else
            {
                phu_cot2 = cot;
                while ((phu_cot2 > 0))
                {
                    phu_cot2--;
                     if(v == 0){
                    Instantiate(select, new Vector3(dong, phu_cot2, 0f), Quaternion.identity);
                     }
                      if(v == 3){mang_gia_dinh_select(phu_cot2,dong);}
                }
            }
        bool xet3 = false;
        int phu_dong = dong;
        int dem_acc3 = 0;
        // The rightward pass runs along the row up to column 8, the last of 9 columns.
        while ((phu_dong < 8) )
        {
            phu_dong++;
            int lap3 = mang_crip.bb[cot, phu_dong];
            if (lap3 != 0)
            {
                dem_acc3++;
                if (dem_acc3 == 1)
                {
                    vt_phai = phu_dong;
                    xet3 = true;
                }
               

            }

        }
         if (xet3)
        {
            phu_dong = dong;
           
            int phu_sau = vt_phai;
            while (phu_dong < (vt_phai-1))
            {
                phu_dong++;
                if(v == 0){
                Instantiate(select, new Vector3(phu_dong, cot, 0f), Quaternion.identity);
                }
                if(v == 3){mang_gia_dinh_select(cot,phu_dong);}
                
               
            }
             int dem_acc2 = 0;
            while ((phu_sau < 8) )
            {
                phu_sau++;
                // The row-wise passes index bb[cot, column], and mode 3 passes cot first so phu
                // keeps its [row, column] order.
                int lap = mang_crip.bb[cot, phu_sau];
                if (lap != 0)
                {
                    dem_acc2++;
                    if (dem_acc2 == 1)
                    {
                        switch (v)
                        {
                            case 0:
                                acct_i(lap, phu_sau, cot);
                                break;
                            case 1:
                                chieu_fx(lap);
                                break;
                            case 2:
                                chieu_fx2(lap);
                                break;
                            case 3:
                                mang_gia_dinh_acct(lap, cot, phu_sau);
                                break;
                        }

                    }
                   
                }

            }
            
        }
      
            else
            {
                phu_dong = dong;
                while ((phu_dong < 8) )
                {
                    phu_dong++;
                     if(v == 0){
                    Instantiate(select, new Vector3(phu_dong, cot, 0f), Quaternion.identity);
                     }
                      if(v == 3){mang_gia_dinh_select(cot,phu_dong);}
                  
                }
                
            }
         bool xet4 = false;
        int phu_dong2 = dong;
        int dem_acc4 = 0;
        // The leftward pass runs toward column 0, with vt_trai as the first piece found.
        while ((phu_dong2 > 0) )
        {
            phu_dong2--;
            int lap4 = mang_crip.bb[cot, phu_dong2];
            if (lap4 != 0)
            {
                dem_acc4++;
                if (dem_acc4 == 1)
                {
                    vt_trai = phu_dong2;
                    xet4 = true;
                }
               

            }

        }
       
        if (xet4)
        {
            phu_dong2 = dong;
            
            int phu_sau = vt_trai;
            while (phu_dong2 > (vt_trai+1))
            {
                phu_dong2--;
                 if(v == 0){
                Instantiate(select, new Vector3(phu_dong2, cot, 0f), Quaternion.identity);
                 }
                  if(v == 3){mang_gia_dinh_select(cot,phu_dong2);}
             
               

            }
             int dem_acc2 = 0;
            while ((phu_sau > 0) )
            {
                phu_sau--;
                int lap = mang_crip.bb[cot, phu_sau];
                if (lap != 0)
                {
                    dem_acc2++;
                    if (dem_acc2 == 1)
                    {
                        switch (v)
                        {
                            case 0:
                                acct_i(lap, phu_sau, cot);
                                break;
                            case 1:
                                chieu_fx(lap);
                                break;
                            case 2:
                                chieu_fx2(lap);
                                break;
                            case 3:
                                mang_gia_dinh_acct(lap, cot, phu_sau);
                                break;
                        }

                    }
                   
                }

            }
           
        }
      
           
            else
            {
                // No piece to the left: every cell down to column 0 is a move.
                phu_dong2 = dong;
               
                while ((phu_dong2 > 0) )
                {
                    phu_dong2--;
                     if(v == 0){
                    Instantiate(select, new Vector3(phu_dong2, cot, 0f), Quaternion.identity);
                     }
                      if(v == 3){mang_gia_dinh_select(cot,phu_dong2);}
                   
                }
                
            }


        






    }


}
