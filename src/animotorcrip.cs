/*
 * Holds one card's value in giatri and toggles it between resting and selected: each playselect
 * call tweens it to y 0.25 or back to y 0 over 0.25 s and flips sl, which other code reads as the
 * selection flag.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class animotorcrip : MonoBehaviour
{
    public int giatri;
    public int sl;
    void Start()
    {
        sl = 0;
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void finish_s() 
    {
    }
    IEnumerator delay_detroy() 
    {
        yield return new WaitForSeconds(0.45f);
        Destroy(gameObject);
    }

    public void playselect() 
    {
      
        // Values of sl other than 0 or 1 match no case and leave the card where it is.
        switch (sl)
        {
            case 0:
                transform.DOMove(new Vector3(transform.position.x, 0.25f, transform.position.z), 0.25f);
                sl = 1;
                break;
            case 1:
                transform.DOMove(new Vector3(transform.position.x, 0.0f, transform.position.z), 0.25f);
                sl = 0;
                break;
                 
        }
    }
    public void giatrix(int x) 
    {
        giatri = x;
    }
}
