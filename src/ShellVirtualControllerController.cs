/*
 * Holds a reference to a ShellVirtualJoystick.
 */
using UnityEngine;

public class ShellVirtualControllerController : ShellGameObject
{
    public ShellVirtualJoystick Joystick;
}
