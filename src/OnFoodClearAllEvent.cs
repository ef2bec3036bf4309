/// <summary>
/// Sent to the foods to return them all to their pool.
/// </summary>
public class OnFoodClearAllEvent<T> : ShellEvent<T>
{
    public OnFoodClearAllEvent(T origin) : base(origin)
    {
        eventOrigin = origin;
    }
}
