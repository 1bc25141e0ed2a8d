using UnityEngine;

public class rotian : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        transform.Rotate(Vector3.back * 500 * Time.deltaTime);
    }
}
