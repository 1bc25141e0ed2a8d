/*
 * Turns its object 180 degrees about Z once, when it starts.
 */
using UnityEngine;

public class xoay_coden : MonoBehaviour
{

    void Start()
    {
        transform.eulerAngles = new Vector3(0, 0, (180));
    }
}
