/*
 * Launches an object off the board with physics: go_x(true) arms it, and the next Update while
 * mang_crip.xet_tro_lai is false tweens it to z = -1 over 0.1 seconds with DOTween. When the tween
 * completes it turns on gravity, random spin and a push whose vertical sign depends on the
 * WorkerInGame role, then destroys the object four seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class move_go_3d : MonoBehaviour
{
   bool go;
   
    public mang_crip main_cf;
    GameObject main_obj;
          //move hq
   
    float cot_send;
    float dong_send;
    bool ansend;
   GameObject scripts_obj;
    public WorkerInGame ingame;
     public Rigidbody rb;
    // Start is called before the first frame update
    void Start()
    {
         main_obj = GameObject.Find("Main_maneger");
     main_cf= main_obj.GetComponent<mang_crip>();
      scripts_obj = GameObject.Find("Scripts");
        ingame = scripts_obj.GetComponent<WorkerInGame>();
        
     rb= GetComponent<Rigidbody>();
    }

     
   
      public void an_rigi_3d(){
       transform.DOLocalMove(new Vector3(transform.position.x,transform.position.y,-1f),0.1f).OnComplete(completdocao);
         
}
private void completdocao(){
        rb.useGravity=true;
          rb.isKinematic=false;
         // insideUnitSphere times 8 gives a random spin axis with a speed of up to 8 radians per
         // second.
         rb.angularVelocity = Random.insideUnitSphere*8;
            if (ingame.master)
            {
               rb.AddForce(0, 180, -250);
            }
            if (ingame.nguoi_2 || (!ingame.master && !ingame.nguoi_2))
            {
                rb.AddForce(0, -180, -250);
            } 
         StartCoroutine(delay_detroy());
        
}  
IEnumerator delay_detroy(){
yield return new WaitForSeconds(4f);
Destroy(this.gameObject);
}
public void go_x(bool b){
    go = b; 
}

    private void go_v(){
  if (go)
        {
          an_rigi_3d();
              // Clearing go after one call means each go_x(true) starts one tween.
              if(!main_cf.xet_tro_lai){
        go = false;
    }
        
    } 
    }
  // Update is called once per frame
  private void Update()
  {

   if(!main_cf.xet_tro_lai){
       go_v();
   }
  }
}
