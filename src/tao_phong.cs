/*
 * Swaps which of two assigned objects is active after a 0.3-second delay: one public method hides
 * list and shows taophong, the other does the reverse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class tao_phong : MonoBehaviour
{
    public GameObject list;
    public GameObject taophong;

   public void taophonghien()
   {
        // Each call starts its own coroutine, so two quick calls both run, and whichever finishes
        // last sets the final state.
        StartCoroutine(hientaophong_w());
   }
   public void antaophong()
   {
        StartCoroutine(antaophong_w());
   }
    IEnumerator hientaophong_w()
    {
        // WaitForSeconds uses scaled time, so with Time.timeScale at zero the swap never happens.
        yield return new WaitForSeconds(0.3f);
        list.SetActive(false);
        taophong.SetActive(true);
    }
    IEnumerator antaophong_w()
    {
        yield return new WaitForSeconds(0.3f);
        list.SetActive(true);
        taophong.SetActive(false);
    }
}
