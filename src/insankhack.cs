/*
 * Plays a short dealing animation for the tien len view. Every ingames.item key whose value is 1,
 * 2 or 3 and that appears in maingames.name_sangsang spawns a copy of bai_kack. The copy jumps
 * from a fixed deck point to that seat's slot and is destroyed when the jump ends. The three
 * passes run in seat order 1, 2, 3 and check no per-seat flags. Slots never move here, so every
 * card for a seat lands on the same point. kiemtravitrichia resets the name counters and slots and
 * copies display names from maingames.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class insankhack : MonoBehaviour 
{
    [SerializeField]
    ingame_tienlen ingames;
    [SerializeField]
    maingame maingames;
    public GameObject bai_kack;
    bool vt1;
    bool vt2;
    bool vt3;

    Vector3 endMarker1 = new Vector3(1.595f, 0.925f, 0f);
    Vector3 endMarker2 = new Vector3(0.886f, 1.567f, 0f);
    Vector3 endMarker3 = new Vector3(-0.694f, 1.567f, 0f);

    public string name1;
    public string name2;
    public string name3;
    public string name4;
    /// <summary>
    /// These counters only feed card names, for example "A1" and then "B2" for two cards dealt to
    /// slot 1.
    /// </summary>
    int name1c;
    int name2c;
    int name3c;


    void cai_vt1(string name)
    {
        name1c = name1c + 1;
        GameObject card = Instantiate(bai_kack, new Vector3(0.356f, 0.996f, 0.23f), Quaternion.Euler(0f, 0f, 0f));
        card.name = name + name1c.ToString();
        if (card)
        {
            // The callback captures this card, so each spawned card removes itself once its
            // 0.5-second jump finishes and none are left on the table.
            card.transform.DOLocalJump(endMarker1, 0.85f, 1, 0.5f).OnComplete(() => { detroy(card); });
        }


    }
    void cai_vt2(string name)
    {
        name2c = name2c + 1;
        GameObject card = Instantiate(bai_kack, new Vector3(0.356f, 0.996f, 0.23f), Quaternion.Euler(0f, 0f, 0f));
        card.name = name + name2c.ToString();
        if (card)
        {
            card.transform.DOLocalJump(endMarker2, 0.8f, 1, 0.5f).OnComplete(() => { detroy(card); });
        }
    }
    void cai_vt3(string name)
    {
        name3c = name3c + 1;
        GameObject card = Instantiate(bai_kack, new Vector3(0.356f, 0.996f, 0.23f), Quaternion.Euler(0f, 0f, 0f));
        card.name = name + name3c.ToString();
        if (card)
        {
            card.transform.DOLocalJump(endMarker3, 0.8f, 1, 0.5f).OnComplete(() => { detroy(card); }); ;
        }
    }
    /// <summary>
    /// Gives the tween callbacks a named method that destroys the card they captured.
    /// </summary>
    void detroy(GameObject target)
    {
        Destroy(target);
    }
    private void caitienlen()
    {
        List<string> list = new List<string>(ingames.item.Keys);

        // Matching is per occurrence, so a key listed twice in name_sangsang spawns two cards for
        // that seat.
        foreach (string key in list)
        {
            if (ingames.item[key] == 1)
            {
                for (int i = 0; i < maingames.name_sangsang.Count; i++)
                {
                    if (maingames.name_sangsang[i] == key)
                    {
                        cai_vt1(key);

                    }
                }
            }

        }
        foreach (string key in list)
        {
            if (ingames.item[key] == 2)
            {
                for (int i = 0; i < maingames.name_sangsang.Count; i++)
                {
                    if (maingames.name_sangsang[i] == key)
                    {
                        cai_vt2(key);

                    }
                }
            }

        }

        foreach (string key in list)
        {
            if (ingames.item[key] == 3)
            {
                for (int i = 0; i < maingames.name_sangsang.Count; i++)
                {
                    if (maingames.name_sangsang[i] == key)
                    {
                        cai_vt3(key);

                    }
                }
            }

        }
    }


    public void cai_bai()
    {


        caitienlen();

    }
    public void kiemtravitrichia()
    {
        name1c = 0;
        name2c = 0;
        name3c = 0;

        // Slot 1 restarts at (1.8, 0.85, 0), not at the field's starting value (1.595, 0.925, 0).
        endMarker1 = new Vector3(1.8f, 0.85f, 0f);
        endMarker2 = new Vector3(0.886f, 1.567f, 0f);
        endMarker3 = new Vector3(-0.694f, 1.567f, 0f);

        showname();
    }
    void showname()
    {
        string name_vasobai1 = maingames.name_vasobai1;
        if (name_vasobai1 != string.Empty)
        {
            // Only the text before the first ';' is kept. An empty source leaves the earlier name
            // in place.
            name1 = name_vasobai1.Split(';')[0];
        }


        string name_vasobai2 = maingames.name_vasobai2;
        if (name_vasobai2 != string.Empty)
        {
            name2 = name_vasobai2.Split(';')[0];
        }


        string name_vasobai3 = maingames.name_vasobai3;
        if (name_vasobai3 != string.Empty)
        {
            name3 = name_vasobai3.Split(';')[0];
        }

        string name_vasobai4 = maingames.name_vasobai4;
        if (name_vasobai4 != string.Empty)
        {
            name4 = name_vasobai4.Split(';')[0];
        }

    }
}
