/// <summary>
/// Sent by a falling hazard that went back to its pool.
/// </summary>
public class OnAnvilDespawnEvent<T> : ShellEvent<T>
{
    public OnAnvilDespawnEvent(T origin) : base(origin)
    {
        eventOrigin = origin;
    }
}
