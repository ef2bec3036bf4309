/*
 * Bobs the object up and down by adding a sine-driven velocity to its height each frame, capped at
 * MaxDistance times Speed.
 */
using UnityEngine;

public class Floater : ShellGameObject
{

    [Range(0f, 1f)]
    public float MaxDistance = 0.5f;
    public float Speed = 10f;
    
    void Update()
    {
        Vector3 pos = transform.position;
        float dist = Mathf.Clamp(Mathf.Sin(Time.time), -MaxDistance, MaxDistance);
        pos.y += dist * Time.deltaTime * Speed;
        transform.position = pos;
    }
}
