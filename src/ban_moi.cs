/*
 * Places a fixed set of 32 prefabs on a 9-column by 10-row grid, with world x as the column and y
 * as the row. caidat_con_co uses the con_co prefabs and caidat_con_co_3d uses the con_co_3d
 * prefabs, with the same coordinates for each index. Indices 0 to 15 fill rows 0, 2 and 3. Indices
 * 16 to 31 fill the mirrored rows 9, 7 and 6 at the same set of columns.
 */
using UnityEngine;
using Photon;
public class ban_moi : Photon.MonoBehaviour
{

    public GameObject[] con_co,con_co_3d;
    GameObject main_obj;
    public WorkerInGame ingame;

    void Start()
    {

       
       
    }

    public void caidat_con_co()
    {
       
        caidat();

    }
    public void caidat_con_co_3d()
    {

        caidat_3d();

    }
    /// <summary>
    /// The dong argument becomes x and cot becomes y, with z at 0. The spawned object is not kept,
    /// so nothing here can remove it later.
    /// </summary>
    void caidat_moi(GameObject name,int dong ,int cot)
    {
        Instantiate(name, new Vector3(dong, cot, 0), Quaternion.identity);


    }
    void caidat_moi_3d(GameObject name, int dong, int cot)
    {
        Instantiate(name, new Vector3(dong, cot, 0), Quaternion.identity);


    }

    /// <summary>
    /// con_co_3d needs at least 32 entries, or the first missing index throws. Row 0 gets nine
    /// prefabs, one per column, placed outside-in: columns 0 and 8, then 1 and 7, ending at 4.
    /// </summary>
    private void caidat_3d()
    {
        caidat_moi_3d(con_co_3d[0], 0, 0);
        caidat_moi_3d(con_co_3d[1], 8, 0);
        caidat_moi_3d(con_co_3d[2], 1, 0);
        caidat_moi_3d(con_co_3d[3], 7, 0);
        caidat_moi_3d(con_co_3d[4], 2, 0);
        caidat_moi_3d(con_co_3d[5], 6, 0);
        caidat_moi_3d(con_co_3d[6], 3, 0);
        caidat_moi_3d(con_co_3d[7], 5, 0);
        caidat_moi_3d(con_co_3d[8], 4, 0);
        caidat_moi_3d(con_co_3d[9], 1, 2);
        caidat_moi_3d(con_co_3d[10], 7, 2);
        caidat_moi_3d(con_co_3d[11], 0, 3);
        caidat_moi_3d(con_co_3d[12], 2, 3);
        caidat_moi_3d(con_co_3d[13], 4, 3);
        caidat_moi_3d(con_co_3d[14], 6, 3);
        caidat_moi_3d(con_co_3d[15], 8, 3);
        caidat_moi_3d(con_co_3d[16], 0, 9);
        caidat_moi_3d(con_co_3d[17], 8, 9);
        caidat_moi_3d(con_co_3d[18], 4, 9);
        caidat_moi_3d(con_co_3d[19], 1, 9);
        caidat_moi_3d(con_co_3d[20], 7, 9);
        caidat_moi_3d(con_co_3d[21], 2, 9);
        caidat_moi_3d(con_co_3d[22], 6, 9);
        caidat_moi_3d(con_co_3d[23], 3, 9);
        caidat_moi_3d(con_co_3d[24], 5, 9);
        caidat_moi_3d(con_co_3d[25], 1, 7);
        caidat_moi_3d(con_co_3d[26], 7, 7);
        caidat_moi_3d(con_co_3d[27], 0, 6);
        caidat_moi_3d(con_co_3d[28], 2, 6);
        caidat_moi_3d(con_co_3d[29], 4, 6);
        caidat_moi_3d(con_co_3d[30], 6, 6);
        caidat_moi_3d(con_co_3d[31], 8, 6);
    }

    /// <summary>
    /// Uses the same placement as caidat_3d. For example, con_co[9] lands at (1, 2) and its mirror
    /// con_co[25] lands at (1, 7), since 7 = 9 - 2.
    /// </summary>
    private void caidat()
    {
        caidat_moi(con_co[0], 0, 0);
        caidat_moi(con_co[1], 8, 0);
        caidat_moi(con_co[2], 1, 0);
        caidat_moi(con_co[3], 7, 0);
        caidat_moi(con_co[4], 2, 0);
        caidat_moi(con_co[5], 6, 0);
        caidat_moi(con_co[6], 3, 0);
        caidat_moi(con_co[7], 5, 0);
        caidat_moi(con_co[8], 4, 0);
        caidat_moi(con_co[9], 1, 2);
        caidat_moi(con_co[10], 7, 2);
        caidat_moi(con_co[11], 0, 3);
        caidat_moi(con_co[12], 2, 3);
        caidat_moi(con_co[13], 4, 3);
        caidat_moi(con_co[14], 6, 3);
        caidat_moi(con_co[15], 8, 3);
        caidat_moi(con_co[16], 0, 9);
        caidat_moi(con_co[17], 8, 9);
        caidat_moi(con_co[18], 4, 9);
        caidat_moi(con_co[19], 1, 9);
        caidat_moi(con_co[20], 7, 9);
        caidat_moi(con_co[21], 2, 9);
        caidat_moi(con_co[22], 6, 9);
        caidat_moi(con_co[23], 3, 9);
        caidat_moi(con_co[24], 5, 9);
        caidat_moi(con_co[25], 1, 7);
        caidat_moi(con_co[26], 7, 7);
        caidat_moi(con_co[27], 0, 6);
        caidat_moi(con_co[28], 2, 6);
        caidat_moi(con_co[29], 4, 6);
        caidat_moi(con_co[30], 6, 6);
        caidat_moi(con_co[31], 8, 6);
    }

}
