/*
 * Caches the required Joystick component in Start and exposes it. GetJoyStick returns null before
 * Start has run.
 */
using UnityEngine;


[RequireComponent(typeof(Joystick))]
public class ShellVirtualJoystick : ShellGameObject {

    private Joystick joystick;

    private void Start() {
        joystick = GetComponent<Joystick>();
    }

    public Joystick GetJoyStick() {
        return joystick;
    }
}
