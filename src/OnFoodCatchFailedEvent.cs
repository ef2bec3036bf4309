/// <summary>
/// Sent by a thrown food that landed on the tower uncaught.
/// </summary>
public class OnFoodCatchFailedEvent<T> : ShellEvent<T>
{
    public OnFoodCatchFailedEvent(T origin) : base(origin)
    {
        eventOrigin = origin;
    }
}
