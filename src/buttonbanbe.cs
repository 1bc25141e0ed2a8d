/*
 * Fills three Text labels with strings from the caller, one setter per label; each Text field must
 * be assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class buttonbanbe : MonoBehaviour
{
	public Text thongtin;
	public Text id;
	public Text fullname;

	public void text_thongtin(string noidung)
	{
		thongtin.text = noidung;
	}
	public void text_id(string noidung)
	{
		id.text = noidung;
	}
	public void text_fullname(string noidung)
	{
		fullname.text = noidung;
	}
}
