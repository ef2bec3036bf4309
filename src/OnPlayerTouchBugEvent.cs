/// <summary>
/// Sent by a bug the player touched.
/// </summary>
public class OnPlayerTouchBugEvent<T> : ShellEvent<T>
{
    public OnPlayerTouchBugEvent(T origin) : base(origin)
    {
        eventOrigin = origin;
    }
}
