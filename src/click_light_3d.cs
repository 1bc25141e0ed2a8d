/*
 * Shows the states of a 3D piece by swapping the second material slot of the dvde renderer. While
 * selected it uses the select material and activates the particle object; while lit it uses the
 * lua material; when either is turned off the slot is emptied. rung clears the slot and shakes the
 * rotation with DOTween, once until chieu1lan_all re-arms it.
 */
using UnityEngine;

using DG.Tweening;





[RequireComponent(typeof(move_go_3d))]

[RequireComponent(typeof(Rigidbody))]


public class click_light_3d : MonoBehaviour

{
    public Material lua;
    public Material select;
    public GameObject dvde;
    public GameObject partical;
    public bool chieu1lan = true;


    void Start()
    {
        chieu1lan = true;
        partical.SetActive(false);
    }

    void Update()
    {

    }

    public void chieu1lan_all()
    {

        chieu1lan = true;

    }
    /// <summary>
    /// The dvde renderer needs at least two material slots, or indexing mats[1] throws.
    /// </summary>
    public void batlight_select()
    {
        if (dvde)
        {
            partical.SetActive(true);

            Material[] mats = dvde.GetComponent<Renderer>().materials;

            // A new Material is created on every call; the one it replaces is destroyed.
            Destroy(mats[1]);
            mats[1] = new Material(select);
            dvde.GetComponent<Renderer>().materials = mats;
        }
    }

    public void tatlight_select()
    {
        if (dvde)
        {
            partical.SetActive(false);
            Material[] mats = dvde.GetComponent<Renderer>().materials;

            Destroy(mats[1]);
            mats[1] = null;
            dvde.GetComponent<Renderer>().materials = mats;
        }
    }


    public void batlua()
    {
        if (dvde)
        {
            Material[] mats = dvde.GetComponent<Renderer>().materials;

            Destroy(mats[1]);
            mats[1] = new Material(lua);
            dvde.GetComponent<Renderer>().materials = mats;
        }
    }
    public void tatlua()
    {
        if (dvde)
        {
            Material[] mats = dvde.GetComponent<Renderer>().materials;

            Destroy(mats[1]);
            mats[1] = null;
            dvde.GetComponent<Renderer>().materials = mats;
        }
    }
    /// <summary>
    /// The shake lasts 2 s with strength 20, vibrato 10, randomness 30 and no fade-out. chieu1lan
    /// blocks any repeat.
    /// </summary>
    public void rung()
    {
        if (chieu1lan == true)
        {
            tatlua();
            transform.DOShakeRotation( 2f,20f,10,30f,false);
            chieu1lan = false;
        }
    }
    
}
