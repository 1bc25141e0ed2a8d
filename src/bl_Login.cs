using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class bl_Login : MonoBehaviour
{
	/// <summary>
	/// False once the player has logged in (ingame and WorkerInGame set it again when a room opens): coming back
	/// to this scene then skips the name.
	/// </summary>
	public static bool dangnhap = true;
	public InputField UserName;

	void Start()
	{
		if (!dangnhap && GameObject.Find("PlayerInfo") != null)
		{
			SceneManager.LoadScene("menugame");
		}
	}

	public void Login()
	{
		if (UserName.text != string.Empty)
		{
			StartCoroutine(getinfo(UserName.text));
		}
	}

	IEnumerator getinfo(string usename)
	{
		WWWForm mForm = new WWWForm();
		mForm.AddField("name", usename);
		bl_LoadingEffect.Loading = true;
		WWW www = new WWW("http://gameserver.example/getinfo3.php", mForm);
		yield return www;
		bl_LoadingEffect.Loading = false;
		string result = www.text;
		GameObject info = new GameObject("PlayerInfo");
		bl_SaveInfo SaveInfo = info.AddComponent<bl_SaveInfo>();
		SaveInfo.m_UserName = usename;
		SaveInfo.Score = int.Parse(result.Split(',')[1]);
		DontDestroyOnLoad(info);
		fb_crip.id_namelogin = usename;
		fb_crip.fb_login = result.Split(',')[0];
		dangnhap = false;
		SceneManager.LoadScene("menugame");
	}
}
