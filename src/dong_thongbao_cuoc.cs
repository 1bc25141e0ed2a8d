/*
 * Hides the dong object 0.3 seconds after dong_cuoc is called, through a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class dong_thongbao_cuoc : MonoBehaviour
{
	public GameObject dong;
	
	public void dong_cuoc(){
		StartCoroutine(dong_cuoc_w());
	}
	
	private IEnumerator dong_cuoc_w(){
		yield return new WaitForSeconds(0.3f);
		dong.SetActive(false);
	}
}
