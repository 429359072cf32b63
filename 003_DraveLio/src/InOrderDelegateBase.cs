/*
 * Wraps one callback of the shared params-object signature together with an argument array;
 * executionDelegate passes its arguments to the callback and does nothing when no callback is set.
 */
using UnityEngine;

public class InOrderDelegateBase
{
	public delegate void delegateFunc(params object[] _arglist);
	
	public delegateFunc m_dgFunc;
	
	public object[] m_argList;
	
	public InOrderDelegateBase()
	{
	}
	
	public void setDelegate(delegateFunc _func, params object[] _arglist)
	{
		m_dgFunc = _func;
		m_argList = _arglist;
	}
	
	public void executionDelegate(params object[] _arglist)
	{
		if(m_dgFunc == null)
			return;
		
		m_dgFunc(_arglist);
	}
}
