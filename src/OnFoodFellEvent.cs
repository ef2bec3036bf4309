/// <summary>
/// Sent by a food that fell off the tower.
/// </summary>
public class OnFoodFellEvent<T> : ShellEvent<T>
{
    public OnFoodFellEvent(T origin) : base(origin)
    {
        eventOrigin = origin;
    }
}
