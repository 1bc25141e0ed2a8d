using UnityEngine;

/// <summary>
/// Bài cào points of a card from the first character of its prefab name: ace 1, two to nine their
/// value. The ten ("1") and the face cards (j, q, k) count nothing, so so is left as passed in.
/// </summary>
public class tinhdiemcao : MonoBehaviour
{
	public void sodiem (string ten,ref int so)
	{
		if (ten=="a")
		{
			so=1;
		}
		if (ten=="2")
		{
			so=2;
		}
		if (ten=="3")
		{
			so=3;
		}
		if (ten=="4")
		{
			so=4;
		}
		if (ten=="5")
		{
			so=5;
		}
		if (ten=="6")
		{
			so=6;
		}
		if (ten=="7")
		{
			so=7;
		}
		if (ten=="8")
		{
			so=8;
		}
		if (ten=="9")
		{
			so=9;
		}
	}
}
