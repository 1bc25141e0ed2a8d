/*
 * Fades the win and loss texts in and then back out, three seconds per fade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class showthangthua : MonoBehaviour
{
    public Text thang;
    public Text thua;
    bool hien = true;
    public void show()
    {
       
        StartCoroutine(FadeTextToFullAlpha(3f, thang));
        // All four coroutines start at once; the fade-out waits 4 seconds, so it begins after the
        // fade-in has reached full alpha.
        StartCoroutine(FadeTextToZeroAlpha(3f, thang));
        StartCoroutine(FadeTextToFullAlpha(3f, thua));
        StartCoroutine(FadeTextToZeroAlpha(3f, thua));
    }
    public IEnumerator FadeTextToFullAlpha(float thoigian, Text text)
    {
       
        // Each frame adds deltaTime/thoigian, so with 3 seconds alpha rises about a third per
        // second until it reaches 1.
        while (text.color.a < 1.0f)
        {
            text.color = new Color(text.color.r, text.color.g, text.color.b, text.color.a + (Time.deltaTime / thoigian));
            yield return null;
        }
 
    }
    public IEnumerator FadeTextToZeroAlpha(float thoigian, Text text)
    {
        yield return new WaitForSeconds(4f);
        while (text.color.a > 0.0f)
        {
            text.color = new Color(text.color.r, text.color.g, text.color.b, text.color.a - (Time.deltaTime / thoigian));
            yield return null;
        }
        
    }
}
