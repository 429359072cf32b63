/// <summary>
/// Implementers get OnCutInEnded, which takes no arguments and returns nothing.
/// </summary>
public interface CutInDirection
{
	void OnCutInEnded();
}
