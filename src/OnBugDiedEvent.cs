/// <summary>
/// Sent by a bug that died.
/// </summary>
public class OnBugDiedEvent<T> : ShellEvent<T>
{
    public OnBugDiedEvent(T origin) : base(origin)
    {
        eventOrigin = origin;
    }
}
