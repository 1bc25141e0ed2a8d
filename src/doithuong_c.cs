/*
 * Drives a coin-withdrawal screen. On Start it finds the PlayerInfo object, keeps its bl_SaveInfo,
 * seeds coin from its Score and asks the server for the balance shown in coins_main. Each of
 * vinarut, viettelrut and mobirut checks coin against the fixed 20000 price, stores its own name
 * in mang, opens the confirmation panel with the projected remainder and enables only its own
 * highlight image. rutcoins then posts the user name, 20000 and mang, and rutpoint reads the reply
 * as balance,message. The cho_phep flag blocks new selections and posts while a withdrawal request
 * is waiting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class doithuong_c : MonoBehaviour
{
	/// <summary>
	/// Replaced in Start from PlayerInfo when that object exists; otherwise it keeps whatever was
	/// assigned in the scene.
	/// </summary>
	public bl_SaveInfo SaveInfo;
	/// <summary>
	/// Balance used for the 20000 test. It is set from SaveInfo.Score in Start, by napcoins_x, and
	/// again inside each selection method once the test passes.
	/// </summary>
	public int coin;
	public Text rutcoins_text;
	/// <summary>
	/// Sent as the thecao field. It changes only when a selection passes the coin test, so a failed
	/// selection leaves the earlier value in place.
	/// </summary>
	public string mang;
	public GameObject thongbaorutsm;
	public GameObject errott;
	public Text thongbaott;
	public Text coins_main;
	/// <summary>
	/// False only while rutpoint waits for its reply.
	/// </summary>
	bool cho_phep;


	public Image viettel_cheat;
	public Image vina_cheat;
	public Image mobi_cheat;


	// Use this for initialization
	void Start()
	{
		cho_phep = true;
		thongbaorutsm.SetActive (false);
		errott.SetActive (false);
		// Without PlayerInfo, SaveInfo and coin keep their scene values and no balance request is
		// made.
		if(GameObject.Find("PlayerInfo")!=null){
			SaveInfo=GameObject.Find("PlayerInfo").GetComponent<bl_SaveInfo>();
			string usename = SaveInfo.m_UserName;
			// The server balance only updates the coins_main label; coin itself comes from the
			// local Score on the next line.
			StartCoroutine(getcoins(usename));
			coin = SaveInfo.Score;
		}else{
			Debug.LogWarning ("Please Login Before open this scene");
		}
		// All three highlight images start hidden, and each selection method later turns on just
		// its own.
		mobi_cheat.enabled = false;
		viettel_cheat.enabled = false;
		vina_cheat.enabled = false;
	}
	public void napcons_x(int t){
		coin = t;
	}
	void Update(){


	}

	public void vinarut(){
		if (cho_phep == true) {
			// The test uses coin as it stands, and coin is reloaded from Score only after passing.
			// For example, a Score of 25000 shows a remainder of 5000.
			if (coin >= 20000) {
				mang = "VinaPhone";
				thongbaorutsm.SetActive (true);
				coin = SaveInfo.Score;
				int con_lai = coin - 20000;
				rutcoins_text.text = mang+"\nBạn có: " + coin + " đổi 20000 coins\nCòn Lại: " + con_lai + " coins";
			} else {
				errott.SetActive (true);
				thongbaott.text = "Bạn không đủ coins để đổi";
			}
		}
		// The highlights change even when cho_phep is false or the balance is too low.
		mobi_cheat.enabled = false;
		viettel_cheat.enabled = false;
		vina_cheat.enabled = true;
	}

	public void trove(){

		Application.LoadLevel ("DemoWorker-Scene");
	}


	/// <summary>
	/// Same flow as vinarut, with a different mang value and highlight.
	/// </summary>
	public void viettelrut(){
		if (cho_phep == true) {
			if (coin >= 20000) {
				mang = "Viettel";
				thongbaorutsm.SetActive (true);
				coin = SaveInfo.Score;
				int con_lai = coin - 20000;
				rutcoins_text.text = mang+"\nBạn có: " + coin + " đổi 20000 coins\nCòn Lại: " + con_lai + " coins";
			} else {
				errott.SetActive (true);
				thongbaott.text = "Bạn không đủ coins để đổi";
			}
		}
		mobi_cheat.enabled = false;
		viettel_cheat.enabled = true;
		vina_cheat.enabled = false;
	}
	public void mobirut(){
		if (cho_phep == true) {
			if (coin >= 20000) {
				mang = "Mobifone";
				thongbaorutsm.SetActive (true);
				coin = SaveInfo.Score;
				int con_lai = coin - 20000;
				rutcoins_text.text = mang+"\nBạn có: " + coin + " đổi 20000 coins\nCòn Lại: " + con_lai + " coins";
			} else {
				errott.SetActive (true);
				thongbaott.text = "Bạn không đủ coins để đổi";
			}
		}
		mobi_cheat.enabled = true;
		viettel_cheat.enabled = false;
		vina_cheat.enabled = false;

	}


	/// <summary>
	/// Sends whatever mang currently holds.
	/// </summary>
	public void rutcoins(){
        if (cho_phep == true)
        {
            StartCoroutine(rutpoint(SaveInfo.m_UserName, 20000, mang));
        }
		
	}
	public void taterro(){
		StartCoroutine (tat_rut());
	}
	public void cancelrutcoins(){
		StartCoroutine (cace_rut ());
	}


	/// <summary>
	/// cace_rut, tat_rut and rut each hide one panel after a 0.2 second delay rather than at once.
	/// </summary>
	IEnumerator cace_rut(){
		yield return new WaitForSeconds (0.2f);
		thongbaorutsm.SetActive (false);
	}
	IEnumerator tat_rut(){
		yield return new WaitForSeconds (0.2f);
		errott.SetActive (false);
	}
	IEnumerator rut(){
		yield return new WaitForSeconds (0.2f);
		thongbaorutsm.SetActive (false);
	}




	/// <summary>
	/// Shows the loading effect and clears cho_phep only for the duration of the request. After the
	/// reply it hides the confirmation panel and opens the message panel, whatever the outcome.
	/// </summary>
	IEnumerator rutpoint(string usename,int soponit,string mang){
		WWWForm mForm = new WWWForm();
		mForm.AddField("name", usename);
		mForm.AddField("sopoint", soponit);
		mForm.AddField("thecao", mang);
		WWW www = new WWW("http://gameserver.example/rutpoint3.php", mForm);
		Debug.Log ("Processing...");
		bl_LoadingEffect.Loading = true;
		cho_phep = false;
		yield return www;
		cho_phep = true;
		bl_LoadingEffect.Loading = false;
		StartCoroutine (rut());
		errott.SetActive (true);
		string result = www.text;
		// A reply with no comma shows the network error if there is one, else the raw text. For
		// example, "15000,Done" shows Done as the message and 15000 as the balance.
		if (result.Split (',').Length < 2) {
			thongbaott.text = www.error ?? result;
			yield break;
		}
		thongbaott.text = result.Split (','    ) [1];
		coins_main.text = result.Split(',')[0];
	}

	/// <summary>
	/// Here the balance is the second comma field of the reply; a reply with fewer than two fields
	/// leaves the label unchanged.
	/// </summary>
	IEnumerator getcoins(string usename){
		WWWForm mForm = new WWWForm();
		mForm.AddField("name", usename);
		WWW www = new WWW("http://gameserver.example/getinfo3.php", mForm);
		yield return www;
		string result = www.text;
		if (result.Split(',').Length < 2) yield break;
		coins_main.text = result.Split(',')[1];
	}
}
