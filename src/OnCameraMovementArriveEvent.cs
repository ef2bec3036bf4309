/*
 * Shell event raised when a camera move ends; it carries the mover and the snap location reached.
 */
using UnityEngine;
public class OnCameraMovementArriveEvent<T> : ShellEvent<T>
{
    public CameraSnapLocation SnapLocation;

    public OnCameraMovementArriveEvent(T origin, CameraSnapLocation snapLocation) : base(origin)
    {
        eventOrigin = origin;
        SnapLocation = snapLocation;
    }
}
