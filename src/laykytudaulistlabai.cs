/*
 * Writes into namla1 the first character of the card name for the value at vitri, which marks its
 * rank.
 */
using UnityEngine;
using System.Collections.Generic;

public class laykytudaulistlabai : MonoBehaviour 
{
	public void laykytudau(List<int> listxet, int vitri,ref string namla1)
	{
		namla1="";
		new giatritoname().toname(listxet[vitri],ref namla1);
		
		if (namla1!="")
			namla1=namla1.Substring(0,1);
	}
}
