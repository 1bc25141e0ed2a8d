using UnityEngine;
using UnityEngine.UI;

public class buttonbanbe : MonoBehaviour
{
	public Text thongtin;
	public Text id;
	public Text fullname;

	public void text_thongtin(string a)
	{
		thongtin.text = a;
	}
	public void text_id(string a)
	{
		id.text = a;
	}
	public void text_fullname(string a)
	{
		fullname.text = a;
	}
}
