/// <summary>
/// Sent to the gems to return them all to their pool.
/// </summary>
public class OnGemClearAllEvent<T> : ShellEvent<T>
{
    public OnGemClearAllEvent(T origin) : base(origin)
    {
        eventOrigin = origin;
    }
}
