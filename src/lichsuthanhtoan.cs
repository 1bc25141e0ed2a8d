/*
 * Shows a history text fetched from the server. Start finds PlayerInfo, keeps its bl_SaveInfo and
 * requests the record for that user name, and lichsu_click repeats the request on demand. The
 * reply body goes into lichsu_txt unparsed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class lichsuthanhtoan : MonoBehaviour {
	public bl_SaveInfo SaveInfo;
	public Text lichsu_txt;

	void Start(){
		if(GameObject.Find("PlayerInfo")!=null){
			SaveInfo=GameObject.Find("PlayerInfo").GetComponent<bl_SaveInfo>();
			string usename = SaveInfo.m_UserName ;
			StartCoroutine(lichsu(usename));
		}else{
			Debug.LogWarning ("Please Login Before open this scene");
		}
	}
	/// <summary>
	/// Relies on SaveInfo having been set, either by Start or in the scene.
	/// </summary>
	public void lichsu_click(){
		StartCoroutine(lichsu(SaveInfo.m_UserName));
	}


	void Update () {
		
	}
	public void trove(){

		Application.LoadLevel ("DemoWorker-Scene");
	}

	IEnumerator lichsu(string usename){
		WWWForm mForm = new WWWForm();
		mForm.AddField("name", usename);
		WWW www = new WWW("http://gameserver.example/lichsuthanhtoan3.php", mForm);
		yield return www;
		lichsu_txt.text=www.text;
	}
}
