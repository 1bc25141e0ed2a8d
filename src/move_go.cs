/*
 * Moves a spawned object off the board in one of three ways, each ending in its destruction: a
 * slide to a random point on y = -2 (an_di), a slide to a random point on y = 11 (an_send), or a
 * physics launch armed by go_x. Start finds the mang_crip and WorkerInGame components by object
 * name, so "Main_maneger" and "Scripts" must exist first. Update tries the launch only while
 * mang_crip.xet_tro_lai is false and advances both slides every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class move_go : MonoBehaviour
{
   bool go;
    float go_cot;
    float go_dong;
    public mang_crip main_cf;
    GameObject main_obj;
    //move hq
    float cot_move;
    float dong_move;
    bool an_move;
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
        // Random.Range with int arguments excludes the upper bound, so one of four cases, 0 to 3,
        // is chosen.
        int vao_rig = Random.Range(0,4);
        switch(vao_rig){
            case  0:
             go_cot = 11f;
             go_dong = Random.Range(-16.1f,16.3f) ;
            break;
             case  1:
             go_cot = -2f;
             go_dong =  Random.Range(-16.1f,16.3f) ;
            break;
             case  2:
             go_cot =  Random.Range(-15.1f,15.3f) ;
             go_dong = 16.3f;
            break;
             case  3:
             go_cot =  Random.Range(-15.1f,15.3f) ;
             go_dong = -16.3f;
            break;
        }
    }
    //HQ MOVE
     public void an_di(bool move){
       // move_v builds its target as (dong_move, cot_move), so dong is x and cot is y.
       cot_move = -2f;
       dong_move = Random.Range(-16.1f,16.3f);
        an_move = move;
   }
     //HQ MOVE
    public void an_send(bool move){
       cot_send = 11f;
       dong_send = Random.Range(-16.1f,16.3f);
        ansend = move;
   }
      public void an_rigi(){
         int b = Random.Range(0, 2);
            int bounce = 120;
            switch (b)
            {
                case 0:
                    bounce = 120;
                    break;
                case 1:
                    bounce = -120;
                    break;
            }
            // Brings the object to z = -1 before handing it to physics; the sideways push is +120
            // or -120 at random.
            transform.position = new Vector3(transform.position.x, transform.position.y, -1f);
        rb.useGravity=true;
          rb.isKinematic=false;
           // The two checks are independent: master gets an upward push, and nguoi_2, or a client
           // with neither flag, gets a downward one.
           if (ingame.master)
            {
               rb.AddForce(bounce, 200, 0 );
            }
            if (ingame.nguoi_2 || (!ingame.master && !ingame.nguoi_2))
            {
                rb.AddForce(bounce, -200, 0);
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
private void move_send(){
        if (ansend)
        {
            Vector3 to = new Vector3(dong_send, cot_send, 0);
            // MoveTowards returns the target itself once it is within this frame's step of 7 units
            // per second, so the equality test below becomes true and the object is destroyed on
            // arrival.
            transform.position = Vector3.MoveTowards(transform.position, to, 7f * Time.deltaTime);
            if (transform.position == to)
            {
                Destroy(gameObject);
            }
        }
    }
  //Move HQ
   private void move_v()
    {
        if (an_move)
        {
            Vector3 to = new Vector3(dong_move, cot_move, 0);
            transform.position = Vector3.MoveTowards(transform.position, to, 7f * Time.deltaTime);
            if (transform.position == to)
            {
                Destroy(gameObject);
            }
        }
    }
    private void go_v(){
  if (go)
        {
          an_rigi();
              // Clearing go here makes each go_x(true) start one an_rigi and one destroy timer.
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
   move_v();
   move_send();
  }
}
