/*
 * Trigger pad that flips an on/off state when an object on layer 9 or 15 enters. It plays the
 * matching sprite animation, passes the new state to its platform, and then ignores further
 * entries for 0.1 seconds.
 */
using UnityEngine;
using System.Collections;

public class TriggerMovingPlatformTrig : MonoBehaviour
{
    public TriggerMovingPlatform trigPlatform;
    public PackedSprite ps;
    private bool isOn;
    private bool canTrigger;

    private void Awake()
    {
        canTrigger = true;
        isOn = false;
    }

    void OnTriggerEnter(Collider c)
    {
        if (canTrigger && trigPlatform != null)
        {
            if (c.gameObject.layer == 9 || c.gameObject.layer == 15)
            {
                isOn = !isOn;
                if (isOn)
                {
                    ps.PlayAnim("triggeron");
                }
                else
                {
                    ps.PlayAnim("triggeroff");
                }
                trigPlatform.TriggerHit(isOn);
                // This is closed before the coroutine starts, so another collider entering within
                // that window cannot toggle the state a second time.
                canTrigger = false;
                StartCoroutine(DoDelay());
            }
        }        
    }

    IEnumerator DoDelay()
    {
        yield return new WaitForSeconds(0.1f);
        canTrigger = true;
    }
}
