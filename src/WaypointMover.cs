/*
 * Moves an object between Waypoint objects, each linked to neighbours in six directions. Awake
 * snaps the object to DefaultWaypoint. MoveTo takes a waypoint or looks one up by ID, and runs
 * only one move at a time. A move fires a start event, steps toward the target each frame, then
 * snaps onto it, updates the current waypoint and fires an arrive event. Destroying the mover ends
 * a move without arriving.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Waypoint : MonoBehaviour {
    public string WaypointID;
    public Waypoint Forward;
    public Waypoint Back;
    public Waypoint Left;
    public Waypoint Right;
    public Waypoint Top;
    public Waypoint Bottom;
}

public class WaypointEventData {
    public Waypoint WaypointData;
}

[System.Serializable]
public class OnArriveWaypointMoverEvent : UnityEvent<WaypointEventData> {

}

[System.Serializable]
public class OnWaypointMoveEvent : UnityEvent<WaypointEventData> {

}

public class WaypointMover : ShellGameObject
{
    public string DefaultWaypoint;
    public List<Waypoint> WaypointList;

    public float Speed = 15f;

    public OnArriveWaypointMoverEvent OnWaypointArriveEvent;
    public OnArriveWaypointMoverEvent OnWaypointStartMoveEvent;

    Waypoint currentWaypoint;
    bool isMovingToWaypoint;

    bool isActiveMoving = true;

    private void Awake()
    {
        // DefaultWaypoint must name an entry in WaypointList, because GetWaypoint returns null
        // otherwise.
        if (DefaultWaypoint.Length > 0)
        {
            var waypoint = GetWaypoint(DefaultWaypoint);
            transform.position = waypoint.gameObject.transform.position;
            currentWaypoint = waypoint;
        }
        else
        {
            Debug.LogError("Default waypoint must be set!");
        }
    }

    public Waypoint GetCurrentWaypointLocation() {
        return currentWaypoint;
    }

    public bool IsMoving()
    {
        return isMovingToWaypoint;
    }

    /// <summary>
    /// Linear search, so the first waypoint with a matching ID is returned.
    /// </summary>
    public Waypoint GetWaypoint(string waypointID) {
        int waypointSize = WaypointList.Count;
        for (int c = 0; c < waypointSize; c++) {
            if(WaypointList[c].WaypointID == waypointID) {
                return WaypointList[c];
            }
        }
        Debug.LogError("Waypoint not found!");
        return null;
    }

    public void MoveTo(Waypoint waypoint) {

        // A call made during a move is dropped, not queued.
        if (IsMoving() || !waypoint) {
            return;
        }
        isMovingToWaypoint = true;
        StartCoroutine(moveToPoint(waypoint));
    }

    public void MoveTo(string waypointID) {
        var wayPoint = GetWaypoint(waypointID);
        if (IsMoving() || !wayPoint) {
            return;
        }
        MoveTo(wayPoint);
    }

    public void NavigateFromCurrentWaypoint(NavigateTo nav) {
        // Only the Left and Right links are followed here.
        if (nav == NavigateTo.Left && currentWaypoint.Left) {
            MoveTo(currentWaypoint.Left);
        } else if (nav == NavigateTo.Right && currentWaypoint.Right) {
            MoveTo(currentWaypoint.Right);
        }
    }

    public Waypoint GetCurrentWaypoint() {
        return currentWaypoint;
    }

    IEnumerator moveToPoint(Waypoint waypoint) {

        float totalDist = Vector3.Distance(transform.position, waypoint.gameObject.transform.position); 

        WaypointEventData targetWaypointEventData = new WaypointEventData();
        targetWaypointEventData.WaypointData = waypoint;
        OnWaypointStartMoveEvent.Invoke(targetWaypointEventData);

        do {

            var oldPos= transform.position;
            // Moves Speed units per second along the current direction to the target.
            transform.position += Speed * Time.deltaTime * (waypoint.gameObject.transform.position - transform.position).normalized;

            yield return new WaitForEndOfFrame();
            float dist = Vector3.Distance(oldPos, transform.position);
            // Remaining distance drops by the distance actually moved. At Speed 15 and 60 fps a
            // frame covers 0.25, so a 20-unit trip loops about 60 frames before falling below 5.
            totalDist -= dist;
            
        } while (totalDist >= 5f && isActiveMoving);

        if (isActiveMoving) {
            // The final stretch of under 5 units is covered by this snap.
            transform.position = waypoint.gameObject.transform.position;
            currentWaypoint = waypoint;
            OnWaypointArriveEvent.Invoke(targetWaypointEventData);
            isMovingToWaypoint = false;
        }
    }

    protected override void OnDestroy()
    {
        // Ends the loop after its current frame and skips the arrival step, which leaves
        // isMovingToWaypoint set.
        isActiveMoving = false;
    }
}
