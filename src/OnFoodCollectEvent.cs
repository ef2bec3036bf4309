/// <summary>
/// Sent by a food the player touched.
/// </summary>
public class OnFoodCollectEvent<T> : ShellEvent<T>
{
    public OnFoodCollectEvent(T origin) : base(origin)
    {
        eventOrigin = origin;
    }
}
