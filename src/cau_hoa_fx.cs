/*
 * Swaps the Image sprite: hoa_off_fx shows duoi_hien and hoa_on_fx shows duoi_an; both need Start
 * to have cached the Image.
 */
using UnityEngine;
using UnityEngine.UI;
public class cau_hoa_fx : MonoBehaviour
{
    public Sprite duoi_an;
    public Sprite duoi_hien;
    private Image m_Image;

    void Start()
    {
        m_Image = GetComponent<Image>();
    }

    public void hoa_off_fx()
    {
        m_Image.sprite = duoi_hien;

    }

    public void hoa_on_fx()
    {
        m_Image.sprite = duoi_an;

    }
}
