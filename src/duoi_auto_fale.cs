/*
 * Hides its own GameObject once it has been active for more than 1.7 seconds; the timer resets, so
 * each reactivation waits another 1.7 seconds.
 */
using UnityEngine;

public class duoi_auto_fale : MonoBehaviour
{

    private float timer = 0.0f;
    private float timerMax = 1.7f;// doi 

    void k_tat()
    {
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        timeloop();

    }
    void timeloop()
    {
        timer += Time.deltaTime;
        if (timer > timerMax)
        {
            timer = 0.0f;
            k_tat();
        }
    }
}
