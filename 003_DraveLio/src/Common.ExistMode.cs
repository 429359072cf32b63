namespace Common
{
	/// <summary>
	/// How a load treats a missing resource: Fatal logs it as an error.
	/// </summary>
	public enum ExistMode
	{
		Fatal,
	}
}
