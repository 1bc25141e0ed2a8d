using UnityEngine;

public class bl_LoadingEffect : MonoBehaviour
{

    /// <summary>
    /// Static, so this one flag drives every loading indicator at once.
    /// </summary>
    public static bool Loading = false;

    private UnityEngine.UI.Image mImage;
    public float m_Speed = 500; //set here rotation speed

    //Awake is called when the script object is being loaded.
    void Awake()
    {
        this.mImage = GetComponent<UnityEngine.UI.Image>();
    }
    //Update is called every frame, if the MonoBehaviour is enabled.
    void Update()
    {
        if (Loading)
        {
            this.transform.Rotate(Vector3.forward * (m_Speed * Time.deltaTime));  // you can change it depending your necessity
            Color _c = this.mImage.color;
            if (_c.a < 1)
            {
                // At 60 fps this closes about 3% of the remaining gap each frame (0.0167 × 2), so
                // alpha approaches 1 without reaching it.
                _c.a = Mathf.Lerp(_c.a, 1, Time.deltaTime * 2);
            }
            this.mImage.color = _c;
        }
        else
        {
            Color _c = this.mImage.color;
            if (_c.a > 0)
            {
                _c.a = Mathf.Lerp(_c.a, 0, Time.deltaTime * 2);
            }
            this.mImage.color = _c;
        }

    }
}
