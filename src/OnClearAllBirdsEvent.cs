/// <summary>
/// Sent to the birds to return them all to their pool.
/// </summary>
public class OnClearAllBirdsEvent<T> : ShellEvent<T>
{
    public OnClearAllBirdsEvent(T origin) : base(origin)
    {
        eventOrigin = origin;
    }
}
