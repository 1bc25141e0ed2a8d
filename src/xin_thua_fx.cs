/*
 * Switches this object's Image sprite: off shows duoi_hien and on shows duoi_an. Both rely on the
 * Image cached in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class xin_thua_fx : MonoBehaviour
{
    public Sprite duoi_an;
    public Sprite duoi_hien;
    Image m_Image;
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
