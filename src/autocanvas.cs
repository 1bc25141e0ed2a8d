/*
 * Switches the CanvasScaler's reference resolution between 1024×1200 and 1024×600 when up_dow or
 * left_right is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class autocanvas : MonoBehaviour
{
    private CanvasScaler _scaler;

    void Start()
    {

    }

    public void up_dow()
    {
        // The scaler is fetched on each call, so nothing has to run first.
        _scaler = GetComponent<CanvasScaler>();
        _scaler.referenceResolution = new Vector2(1024, 1200);
    }

    public void left_right()
    {
        _scaler = GetComponent<CanvasScaler>();
        _scaler.referenceResolution = new Vector2(1024, 600);
    }
}
