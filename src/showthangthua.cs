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
        StartCoroutine(FadeTextToZeroAlpha(3f, thang));
        StartCoroutine(FadeTextToFullAlpha(3f, thua));
        StartCoroutine(FadeTextToZeroAlpha(3f, thua));
    }
    public IEnumerator FadeTextToFullAlpha(float t, Text i)
    {
       
        while (i.color.a < 1.0f)
        {
            i.color = new Color(i.color.r, i.color.g, i.color.b, i.color.a + (Time.deltaTime / t));
            yield return null;
        }
 
    }
    public IEnumerator FadeTextToZeroAlpha(float t, Text i)
    {
        yield return new WaitForSeconds(4f);
        while (i.color.a > 0.0f)
        {
            i.color = new Color(i.color.r, i.color.g, i.color.b, i.color.a - (Time.deltaTime / t));
            yield return null;
        }
        
    }
}
