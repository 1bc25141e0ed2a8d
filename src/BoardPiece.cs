/*
 * Finds one-step diagonal moves for a piece held to columns 3–5 and three rows at its side's end
 * of a 10×9 grid, read as mang_crip.bb[row, column] from world y and x; the piece writes 1 there
 * for the home side and 3 otherwise. xet_select_ht runs the four diagonal checks in a mode: 0
 * spawns select or acct markers, 2 may call main_cf.chieu_no_ef, and 3 fills Highlights, which
 * hien_list turns into list_cang strings for add_to_main.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class BoardPiece : MonoBehaviour {

	/// <summary>
	/// The row and column used by xet_select_ht come from these cached fields, so get_vt_hientai
	/// must run after the piece moves, or moves are computed from the old cell.
	/// </summary>
	public int dong_x;		// biến này dòng x
	public int GridY;		// cột y
	public GameObject select;
	public GameObject acct;
	private int vt_tren;
	private int vt_duoi;
	private int vt_phai;
	private int vt_trai;
	private string ten_quan;
	private mang_crip main_cf;
	private GameObject main_obj;//để get main_manager
	/// <summary>
	/// Indexed [row 0–9, column 0–8]; nonzero entries mark cells reachable in mode 3 and are zeroed
	/// by clearphu once list_cang is built.
	/// </summary>
	public int[,] Highlights=new int[10,9];
	public List<string> list_cang=new List<string>();
	public _2dxFX_Jelly jelly;
	public bool IsLightMode;
	public bool IsHomeSide=true;
	
	void Start () {
		main_obj=GameObject.Find("Main_maneger");
		main_cf=main_obj.GetComponent<mang_crip>();
		ten_quan=transform.name;

		// The cast truncates while the other methods round, so x = 3.99 gives column 3 here but 4
		// in get_vt_hientai.
		dong_x=(int)transform.position.x;
		GridY=(int)transform.position.y;
		
	}

	private IEnumerator jelly_time(){

		if(!IsLightMode){

		if(jelly){
			jelly.enabled=true;
			yield return new WaitForSeconds(6f);
		jelly.enabled=false;
		}

		}else{
			click_light_3d d=GetComponent<click_light_3d>();
			if(d){
				d.tatlua();
				d.rung();
			}

		}
		
	}


	public void bat_jelly(){

		StartCoroutine(jelly_time());

	}

	/// <summary>
	/// Called only for occupied cells; the home side reacts to values above 2 and the other side to
	/// 1 or 2, so cells holding its own side's value get no acct.
	/// </summary>
	private void acct_i(int t,int d,int c){
		if(IsHomeSide){
			if(t>2){
Instantiate(acct,new Vector3(d,c,-0.03f),Quaternion.identity);

			}
			
		} else{
			if(t<=2){
Instantiate(acct,new Vector3(d,c,-0.03f),Quaternion.identity);

			}
		}
		
	}

	private void chieu_fx(int t){
		if(IsHomeSide){
			if(t==4){
			}
		}else{
			if(t==2){
			}
		}
	}

	private void chieu_fx2(int t){

		int dong=Mathf.RoundToInt(transform.position.x);
		int cot=Mathf.RoundToInt(transform.position.y);
		// gt is the value under this piece itself, so the call fires only when a home piece (1)
		// finds a 4, or an other-side piece (3) finds a 2.
		int gt=mang_crip.bb[cot,dong];
		if(IsHomeSide){

			if(gt==1 && t==4){
				main_cf.chieu_no_ef();
			}

		} else{
			if(gt==3 && t==2){
				main_cf.chieu_no_ef();
				}

		}
	}




	public void bo_vt_hientai(){
		int dong=Mathf.RoundToInt(transform.position.x);
		int cot=Mathf.RoundToInt(transform.position.y);

		mang_crip.bb[cot,dong]=0;
	}

	public void lay_vt_hientai(){

		int dong=Mathf.RoundToInt(transform.position.x);
		int cot=Mathf.RoundToInt(transform.position.y);
		if(IsHomeSide){
			mang_crip.bb[cot,dong]=1;
		} else{
			mang_crip.bb[cot,dong]=3;
		}
		

	}



	/// <summary>
	/// Unlike lay_vt_hientai, this also refreshes dong_x and GridY.
	/// </summary>
	public void get_vt_hientai(){
		dong_x=Mathf.RoundToInt(transform.position.x);
		GridY=Mathf.RoundToInt(transform.position.y);
		if(IsHomeSide){
			mang_crip.bb[GridY,dong_x]=1;
		}else {
			mang_crip.bb[GridY,dong_x]=3;
		}
		
	}



	/// <summary>
	/// Only mode 3 builds the list; a piece named A that can reach row 2, column 4 adds "A,2,4".
	/// </summary>
	private void hien_list(int cot_y,int dong_x,int xet_c){

		if(xet_c==3){
		list_cang.Clear();
		for(int t=0;t<9;t++){
			for(int d=0;d<10;d++){
		if(Highlights[d,t]!=0){
			list_cang.Add(gameObject.name+","+d+","+t);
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
	/// List_tong is not cleared here, so calling this twice adds the same entries twice.
	/// </summary>
	public void add_to_main(){

		main_cf.List_tong.AddRange(list_cang);
	}


	private void clearphu(){
		for(int t=0;t<9;t++){
			for(int d=0;d<10;d++){
				Highlights[d,t]=0;
			}
		}
	}


	public void xet_select_ht(int xet_c){
		xet(GridY,dong_x,xet_c);
		hien_list(GridY,dong_x,xet_c);
	}





	/// <summary>
	/// Only opponent values are marked: 3 for the home side, 1 for the other side.
	/// </summary>
	private void mang_gia_dinh_acct(int t,int cot, int dong){

		if(IsHomeSide){
			if(t==3){
				Highlights[cot,dong]=1;
			}
		}else{
			if(t==1){
				Highlights[cot,dong]=3;
			}
		}
		
	}

	private void mang_gia_dinh_select(int cot,int dong){
		if(IsHomeSide){
			Highlights[cot,dong]=1;
		}else{
			Highlights[cot,dong]=3;
		}
		
	}




	private void xet(int cot,int dong,int xet_chieu){
		tren_x(cot,dong,xet_chieu);
		duoi_x(cot,dong,xet_chieu);
		
	}

	private void tren_x(int cot,int dong,int v){
		int cot1=cot;
		int dong1=dong;
		int cot_max_x;//xac dinh cu len xem den gioi han khi phan tu o
		// Home pieces stay in rows 0–2 and others in rows 7–9; the column checks below keep both
		// sides in columns 3–5.
		if(IsHomeSide){
			cot_max_x=2;
		} else{
			cot_max_x=9;
		}
		// For a home piece at column 3, row 0, only column 4, row 1 passes: column 2 is below 3
		// and row −1 is below 0.
		if(cot1+1<=cot_max_x && dong1+1<=5){//tranh bi mat mang
		int kt=mang_crip.bb[cot1+1,dong1+1];
		
		
		if(kt==0){
			if(v==0){
Instantiate(select,new Vector3(dong1+1,cot1+1,0),Quaternion.identity);
			}if(v==3){
				mang_gia_dinh_select(cot1+1,dong1+1);
			}

		} else {	if( v==0){acct_i(kt,dong1+1,cot1+1);}
			else if(v==1){chieu_fx(kt);}
			else if(v==2){chieu_fx2(kt);}
			else if(v==3){mang_gia_dinh_acct(kt,cot1+1,dong1+1);}
		}
		}

if(cot1+1<=cot_max_x && dong1-1>=3){//tranh bi mat mang
		int kt=mang_crip.bb[cot1+1,dong1-1];
		
		
		if(kt==0){
			
			if(v==0){
Instantiate(select,new Vector3(dong1-1,cot1+1,0),Quaternion.identity);
			}
			if(v==3){
				mang_gia_dinh_select(cot1+1,dong1-1);
			}
		} else {	if( v==0){acct_i(kt,dong1-1,cot1+1);}
			else if(v==1){chieu_fx(kt);}
			else if(v==2){chieu_fx2(kt);}
			else if(v==3){mang_gia_dinh_acct(kt,cot1+1,dong1-1);}
		}
		}
	}




	private void duoi_x(int cot, int dong,int v){
		int cot1=cot;
		int dong1=dong;
		int cot_min_x;
		if(IsHomeSide){
			cot_min_x=0;
		} else{
			cot_min_x=7;
		}
		if(cot1-1>=cot_min_x&& dong1+1<=5){//tranh bi mat mang
		int kt=mang_crip.bb[cot1-1,dong1+1];

		if(kt==0){
			if(v==0){
Instantiate(select,new Vector3(dong1+1,cot1-1,0),Quaternion.identity);
			}
			if(v==3){
				mang_gia_dinh_select(cot1-1,dong1+1);
			}
		} else {	if( v==0){acct_i(kt,dong1+1,cot1-1);}
			else if(v==1){chieu_fx(kt);}
			else if(v==2){chieu_fx2(kt);}
			else if(v==3){mang_gia_dinh_acct(kt,cot1-1,dong1+1);}
		}
		}
		if(cot1-1>=cot_min_x && dong1-1>=3){//tranh bi mat mang
		int kt=mang_crip.bb[cot1-1,dong1-1];

		if(kt==0){
			if(v==0){
Instantiate(select,new Vector3(dong1-1,cot1-1,0),Quaternion.identity);
			}
			if(v==3){
				mang_gia_dinh_select(cot1-1,dong1-1);
			}

		} else {	if( v==0){acct_i(kt,dong1-1,cot1-1);}
			else if(v==1){chieu_fx(kt);}
			else if(v==2){chieu_fx2(kt);}
			else if(v==3){mang_gia_dinh_acct(kt,cot1-1,dong1-1);}
		}
		}
}


}
