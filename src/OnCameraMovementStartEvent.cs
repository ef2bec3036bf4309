/*
 * Shell event raised when a camera move begins; it carries the mover and the target snap location.
 */
using UnityEngine;

public class OnCameraMovementStartEvent<T> : ShellEvent<T>
    {
    public CameraSnapLocation SnapLocation;

    public OnCameraMovementStartEvent(T origin, CameraSnapLocation snapLocation) : base(origin)
    {
        eventOrigin = origin;
        SnapLocation = snapLocation;
    }
}
