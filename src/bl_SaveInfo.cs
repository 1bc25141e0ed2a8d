/*
 * Name and score that bl_Login keeps on its persistent PlayerInfo object.
 */
using UnityEngine;

public class bl_SaveInfo : MonoBehaviour
{
	public string m_UserName;
	public int Score;
}
