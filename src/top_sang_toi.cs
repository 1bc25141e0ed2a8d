/*
 * Shows or hides the assigned light object through two public methods.
 */
using UnityEngine;

public class top_sang_toi : MonoBehaviour
{
    public GameObject light;
    public void TurnLightOff()
    {
        light.SetActive(false);
    }
    public void sang_c()
    {
        light.SetActive(true);
    }

}
