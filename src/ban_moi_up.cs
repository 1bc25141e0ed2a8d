using UnityEngine;
using Photon;
/// <summary>
/// Places the Cờ úp board: 30 face-down pieces and the two kings, in the order and on the squares
/// of player_control's coup chuoi (the same squares as ban_moi).
/// </summary>
public class ban_moi_up : Photon.MonoBehaviour
{

	public GameObject[] con_co,con_co_3d;
	int[] o_co = { 0,0, 8,0, 1,0, 7,0, 2,0, 6,0, 3,0, 5,0, 4,0, 1,2, 7,2, 0,3, 2,3, 4,3, 6,3, 8,3,
		0,9, 8,9, 4,9, 1,9, 7,9, 2,9, 6,9, 3,9, 5,9, 1,7, 7,7, 0,6, 2,6, 4,6, 6,6, 8,6 };

	public void caidat_con_co()
	{
		caidat(con_co);
	}
	public void caidat_con_co_3d()
	{
		caidat(con_co_3d);
	}
	// Arguments are (x column, y row), matching bb[y, x].
	void caidat(GameObject[] ds)
	{
		for (int i = 0; i < 32; i++)
		{
			Instantiate(ds[i], new Vector3(o_co[2 * i], o_co[2 * i + 1], 0), Quaternion.identity);
		}
	}
}
