/*
 * At start, turns its object 180 degrees about Z unless the WorkerInGame on the scene object named
 * Scripts has master set.
 */
using UnityEngine;


public class xoay_nguoi2 : MonoBehaviour
{
    GameObject scripts_obj;
    public WorkerInGame ingame;
    
    void Start()
    {
        scripts_obj = GameObject.Find("Scripts");
        this.ingame = scripts_obj.GetComponent<WorkerInGame>();
        if (!this.ingame.master)
        {
            transform.eulerAngles = new Vector3(0, 0, (180));
        }
    }

   
}
