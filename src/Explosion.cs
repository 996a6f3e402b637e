/*
 * When spawned, flashes the level background and shakes the main camera for half a second. Each
 * frame it moves the camera by a random offset of up to 0.2 units in place of its last one, then
 * takes its offset off again, so that explosions that overlap leave the camera where it was.
 */
using UnityEngine;
using System.Collections;

public class Explosion : MonoBehaviour
{
    IEnumerator Start()
    {
        Transform thisTransform = Camera.main.transform;
        Vector3 shakeOffset = Vector3.zero;
        float shakeTime = 0.5f;
        float shakeAmount = 0.2f;

        LevelBackground.instance.PlayFlashEffect();
        while (shakeTime > 0)
        {
            thisTransform.position -= shakeOffset;
            shakeOffset = Random.insideUnitSphere * shakeAmount;
            shakeTime -= Time.deltaTime;
            thisTransform.position += shakeOffset;
            // Waits one frame before the next offset.
            yield return 0;
        }
        thisTransform.position -= shakeOffset;
        shakeOffset = Vector3.zero;
    }
}
