/*
 * Handles card top-up, invite rewards and coin-to-card exchange for the PlayerInfo user. Mang
 * holds the selected option: the three click methods set it, and Start sets a default. thanhtoanvv
 * posts it with the pin and serial fields, and the reply is read as balance,message. goithieu
 * opens a Facebook app request, and AppInviteCallback rewards 10 coins for each recipient id not
 * already stored in PlayerPrefs. doithe checks the server balance before opening the exchange
 * panel; dongydoi posts the exchange, and delay_tieptucdoi then either refreshes the confirmation
 * or closes the panel.
 */
using Facebook.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class napcoins_s : MonoBehaviour
{
	public string Mang;
	public InputField pin;
	public InputField seri;
	public bl_SaveInfo SaveInfo;
	public Text textthongbao;
	/// <summary>
	/// False while Savegnaptien waits for its reply.
	/// </summary>
	bool cho_phep;


	public Image viettel_cheat;
	public Image vina_cheat;
	public Image mobi_cheat;

	public Text xac_nhan;
	public Text coins_update;
	// Use this for initialization
	void Start(){
	cho_phep = true;
		if(GameObject.Find("PlayerInfo")!=null){
			SaveInfo=GameObject.Find("PlayerInfo").GetComponent<bl_SaveInfo>();
			string usename = SaveInfo.m_UserName;
			StartCoroutine(getcoins(usename));
		}else{
			Debug.LogWarning ("Please Login Before open this scene");
		}
		// The default lets a payment sent before any click still carry a Mang value.
		Mang = "VINA";
	}

	public void nap_animation_fx(){
	}

	public void mobi_click(){
		Mang = "MOBI";
	}
	public void viettel_click(){
		Mang="VIETEL";
	}
	public void vina_click(){
		Mang = "VINA";
	}
	public void thanhtoanvv(){
		// Both fields must be non-empty; otherwise the click does nothing.
		if (pin.text != string.Empty&&seri.text!=string.Empty) {
			StartCoroutine (Savegnaptien(Mang,SaveInfo.m_UserName,pin.text,seri.text));
		}
	}
	public void goithieu(){
		// With no recipient list, the SDK dialog lets the player pick friends, and the result goes
		// to AppInviteCallback.
		FB.AppRequest(
			"Play Game",
			null,
			null,
			null,
			0,
			string.Empty,
			"Cờ Tướng",
			AppInviteCallback
		); 
	}

	private void AppInviteCallback (IAppRequestResult result) {
		// Errors and cancelled dialogs grant nothing.
		if (result.Error == null && !result.Cancelled) {
			// saveidk is a comma-joined string of every id invited from this device. An id counts
			// as already invited if it appears anywhere in it as a substring.
			string oldmsg = PlayerPrefs.GetString("saveidk");
			string[] ds_moi = result.ResultDictionary["to"].ToString().Split(',');
			int da_moi =0;
			for(int i=0;i< ds_moi.Length;i++){
				if(oldmsg.Contains(ds_moi[i])){
					da_moi = da_moi + 1;
				}
			}
			// The ids are appended after counting, so this dialog's ids only affect later invites.
			string luu_moi = oldmsg + ","+ result.ResultDictionary["to"].ToString();
			PlayerPrefs.SetString("saveidk",luu_moi);
			// For example, 3 recipients with 1 already stored gives 2 new ones, so congcoins
			// receives "20".
			int nguoi_moi = ds_moi.Length-da_moi;
			StartCoroutine(congcoins(SaveInfo.m_UserName,(nguoi_moi*10).ToString()));
		}
	}
		

	public void doithe(){
		if(GameObject.Find("PlayerInfo")!=null){
			SaveInfo=GameObject.Find("PlayerInfo").GetComponent<bl_SaveInfo>();
			string usename = SaveInfo.m_UserName;
			StartCoroutine (doithe_up(usename));
		}else{
			Debug.LogWarning ("Please Login Before open this scene");
		}
	}

	/// <summary>
	/// Hides the thongbao element two seconds later. Each path in this class that shows thongbao
	/// starts this.
	/// </summary>
	IEnumerator an_tt(){
		yield return new WaitForSeconds (2f);
		DoozyUI.UIManager.HideUiElement ("thongbao", "Example 1 - SimpleScene");
	}


	/// <summary>
	/// Sends the card details along with an empty napthe field.
	/// </summary>
	IEnumerator Savegnaptien(string mang,string user,string pin,string seri){
		WWWForm mForm = new WWWForm();
		mForm.AddField("chonmang", mang);
		mForm.AddField("txtuser", user);
		mForm.AddField("txtpin", pin);
		mForm.AddField("txtseri", seri);
		mForm.AddField ("napthe", string.Empty);
		WWW www = new WWW("http://gameserver.example/transaction3.php", mForm);
		Debug.Log ("Processing...");
		bl_LoadingEffect.Loading = true;
		cho_phep = false;
		yield return www;
		bl_LoadingEffect.Loading = false;
		cho_phep = true;
		Debug.Log(www.text);

		DoozyUI.UIManager.ShowUiElement ("thongbao", "Example 1 - SimpleScene");
		string result = www.text;
		// Index 1 needs at least one comma in the reply.
		textthongbao.text = result.Split (','    ) [1];
		StartCoroutine (an_tt());
		coins_update.text = result.Split(',')[0];
	}


	/// <summary>
	/// Posts the reward as txtxu; the first field of the reply replaces the balance label.
	/// </summary>
	IEnumerator congcoins(string usename, string diem){
		WWWForm mForm = new WWWForm();
		mForm.AddField("txtuser", usename);
		mForm.AddField ("txtxu", diem);
		WWW www = new WWW("http://gameserver.example/congpoint.php", mForm);
		bl_LoadingEffect.Loading = true;
		yield return www;
		bl_LoadingEffect.Loading = false;
		string result = www.text;
		coins_update.text = result.Split(',')[0];
	}
	IEnumerator getcoins(string usename){
		WWWForm mForm = new WWWForm();
		mForm.AddField("name", usename);
		WWW www = new WWW("http://gameserver.example/getinfo3.php", mForm);
		yield return www;
		string result = www.text;
	}

	/// <summary>
	/// Reads the balance from the second comma field. For example, 25000 opens doithe with 5000
	/// remaining, while exactly 20000 counts as too few because the test is strictly greater.
	/// </summary>
	IEnumerator doithe_up(string usename){
		WWWForm mForm = new WWWForm();
		mForm.AddField("name", usename);
		WWW www = new WWW("http://gameserver.example/getinfo3.php", mForm);
		bl_LoadingEffect.Loading = true;
		yield return www;
		bl_LoadingEffect.Loading = false;
		string result = www.text;
		string text_coins  = result.Split(',')[1];
		int coins_int = System.Int32.Parse(text_coins);
		int coins_Co_dc = coins_int - 20000;
		if(coins_int>20000){
			DoozyUI.UIManager.ShowUiElement ("doithe", "Example 1 - SimpleScene");
			DoozyUI.UIManager.HideUiElement ("tygia", "Example 1 - SimpleScene");
			xac_nhan.text="Bạn có: "+coins_int+"\nĐổi 20000 coins\nCòn Lại: "+coins_Co_dc+" coins";
		}else{
			DoozyUI.UIManager.ShowUiElement ("thongbao", "Example 1 - SimpleScene");
			StartCoroutine (an_tt());
			textthongbao.text="Bạn không đủ coins để đổi";
		}
	}

	/// <summary>
	/// Uses the current Mang and the fixed 20000 price.
	/// </summary>
	public void dongydoi(){
		StartCoroutine(rutpoint(SaveInfo.m_UserName,20000,Mang));
	}

	/// <summary>
	/// Shows the reply message, updates the balance, then passes the first field to
	/// delay_tieptucdoi for the next check.
	/// </summary>
	IEnumerator rutpoint(string usename,int soponit,string mang){
		WWWForm mForm = new WWWForm();
		mForm.AddField("name", usename);
		mForm.AddField("sopoint", soponit);
		mForm.AddField("thecao", mang);
		WWW www = new WWW("http://gameserver.example/rutpoint3.php", mForm);
		Debug.Log ("Processing...");
		bl_LoadingEffect.Loading = true;
		yield return www;
		bl_LoadingEffect.Loading = false;
		DoozyUI.UIManager.ShowUiElement ("thongbao", "Example 1 - SimpleScene");
		StartCoroutine (an_tt());
		string result = www.text;
		textthongbao.text = result.Split (','    ) [1];
		coins_update.text = result.Split(',')[0];
		string text_coins  = result.Split(',')[0];
		StartCoroutine (delay_tieptucdoi (text_coins));
	}
	/// <summary>
	/// After the two-second message, re-checks the new balance. Above 20000 it refreshes the
	/// confirmation text; otherwise it closes doithe, reopens tygia and shows the notice. For
	/// example, 45000 left shows 25000 remaining. Int32.Parse throws if the field is not a number.
	/// </summary>
	IEnumerator delay_tieptucdoi(string text_coins){
		yield return new WaitForSeconds (2f);
		int coins_int = System.Int32.Parse(text_coins);
		int coins_Co_dc = coins_int - 20000;
		if(coins_int>20000){
			xac_nhan.text="Bạn có: "+coins_int+"\nĐổi 20000 coins\nCòn Lại: "+coins_Co_dc+" coins";
		}else{
			DoozyUI.UIManager.HideUiElement ("doithe", "Example 1 - SimpleScene");
			DoozyUI.UIManager.ShowUiElement ("thongbao", "Example 1 - SimpleScene");
			DoozyUI.UIManager.ShowUiElement ("tygia", "Example 1 - SimpleScene");
			textthongbao.text="Bạn không đủ coins để tiếp tục đổi";
			StartCoroutine (an_tt());
		}
	}
}
