/*
 * Enables or disables the CubeLerp on this object, which Awake caches once.
 */
using UnityEngine;

public class close_lerp : MonoBehaviour
{
    CubeLerp lerp;

    public void Awake()
    {
        lerp =  GetComponent<CubeLerp>();
    }

    public void dong_lerp()
    {
        lerp.enabled = false;
    }
    public void mo_lerp()
    {
        lerp.enabled = true;

    }
}
