/*
 * Destroys its own GameObject 2.3 seconds after it starts.
 */
using UnityEngine;

public class detroy_chieu : MonoBehaviour
{
    void Start()
    {
        Destroy(gameObject, 2.3f);
    }

    void Update()
    {
        
    }
}
