using UnityEngine;
using UnityEngine.UI;

public class getcoinhometaget : MonoBehaviour {
	public int a_coins;
	// Use this for initialization
	void Start () {
		
	}
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// Adds without limits, so a negative value lowers the total.
	/// </summary>
	public void getcoins(int coins){
		a_coins += coins;
	}
}
