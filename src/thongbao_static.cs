/*
 * Shows a three-second Doozy UI notice when the scene starts, driven by two static flags that
 * other code sets: khongdu_coins for not enough coins and duoi for being kicked. Each flag is
 * cleared once its notice has been shown, so it appears only once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class thongbao_static : MonoBehaviour
{
    public static bool khongdu_coins = false;
    public Text thongbao;
    public static bool duoi;
    private void Start()
    {
        if (khongdu_coins == true)
        {
            StartCoroutine(Exko_du());
        }
        if (duoi == true) 
        {
            StartCoroutine(Exduoi());
        }
    }
    IEnumerator Exduoi() 
    {
        // The flag was already true when this coroutine started, so the wait ends on its first
        // check.
        yield return new WaitUntil(() =>
        {
            return duoi == true;
        });
        thong_bao_duoi();
        duoi = false;
    }
    IEnumerator Exko_du()
    {
        yield return new WaitUntil(() =>
        {
            return khongdu_coins == true;
        });
        thong_bao();
        khongdu_coins = false;
    }
    void thong_bao() 
    {
        DoozyUI.UIManager.ShowUiElement("thongbao", "Example 1 - SimpleScene");
        // The hide timer starts before the text is set, both in the same frame.
        StartCoroutine(an_tt());
        thongbao.text = "Bạn không đủ coins";
    }
    void thong_bao_duoi()
    {

        DoozyUI.UIManager.ShowUiElement("thongbao", "Example 1 - SimpleScene");
        StartCoroutine(an_tt());
        thongbao.text = "Bạn đã bị đuổi";
    }
    IEnumerator an_tt() 
    {
        yield return new WaitForSeconds(3f);
        DoozyUI.UIManager.HideUiElement("thongbao", "Example 1 - SimpleScene");
    }
}
