using UnityEngine;
using System.Collections;

public class set_panel_chieu : MonoBehaviour {

    // Use this for initialization
    void Start () {
        StartCoroutine(insantiarighttime());

    }
	
	// Update is called once per frame
	void Update () {

    }
    /// <summary>
    /// Hides the object 2.3 s after its first start. Start runs once, so enabling it again does not
    /// hide it again.
    /// </summary>
    IEnumerator insantiarighttime()
    {
        yield return new WaitForSeconds(2.3f);
        gameObject.SetActive(false);
    }
}
