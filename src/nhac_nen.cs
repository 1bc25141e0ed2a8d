/*
 * Background music switch: the PlayerPrefs string saved under ten_loai decides at start whether
 * music plays and which label the button shows, and tatnonhac flips playback, the saved value and
 * the label together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class nhac_nen : MonoBehaviour
{
    public AudioSource nhac;
    public int nhac_z;
    public Text on_off;
    public string ten_loai;
    string luu;
    // Start is called before the first frame update
    void Start()
    {
        luu = "0";
        luu = PlayerPrefs.GetString(ten_loai);
        // Stored "0" means music on and "1" means off; any other value, such as the empty string
        // GetString returns for a missing key, leaves nhac_z at its field value.
        if(luu == "0")
        {
            nhac_z = 0;
        }
        if(luu == "1")
        {
            nhac_z = 1;
        }
        if(nhac_z == 0)
        {
            
            // When music is on, playback starts only after the three-second delay in nhac_tre.
            StartCoroutine(nhac_tre());
            on_off.text = "Tắt";
        }
        if (nhac_z == 1)
        {
            
            on_off.text = "Mở";
        }
    }
    //update nhạc
    public void tatnonhac() 
    {
        switch (nhac_z)
        {
            case 0:
                nhac.Stop();
                nhac_z = 1;
                PlayerPrefs.SetString(ten_loai, nhac_z.ToString());
                on_off.text = "Mở";
                break;
            case 1:
                nhac.Play();
                nhac_z = 0;
                PlayerPrefs.SetString(ten_loai, nhac_z.ToString());
                on_off.text = "Tắt";
                break;
        }
    }
    IEnumerator nhac_tre() 
    {
        yield return new WaitForSeconds(3f);
        nhac.Play();
    }
}
