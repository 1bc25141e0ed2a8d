using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class dong_thongbao_cuoc : MonoBehaviour
{
	public GameObject dong;
	
	public void dong_cuoc(){
		StartCoroutine(LoginProcess());
	}
	
	/// <summary>
	/// Hides after 0.3 s, unless this object is deactivated first.
	/// </summary>
	private IEnumerator LoginProcess(){
		yield return new WaitForSeconds(0.3f);
		dong.SetActive(false);
	}
}
