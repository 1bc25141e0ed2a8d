/*
 * Shows or hides the huongdan_text object by toggling whether it is active.
 */
using UnityEngine;

public class huong_dan_crip : MonoBehaviour
{
    public GameObject huongdan_text;
    public void show_text()
    {
        huongdan_text.SetActive(true);
    }
    public void hie_text()
    {
        huongdan_text.SetActive(false);
    }
}
