/*
 * Enables or disables the assigned _2dxFX_Frozen effect through cuoc_on_fx and cuoc_off_fx.
 */
using UnityEngine;

public class cuoc_fx : MonoBehaviour
{
    public _2dxFX_Frozen muc_cuoc_fx;

    public void cuoc_off_fx()
    {
        muc_cuoc_fx.enabled = false;

    }
    public void cuoc_on_fx()
    {
        muc_cuoc_fx.enabled = true;

    }
}
