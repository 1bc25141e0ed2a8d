/*
 * Deals face-down cards for the cao game view. For each seat whose ingames flag is set, every
 * ingames.item key with that seat's value that also appears in maingames.name_sangsang gets a copy
 * of bai_kack. Each copy jumps from a fixed deck point to a slot, and the slot moves after every
 * card so the cards fan out. kiemtravitrichia resets the counters and slots and copies display
 * names out of maingames. Calling it before cai_bai starts each deal at the first slot; without
 * it, new cards continue the fan from where the last deal stopped. Cards spawned here are never
 * destroyed by this class.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class insankhachcao : MonoBehaviour 
{
    [SerializeField]
    ingame ingames;
    [SerializeField]
    maingamecao maingames;
    public GameObject bai_kack;
    bool vt1;
    bool vt2;
    bool vt3;

    /// <summary>
    /// Next landing slot for each seat. These starting values hold only until kiemtravitrichia
    /// replaces them, and it gives slot 1 a different start of (1.4, 0.85, 0).
    /// </summary>
    Vector3 endMarker1 = new Vector3(1.595f, 0.925f, 0f);
    Vector3 endMarker2 = new Vector3(0.886f, 1.567f, 0f);
    Vector3 endMarker3 = new Vector3(-0.694f, 1.567f, 0f);

    public string name1;
    public string name2;
    public string name3;
    public string name4;
    /// <summary>
    /// Per-seat counters that only make spawned card names unique; they count per slot, not per
    /// key, so key A and then key B dealt to slot 2 are named "A1" and "B2".
    /// </summary>
    int name1c;
    int name2c;
    int name3c;

    void cai_vt1(string name)
    {
        name1c = name1c + 1;
        // The card has no parent, so the local jump target below is also its world position.
        GameObject card = Instantiate(bai_kack, new Vector3(0.356f, 0.996f, 0.23f), Quaternion.Euler(0f, 0f, 0f));
        card.name = name+ name1c.ToString();
        if (card)
        {
            // One jump of height 0.85 lasting 0.5 seconds. The tween runs on its own, so the slot
            // is moved on at once, before this card lands.
            card.transform.DOLocalJump(endMarker1, 0.85f, 1, 0.5f); //passing duration makes the jump speed variable
            // Each card moves the slot 0.25 left and 0.01 further in z. From the reset (1.4, 0.85,
            // 0), the next card lands at (1.15, 0.85, 0.01). y is pinned to 0.85, so the field's
            // 0.925 is used by at most the first card when no reset has run.
            endMarker1 = new Vector3(endMarker1.x-0.25f, 0.85f, endMarker1.z + 0.01f);
        }


    }
    void cai_vt2(string name)
    {
        name2c = name2c + 1;
        GameObject card = Instantiate(bai_kack, new Vector3(0.356f, 0.996f, 0.23f), Quaternion.Euler(0f, 0f, 0f));
        card.name = name + name2c.ToString();
        if (card)
        {
            card.transform.DOLocalJump(endMarker2, 0.8f, 1, 0.5f); //passing duration makes the jump speed variable
            endMarker2 = new Vector3(endMarker2.x - 0.25f, 1.567f, endMarker2.z + 0.01f);
        }
    }
    void cai_vt3(string name)
    {
        name3c = name3c + 1;
        GameObject card = Instantiate(bai_kack, new Vector3(0.356f, 0.996f, 0.23f), Quaternion.Euler(0f, 0f, 0f));
        card.name = name + name3c.ToString();
        if (card)
        {
            card.transform.DOLocalJump(endMarker3, 0.8f, 1, 0.5f); //passing duration makes the jump speed variable
            // Seat 3 fans the other way: right by 0.25 and back by 0.01 in z.
            endMarker3 = new Vector3(endMarker3.x + 0.25f, 1.567f, endMarker3.z - 0.01f);
        }
    }
    private void caicao()
    {

       


        List<string> list = new List<string>(ingames.item.Keys);
        // Seat flags map onto slots out of order: value 1 deals to slot 2, value 2 to slot 3, and
        // value 3 to slot 1. A key listed several times in name_sangsang gets one card per match.
        if (ingames.vitriban1) {
        foreach (string key in list)
        {
                if (ingames.item[key] == 1)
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
        }
        if (ingames.vitriban2)
        {
            foreach (string key in list)
            {
                if (ingames.item[key] == 2)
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
        if (ingames.vitriban3)
        {
            foreach (string key in list)
            {
                if (ingames.item[key] == 3)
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
        }
    }


    public void cai_bai()
    {


        caicao();

    }
    public void kiemtravitrichia()
    {
        name1c = 0;
        name2c = 0;
        name3c = 0;

        // Starting the slots over keeps a new deal from continuing the previous fan.
        endMarker1 = new Vector3(1.4f, 0.85f, 0f);
        endMarker2 = new Vector3(0.886f, 1.567f, 0f);
        endMarker3 = new Vector3(-0.694f, 1.567f, 0f);

        showname();
    }
    void showname()
    {
        string name_vasobai1 = maingames.name_vasobai1;
        if (name_vasobai1 != string.Empty)
        {
            // Only the text before the first ';' is kept. When a source string is empty, the field
            // keeps its earlier value.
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
