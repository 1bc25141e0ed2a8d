/*
 * Switches a panel between its list and either a detail view or a coin purchase view, each change
 * applied 0.3 seconds after the public call through a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class dieukhienpanel_morong : MonoBehaviour
{
	
	public GameObject list_morong;
	public GameObject chi_tiet;
	public GameObject mua_coins;


	public void hienchitiet_all(){
		StartCoroutine(hien_chitiet());
	}

	public void an_chitiet_all(){
		StartCoroutine(an_chitiet());

		
	}


	public void show_mua(){
		StartCoroutine(show_mua_w());

	}
	public void hile_mua(){
		StartCoroutine(hie_mua_w());
	}

	/// <summary>
	/// Calls made within 0.3 seconds of each other all run, and the one started last sets the final
	/// state.
	/// </summary>
	private IEnumerator show_mua_w(){
		yield return new WaitForSeconds(0.3f);
		list_morong.SetActive(false);
		mua_coins.SetActive(true);
	}


	private IEnumerator hie_mua_w(){
		yield return new WaitForSeconds(0.3f);
		list_morong.SetActive(true);
		mua_coins.SetActive(false);
		
	}





	private IEnumerator hien_chitiet(){
		
		yield return new WaitForSeconds(0.3f);
		list_morong.SetActive(false);
		chi_tiet.SetActive(true);
	}

	private IEnumerator an_chitiet(){
		// Buttons tagged scbuton are destroyed at once, before the wait, so they are gone before
		// the list reappears.
		RemoveButtons();
		yield return new WaitForSeconds(0.3f);
		list_morong.SetActive(true);
		chi_tiet.SetActive(false);


	}
	private void RemoveButtons(){

		GameObject[] gameObjects;
		gameObjects=GameObject.FindGameObjectsWithTag("scbuton");
		foreach(GameObject o in gameObjects){
				if(o){
					Destroy(o);
				}
		}

	}

}
