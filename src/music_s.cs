using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class music_s : MonoBehaviour {
	public static int t = 0;

	public AudioSource source;
	bool m = false;
	bool v = false;
	// Use this for initialization
	void Start () {
		source = GetComponent<AudioSource> ();
		StartCoroutine (nhac ());
	}
	public void tat_mo_nhac(){
		switch (t) {
		case 0:
			t = 1;
			break;
		case 1:
			t = 0;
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
			v = true;
			yield break;
		}
		int so_nhac = System.Int32.Parse (mSplit [1]);
		int clip = Random.Range (0, so_nhac);
		WWW www1 = new WWW ("http://gameserver.example/" + clip + ".ogg");

		yield return www1;

		source.clip = www1.GetAudioClip (true, true);
		source.Play ();
		m = true;
	}
	// Update is called once per frame
	void Update () {
		
		if (t == 0) {
			if (m == true) {
				if ((source.isPlaying == false)&&(source.clip.isReadyToPlay == true)) {
					v = true;
					m = false;
				}
			}
			if (v == true) {
				StartCoroutine (nhac ());
				v = false;
			}
		}
		if (t == 1) {

			source.Stop ();
		}
	}
}
