/// <summary>
/// Sent to the bugs to return them all to their pool.
/// </summary>
public class OnBugClearEvent<T> : ShellEvent<T>
{
    public OnBugClearEvent(T origin) : base(origin)
    {
        eventOrigin = origin;
    }
}
