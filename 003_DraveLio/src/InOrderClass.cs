/*
 * Runs a queue of callbacks one at a time, each only when Next is called. Next dequeues the oldest
 * entry, updates the progress figures, and invokes the entry one frame later through a coroutine,
 * using the arguments given to Next.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InOrderClass : MonoBehaviour 
{
	Queue<InOrderDelegateBase> m_InOrderDelegate;
	
	public int m_nProgressPercent;
	public int m_nTotalCount;
	
	void Awake()
	{
		if(m_InOrderDelegate == null)
			m_InOrderDelegate = new Queue<InOrderDelegateBase>();
		
		m_nProgressPercent = 0;
		m_nTotalCount = 0;
	}
	
	/// <summary>
	/// Adds the call delegate.
	/// </summary>
	public void AddCallDelegate(InOrderDelegateBase.delegateFunc _func, params object[] _arglist)
	{
		InOrderDelegateBase inorderdelegate = new InOrderDelegateBase();
		inorderdelegate.m_dgFunc = _func;
		inorderdelegate.m_argList = _arglist;
		
		m_InOrderDelegate.Enqueue(inorderdelegate);
		
		// The total becomes the queue length right after this enqueue and is the base for
		// CalculatePogressPercent.
		m_nTotalCount = m_InOrderDelegate.Count;
	}
	
	/// <summary>
	/// Clears the call delegate.
	/// </summary>
	public void ClearCallDelegate()
	{
		m_InOrderDelegate.Clear();
	}
	
	/// <summary>
	/// Runs the next queued delegate.
	/// </summary>
	public void Next(params object[] _arglist)
	{
		if(m_InOrderDelegate == null)
			return;
		
		if(m_InOrderDelegate.Count <= 0)
			return;
		
		InOrderDelegateBase cInorderDelegate = null;
		cInorderDelegate = m_InOrderDelegate.Dequeue();
		if(cInorderDelegate != null)
		{
			CalculatePogressPercent();
						
			// Arguments stored by AddCallDelegate are replaced here by the ones passed to Next.
			cInorderDelegate.m_argList = _arglist;
			
			StartCoroutine(excuteNextDelegate(cInorderDelegate));
		}
	}
	
	public void CalculatePogressPercent()
	{
		// Gives the share of entries already dequeued; e.g. with 4 queued, the first Next gives (4
		// - 3) / 4 = 25 percent.
		float pogress = (float)(m_nTotalCount - m_InOrderDelegate.Count) / (float)m_nTotalCount;
		m_nProgressPercent = (int)(pogress * 100);
		
		Debug.Log(m_nProgressPercent.ToString());
	}
	
	/// <summary>
	/// Executes the next delegate after one frame.
	/// </summary>
	/// <param name='_cNextDelegate'>
	/// The delegate to execute.
	/// </param>
	IEnumerator excuteNextDelegate(InOrderDelegateBase _cNextDelegate)
	{
		
		// Because of the one-frame wait, the callback never runs inside the Next call that
		// scheduled it.
		yield return null;
		_cNextDelegate.executionDelegate(_cNextDelegate.m_argList);		
		
	}
	
	public void OnDestroy()
	{
		Common.Util.Del(ref m_InOrderDelegate);
	}
}
