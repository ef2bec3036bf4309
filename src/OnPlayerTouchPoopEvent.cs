/// <summary>
/// Sent by a poop the player stepped on.
/// </summary>
public class OnPlayerTouchPoopEvent<T> : ShellEvent<T>
{
    public OnPlayerTouchPoopEvent(T origin) : base(origin)
    {
        eventOrigin = origin;
    }
}
