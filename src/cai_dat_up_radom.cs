/*
 * Picks random piece indices from 0 to 14 that have not yet been placed, for a red set and a black
 * set, and instantiates the matching 2D or 3D prefab at a grid position. Each placement records
 * its index in list_do or list_den. The get_radomtemp methods exclude those recorded indices when
 * drawing the next tem_do or tem_den, and clear resets both records.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Photon;

public class cai_dat_up_radom : Photon.MonoBehaviour
{
    public GameObject[] co_do;
    public GameObject[] co_den;

    public GameObject[] co_do_3d;
    public GameObject[] co_den_3d;

    public int tem_do;
    public int tem_den;

    private System.Random rand;
    public List<int> list_do = new List<int>();
    public List<int> list_den = new List<int>();



    void Start()
    {

        // Created in Start, so MakeMeNumber throws if it is called before Start has run.
        rand = new System.Random();

    }

    /// <summary>
    /// Builds the candidates 0 to 14 minus the excluded values and picks one of them uniformly; for
    /// example, excluding 2 and 5 leaves 13 candidates, and index 2 gives 3.
    /// </summary>
    int MakeMeNumber(params int[] excludeList)
    {

        var excluding = new HashSet<int>(excludeList);

        var nonExcluded = Enumerable.Range(0, 15).Where(i => !excluding.Contains(i));
        var index = rand.Next(0, 15 - excluding.Count);
        return nonExcluded.ElementAt(index);
    }

    public void clear()
    {
        list_do.Clear();
        list_den.Clear();
      
    }
    //radom_co_do
    public void get_radomtemp_do()
    {
        int[] list_under = list_do.ToArray();
        if (list_under.Length <= 14)
        {
            tem_do = MakeMeNumber(list_under);
        }

    }

    public void get_radomtemp_den()
    {
        int[] list_undor = list_den.ToArray();
        if (list_undor.Length <= 14)

        {
            tem_den = MakeMeNumber(list_undor);
        }
    }



    public void caidat_up_do(int dong, int cot,int tem_do_x)//up co do
    {
        Instantiate(co_do[tem_do_x], new Vector3(dong, cot, 0), Quaternion.identity);
        list_do.Add(tem_do_x);

    }

    public void caidat_up_den(int dong, int cot, int tem_den_x)//up co den
    {
        Instantiate(co_den[tem_den_x], new Vector3(dong, cot, 0), Quaternion.identity);
        list_den.Add(tem_den_x);

    }


    public void caidat_up_do_3d(int dong, int cot, int tem_do_x)//up co do
    {
        Instantiate(co_do_3d[tem_do_x], new Vector3(dong, cot, 0), Quaternion.identity);
        list_do.Add(tem_do_x);

    }

    public void caidat_up_den_3d(int dong, int cot, int tem_den_x)//up co den
    {
        Instantiate(co_den_3d[tem_den_x], new Vector3(dong, cot, 0), Quaternion.identity);
        list_den.Add(tem_den_x);

    }


}
