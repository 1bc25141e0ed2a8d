/*
 * An empty component: Start, Update and lyer have no bodies.
 */
using UnityEngine;

public class control_canva : MonoBehaviour
{
    void Start()
    {
        
    }
    void lyer()
    {
    }

    void Update()
    {
        
    }
}
