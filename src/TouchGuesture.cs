/*
 * Turns the first touch, or the left mouse button, into tap and swipe events. A press fires
 * OnTapEvent at once with start equal to end. A release builds SwipeData from the stored start
 * position and time, and fires OnSwipeDone if the pointer moved more than half a pixel. When
 * BlockUIInteraction is set, input over any UI raycast target is ignored. hasTappedNative offers
 * the same press test as a polled query.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TouchData {
    public Vector3 TouchStartPos;
    public Vector3 TouchEndPos;
}

public class SwipeData : TouchData {

    public float SwipeAngle;
    public float SwipeDist;
    public float SwipeDuration;

    /// <summary>
    /// Swaps x and z, so a screen point (x, y, 0) becomes (0, y, x).
    /// </summary>
    private Vector3 swapVectorX(Vector3 v) {
        return new Vector3(v.z, v.y, v.x);
    }

    /// <summary>
    /// From start (0,0,0) to end (3,4,0), the 3D form gives (0, 0.8, 0.6) and the plain form gives
    /// (0.6, 0.8, 0).
    /// </summary>
    public Vector3 GetSwipeDirection(bool convertTo3DSpace = true) {

        return convertTo3DSpace ?
            (swapVectorX(TouchEndPos) - swapVectorX(TouchStartPos)).normalized :
            (TouchEndPos - TouchStartPos).normalized;
    }
}

[System.Serializable]
public class TouchSwipeGuestureEvent : UnityEngine.Events.UnityEvent<SwipeData> { }

[System.Serializable]
public class TapGuestureEvent : UnityEngine.Events.UnityEvent<TouchData> { }

public class TouchGuesture : ShellGameObject
{
    public TouchSwipeGuestureEvent OnSwipeDone;
    public TapGuestureEvent OnTapEvent;
    private Vector3 onTouchStartPosition = Vector3.zero;
    private Vector3 onTouchEndPosition = Vector3.zero;
    private float swipeAngle;
    private float swipeDist;
    private float swipeStartTime;
    
    public float SwipeLengthThreshold = 2.5f;
    public bool BlockUIInteraction = true;

    private bool IsPointerOverUIObject() {
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
        eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
        // A hit from any raycaster counts as being over UI.
        return results.Count > 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (BlockUIInteraction && IsPointerOverUIObject()) {
            return;
        }
        //mobile
        if (Input.touchCount > 0)
        {
            // Only the first touch is tracked. A press also records the start time used for
            // SwipeDuration.
            Touch t = Input.GetTouch(0);
            if (t.phase == TouchPhase.Began)
            {
                onTouchStartPosition = t.position;
                swipeStartTime = Time.time;

                TouchData td = new TouchData();
                td.TouchStartPos = onTouchStartPosition;
                td.TouchEndPos = td.TouchStartPos;
                OnTapEvent.Invoke(td);
            }
            else if (t.phase == TouchPhase.Ended)
            {
                
                SwipeData sd = setUpSwipeData(t.position);
                if (sd.SwipeDist > 0.5f) {
                    OnSwipeDone.Invoke(sd);
                }


            }
        }

        //for debugging
        else if (Input.GetMouseButtonDown(0))
        {
            onTouchStartPosition = Input.mousePosition;
            swipeStartTime = Time.time;

            TouchData td = new TouchData();
            td.TouchStartPos = onTouchStartPosition;
            td.TouchEndPos = td.TouchStartPos;
            OnTapEvent.Invoke(td);
        }

        else if (Input.GetMouseButtonUp(0))
        {
            SwipeData sd = setUpSwipeData(Input.mousePosition);
            if (sd.SwipeDist > 0.5f)
            {
                OnSwipeDone.Invoke(sd);
            }

        }
    }

    SwipeData setUpSwipeData(Vector3 touchEnd) {
        onTouchEndPosition = touchEnd;
        // The angle runs from start to end, despite the order of the arguments.
        swipeAngle = getAngle(onTouchEndPosition, onTouchStartPosition);
        swipeDist = Vector3.Distance(onTouchStartPosition, onTouchEndPosition);
        SwipeData sd = new SwipeData();
        sd.TouchStartPos = onTouchStartPosition;
        sd.TouchEndPos = onTouchEndPosition;
        sd.SwipeAngle = swipeAngle;
        sd.SwipeDist = swipeDist;
        sd.SwipeDuration = Time.time - swipeStartTime;
        return sd;
    }

    float getAngle(Vector3 end, Vector3 start)
    {
        var X = end.x - start.x;
        var Y = end.y - start.y;
        var angle = Mathf.Atan2(Y, X) * Mathf.Rad2Deg;
        // Maps atan2's range of -180 to 180 onto 0 to 360. A straight-down swipe gives -90, which
        // comes back as 270.
        return (angle < 0) ? 360 - Mathf.Abs(angle) : angle;
    }

    public bool hasTappedNative(bool ignoreTapOnUI = true) {

        if (IsPointerOverUIObject() && ignoreTapOnUI) {
            return false;
        }

        // When a touch exists but has not just begun, the mouse check is skipped.
        if (Input.touchCount > 0)
        {
            Touch t = Input.GetTouch(0);
            if (t.phase == TouchPhase.Began)
            {
                
                return true;
                
            }
        }

        else if (Input.GetMouseButtonDown(0))
        {

            return true;
        }

        return false;
    }
}
