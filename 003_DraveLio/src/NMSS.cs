/// <summary>
/// Clone returns object, so callers must cast the copy back to its type.
/// </summary>
public interface NMSS
{
    object Clone();
}
