/// <summary>
/// Joystick axis options: all axes, horizontal only, or vertical only.
/// </summary>
public enum JoystickMode{
    AllAxis, Horizontal, Vertical
}
