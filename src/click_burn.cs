/*
 * Switches a sprite to its burning effect and turns off the lightning and jelly effects when they
 * are assigned; tat_burn only turns burning off again.
 */
using UnityEngine;

public class click_burn : MonoBehaviour
{

    public _2dxFX_Jelly jelly;
    public _2dxFX_Lightning lt;
    public _2dxFX_BurningFX burn;

    public void bat_burn()
    {
        if (lt)
            lt.enabled = false;
        if (jelly)
            jelly.enabled = false;
        burn.enabled = true;

    }
    public void tat_burn()//khi an vao thi tat da chay?
    {
        
        burn.enabled = false;

    }
}
