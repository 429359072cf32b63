/// <summary>
/// Holds one callback and the arguments it was set with.
/// </summary>
public class BaseDelegate
{
	public delegate void delegateFunc(params object[] _arglist);

	public delegateFunc m_dgFunc;

	public object[] m_argList;

	/// <summary>The stored delegate; null when none is set.</summary>
	public delegateFunc Delegate()
	{
		return m_dgFunc;
	}

	public void setDelegate(delegateFunc _func, params object[] _arglist)
	{
		m_dgFunc = _func;
		m_argList = _arglist;
	}

	/// <summary>
	/// Calls the set function with the given arguments; false when no function is set.
	/// </summary>
	public bool executionDelegate(params object[] _arglist)
	{
		if (m_dgFunc == null)
			return false;

		m_dgFunc(_arglist);
		return true;
	}
}
