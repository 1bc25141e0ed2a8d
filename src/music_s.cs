/*
 * Streams background music from the server. nhac fetches a count, picks a random clip index below
 * it, downloads that .ogg file and plays it. Update starts nhac again when a clip ends or a count
 * fetch failed, but only while the shared tat_nhac is 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class music_s : MonoBehaviour {
	/// <summary>
	/// Being static, the on/off choice is shared by every music_s instance and persists across
	/// scene loads.
	/// </summary>
	public static int tat_nhac = 0;

	public AudioSource source;
	bool dang_phat = false;
	/// <summary>
	/// Set when a new fetch is due; Update consumes it.
	/// </summary>
	bool tai_lai = false;
	// Use this for initialization
	void Start () {
		source = GetComponent<AudioSource> ();
		StartCoroutine (nhac ());
	}
	public void tat_mo_nhac(){
		switch (tat_nhac) {
		case 0:
			tat_nhac = 1;
			break;
		case 1:
			tat_nhac = 0;
			break;
		}
	}

	IEnumerator nhac(){
		WWW www = new WWW ("http://gameserver.example/num.php");
		yield return www;
		string result = www.text;

		//download
		string[] mSplit = result.Split(',');
		// Offline: Update starts it again a little later.
		if (mSplit.Length < 2) {
			yield return new WaitForSeconds (5f);
			tai_lai = true;
			yield break;
		}
		// For example, a count of 5 picks a clip from 0 to 4, because integer Random.Range
		// excludes its upper bound.
		int so_nhac = System.Int32.Parse (mSplit [1]);
		int clip = Random.Range (0, so_nhac);
		WWW www_nhac = new WWW ("http://gameserver.example/" + clip + ".ogg");

		yield return www_nhac;

		source.clip = www_nhac.GetAudioClip (true, true);
		source.Play ();
		dang_phat = true;
	}
	// Update is called once per frame
	void Update () {
		
		if (tat_nhac == 0) {
			if (dang_phat == true) {
				if ((source.isPlaying == false)&&(source.clip.isReadyToPlay == true)) {
					tai_lai = true;
					dang_phat = false;
				}
			}
			if (tai_lai == true) {
				StartCoroutine (nhac ());
				tai_lai = false;
			}
		}
		if (tat_nhac == 1) {

			// Switching back to 0 later makes Update see a stopped clip and fetch a new one.
			source.Stop ();
		}
	}
}
