/*
 * Moves this object toward a CameraSnapLocation at Speed units per second and handles one move at
 * a time. Two serializable UnityEvents report the start and the arrival, and each carries this
 * mover and the target. MoveTo hands the work to a coroutine that steps the transform every frame
 * until it reaches or would pass the target. It then places the object exactly on the target and
 * waits one more frame before raising the arrival event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class CameraMovementStartUnityEvent : UnityEvent<OnCameraMovementStartEvent<CameraMovementSnapper>>
{
}

[Serializable]
public class CameraMovementArriveUnityEvent : UnityEvent<OnCameraMovementArriveEvent<CameraMovementSnapper>>
{

}

public class CameraMovementSnapper : MonoBehaviour
{
    public CameraMovementStartUnityEvent OnCameraMovementStart;
    public CameraMovementArriveUnityEvent OnCameraArrive;

    private bool isMoving = false;
    public float Speed = 2f;
    public void MoveTo(CameraSnapLocation snapLocation)
    {
        // A request made while a move is running is dropped, not queued.
        if(isMoving)
        {
            return;
        }
        StartCoroutine(snapLogic(snapLocation));
    }

    private IEnumerator snapLogic(CameraSnapLocation snapLocation)
    {
        isMoving = true;
        // The distance is measured once, at the start, and every step is compared against it.
        float dist = Vector3.Distance(transform.position, snapLocation.transform.position);
        float distCovered = 0;
        Vector3 originPos = transform.position; 

        OnCameraMovementStart.Invoke(new OnCameraMovementStartEvent<CameraMovementSnapper>(this, snapLocation));

        do
        {
            
            // The direction is worked out again each frame from the current position, so each step
            // heads straight at the target.
            Vector3 fw = (snapLocation.transform.position - transform.position).normalized;

            Vector3 tempPos = transform.position;

            tempPos += Speed * Time.deltaTime * fw;

            // Progress is measured from the start point, so the loop ends on the first step that
            // reaches the target or would overshoot it; the final frame then snaps to the target.
            distCovered = Vector3.Distance(tempPos, originPos);
            if (distCovered > dist)
            {
                // For example, with dist 1 and a step that lands 1.2 from the origin, the step is
                // not applied and distCovered becomes 2, which ends the loop.
                distCovered = dist + 1f;
            }
            else
            {
                transform.position = tempPos;
            }

            yield return new WaitForEndOfFrame();
        } while (distCovered < dist);
        // isMoving is cleared before the arrival event, so a listener can start a new move from
        // that event.
        isMoving = false;
        transform.position = snapLocation.transform.position;

        yield return null;

        OnCameraArrive.Invoke(new OnCameraMovementArriveEvent<CameraMovementSnapper>(this, snapLocation));
    }
}
