namespace Charts
{
	/// <summary>
	/// Loading parts the world boss room closes: the wait at its custom init is the centre spinner.
	/// </summary>
	public static class Const
	{
		public const eLoadingType LOADING_CUSTOM_INIT_IGM_WAIT = eLoadingType.LT_CENTER_ROUND;
	}
}
