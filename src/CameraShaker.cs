/*
 * Shakes the camera vertically for a set time, then eases it back toward the Pivot's position and
 * snaps it there. Shake first stops every coroutine running on this component, so a new shake
 * replaces one already in progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraShaker : MonoBehaviour {

    public GameObject Pivot;

    bool isShaking;

    public void Shake(Vector3 dir, float duration, float easeOutDuration) {
        StopAllCoroutines();
        StartCoroutine(shakeLogic(dir, duration, easeOutDuration));
    }

    IEnumerator shakeLogic(Vector3 dir, float shakeTime, float easeOutDuration) {

        float timer = 0f;

        isShaking = true;
        float threshold = 0.02f;

        do {
            float x = Random.Range(dir.x * -threshold, dir.x);
            float z = Random.Range(dir.z * -threshold, dir.z);
            // With dir.y 1 the offset falls between -0.02 and 1, so the shake leans strongly
            // upward.
            float y = Random.Range(dir.y * -threshold, dir.y);

            Vector3 targetShake = new Vector3(transform.position.x, y + transform.position.y, transform.position.z);
            transform.position = Vector3.Slerp(transform.position, targetShake, Time.deltaTime * 15f);

            timer += Time.deltaTime;

            yield return null;
        } while (timer <= shakeTime);

        timer = 0f;

        do {
            // easeOutDuration serves both as the lerp rate and as the length of this phase.
            transform.position = Vector3.Lerp(transform.position, Pivot.transform.position, Time.deltaTime * easeOutDuration);

            timer += Time.deltaTime;
            yield return null;
        } while (timer <= easeOutDuration);

        yield return null;
        isShaking = false;

        transform.position = Pivot.transform.position;
    }
}
