/// <summary>
/// Sent to the falling hazards to return them all to their pool.
/// </summary>
public class OnClearAllAnvils<T> : ShellEvent<T>
{
    public OnClearAllAnvils(T origin) : base(origin)
    {
        eventOrigin = origin;
    }
}
