/// <summary>
/// Sent by a thrown food the player caught.
/// </summary>
public class OnFoodCatchEvent<T> : ShellEvent<T>
{
    public OnFoodCatchEvent(T origin) : base(origin)
    {
        eventOrigin = origin;
    }
}
