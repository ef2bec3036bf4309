/// <summary>
/// Sent by a gem the player touched.
/// </summary>
public class OnGemCollectedEvent<T> : ShellEvent<T>
{
    public OnGemCollectedEvent(T origin) : base(origin)
    {
        eventOrigin = origin;
    }
}
