using UnityEngine;

public class fb_crip : MonoBehaviour
{
	// Facebook is never logged in here: the player comes in by name (bl_Login).
	public static bool bool_login = false;
	public static string fb_login = string.Empty;
	public static string id_namelogin = string.Empty;
}
