/// <summary>
/// Sent by a rocket the player mounted.
/// </summary>
public class OnPlayerMountRocketEvent<T> : ShellEvent<T>
{
    public OnPlayerMountRocketEvent(T origin) : base(origin)
    {
        eventOrigin = origin;
    }
}
