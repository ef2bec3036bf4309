/*
 * Spins the object about one axis by MaxSpeed degrees every frame, so the turn rate follows the
 * frame rate.
 */
using UnityEngine;

public class Rotator : MonoBehaviour
{

    public enum RotDirection{
        CCW = 1,
        CW = -1
    }
    public float MaxSpeed;
    public RotDirection Direction;
    public RotationDirection AxisRotation = RotationDirection.yAxis;

    // Update is called once per frame
    void Update()
    {
        if (AxisRotation == RotationDirection.yAxis) {
            transform.Rotate(0, MaxSpeed, 0);
        } else if (AxisRotation == RotationDirection.zAxis) {
            transform.Rotate(0, 0, MaxSpeed);
        } else {
            transform.Rotate(MaxSpeed, 0, 0);
        }
    }
}
