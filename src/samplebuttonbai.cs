/*
 * List entry for an online player: ten_x and id_x fill its label and id, and switching its toggle
 * on passes the id to listonline.conglistongid, after which the toggle is locked so it can't be
 * sent again.
 */
using UnityEngine;
using UnityEngine.UI;

public class samplebuttonbai : MonoBehaviour
{
    public Toggle check;
    public Text nameLabel;
    public string ten;
    public string idc;
    public listonline listonlines;
    GameObject listong;
    // Start is called before the first frame update
    void Start()
    {
        listong = GameObject.Find("Listonline");
        if (listong)
        {
            listonlines = listong.GetComponent<listonline>();
        }
        // The reset happens before the listener is added, so it triggers no callback.
        check.isOn = false;   
        check.interactable = true;
        check.onValueChanged.AddListener((bool value) =>
        {
            checkToggle(check.isOn);
        });
        transform.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
    }

    public void ten_x(string text) 
    {
        ten = text;
        nameLabel.text = text;
    }
    public void id_x(string id) 
    {
        idc = id;
    }
    public void checkToggle(bool isOn)
    {
        if (isOn)
        {
            
            listonlines.conglistongid(idc);
            check.interactable = false;

        }
    }
}
