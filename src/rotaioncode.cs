/*
 * Spins a UI element about its z axis at tocdo degrees per second, frame-rate independent through
 * Time.deltaTime, with the direction picked at random once in Start.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class rotaioncode : MonoBehaviour
{
    public RectTransform rectTransform;
    private Vector3 rotationEuler;
    private int huong;
    public float tocdo = 20f;
    // Start is called before the first frame update
    void Start()
    {
        rectTransform = GetComponent<RectTransform>();
        // Int Range excludes its upper bound, so huong is only 0 or 1, each branch turning the
        // opposite way.
        huong = UnityEngine.Random.Range(0, 2);
    }
    // Update is called once per frame
    void Update()
    {
        if (huong == 0)
        {
            rotationEuler += Vector3.forward * tocdo * Time.deltaTime;
            rectTransform.rotation = Quaternion.Euler(rotationEuler);
        }

        if (huong == 1) 
        {
            rotationEuler += -Vector3.forward * tocdo * Time.deltaTime;
            rectTransform.rotation = Quaternion.Euler(rotationEuler);
        }
        
       
    }
}
