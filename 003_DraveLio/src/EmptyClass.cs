using UnityEngine;

/// <summary>
/// Empty values handed to click handlers called from code instead of a button.
/// </summary>
public static class EmptyClass
{
	/// <summary>
	/// The sender of a click not made on an object.
	/// </summary>
	public static readonly GameObject EmptyObj = null;
}
