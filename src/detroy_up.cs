/*
 * Destroys the GameObject holding this component, at the end of the current frame.
 */
using UnityEngine;

public class detroy_up : MonoBehaviour
{

    public void destroy_up_x()
    {
        Destroy(this.gameObject);
    }
}
