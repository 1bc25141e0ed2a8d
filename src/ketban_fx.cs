/*
 * Swaps the Image sprite: off shows duoi_hien and on shows duoi_an; both need Start to have cached
 * the Image first.
 */
using UnityEngine;
using UnityEngine.UI;
public class ketban_fx : MonoBehaviour
{
    public Sprite duoi_an;
    public Sprite duoi_hien;
    private Image m_Image;

    // Use this for initialization
    void Start()
    {
        m_Image = GetComponent<Image>();
    }

    public void off()
    {
        m_Image.sprite = duoi_hien;

    }

    public void on()
    {
        m_Image.sprite = duoi_an;

    }
}
