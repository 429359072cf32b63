/// <summary>
/// An instance compares itself to a T and returns an int; each implementer sets what that int
/// means.
/// </summary>
public interface IObjectCompare<T>
{
	int	Compare(T target);
}
