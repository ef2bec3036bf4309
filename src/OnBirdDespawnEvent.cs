/// <summary>
/// Sent by a bird that left the airspace.
/// </summary>
public class OnBirdDespawnEvent<T> : ShellEvent<T>
{
    public OnBirdDespawnEvent(T origin) : base(origin)
    {
        eventOrigin = origin;
    }
}
