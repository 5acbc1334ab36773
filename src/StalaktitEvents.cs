/*
 * Drives a falling stalactite hazard: StopAnim starts the fall, FixedUpdate drops it, and Restart
 * returns it to its starting height. The Behavior value chooses whether the reset waits a fixed
 * time or for the object to reach its height limit.
 */
using UnityEngine;

public class StalaktitEvents : MonoBehaviour {
    public enum Behavior
    {
        CoordDestroy,
        TimeDestroy
    }
    public Behavior behavior;
    public int NumberStalaktit;

    Animator anim;
    Transform thisTransform;
    bool isFall;
    float downLimit;
    float stalaktit_start;

    float SpeedFall = 1.4f;
    float InvokeTime = 5f;

    void Start()
    {
        anim = GetComponent<Animator>();
        thisTransform = transform;
        stalaktit_start = thisTransform.position.y;

        // Only numbers 1 to 5 set a limit; any other number leaves downLimit at 0.
        if (NumberStalaktit == 1) downLimit = -6;
        if (NumberStalaktit == 2) downLimit = 0;
        if (NumberStalaktit == 3) downLimit = -2;
        if (NumberStalaktit == 4) downLimit = 4;
        if (NumberStalaktit == 5) downLimit = -3;
    }

    public void StopAnim()
    {
        anim.Play("End");
        isFall = true;
    }

    void FixedUpdate()
    {
        if (isFall)
        {
            if (GetComponent<Renderer>().enabled)
            {
                // Falls SpeedFall units per fixed step, and only while its renderer is visible.
                thisTransform.position = new Vector3(thisTransform.position.x, thisTransform.position.y - SpeedFall, thisTransform.position.z);
            }

            // TimeDestroy resets 5 s after the fall begins, wherever the stalactite is.
            if (behavior == Behavior.TimeDestroy && !IsInvoking("Restart"))
            {
                Invoke("Restart", InvokeTime);
            }
            if (behavior == Behavior.CoordDestroy)
            {
                // Reaching the limit schedules a reset in 3 s, otherwise a 6 s one is scheduled.
                // Whichever is scheduled first stands, because of the IsInvoking checks.
                if (thisTransform.position.y <= downLimit)
                {
                    isFall = false;
                    anim.Play("End");
                    if (!IsInvoking("Restart")) Invoke("Restart", 3f);
                }
                else
                {
                    if (!IsInvoking("Restart")) Invoke("Restart", 6f);
                }
            }
        }
    }

    void Restart()
    {
        isFall = false;
        anim.Play("Start");
        thisTransform.position = new Vector3(thisTransform.position.x, stalaktit_start, thisTransform.position.z);
    }
}
