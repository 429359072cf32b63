/*
 * A singleton that keeps one InOrderClass component per eInOrderType on its own GameObject.
 * SetDelegateList fills a type's component and CallNext advances it. Init must run first, because
 * SetDelegateList uses the dictionary without a null check.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InOrderDelegateManager : SingletonTemplate<InOrderDelegateManager> {
	
	Dictionary<eInOrderType, InOrderClass> m_dicInOrder;
	
	public bool IsCallEndLoading
	{
		get; set;
	}
	
	// Use this for initialization
	public void Init () 
	{
		if(m_dicInOrder == null)
			m_dicInOrder = new Dictionary<eInOrderType, InOrderClass>();
	}
	
	public void SetDelegateList(eInOrderType _type, params InOrderDelegateBase.delegateFunc[] _delList)
	{
		// A new type gets a new component; for an existing type the queue is emptied and refilled,
		// so entries that have not run yet are dropped.
		if(!m_dicInOrder.ContainsKey(_type))
		{
			InOrderClass component = base.gameObject.AddComponent<InOrderClass>();
			
			for(int i=0; i<_delList.Length; i++)
			{
				component.AddCallDelegate(_delList[i]);
			}
			
			m_dicInOrder.Add(_type, component);
		}
		else
		{
			m_dicInOrder[_type].ClearCallDelegate();
			
			for(int i=0; i<_delList.Length; i++)
			{
				m_dicInOrder[_type].AddCallDelegate(_delList[i]);
			}
		}
	}
	
	/// <summary>
	/// Calls the next.
	/// </summary>
	public void CallNext(eInOrderType _type, params object[] _arglist)
	{
		if(m_dicInOrder == null)
			return;
		
		if(m_dicInOrder.ContainsKey(_type))
		{
			m_dicInOrder[_type].Next(_arglist);
		}
	}
	
	/// <summary>
	/// Removes the in order class.
	/// </summary>
	public void RemoveInOrderClass(eInOrderType _type)
	{
		if(m_dicInOrder == null)
			return;
		
		if(m_dicInOrder.ContainsKey(_type))
		{
			// The entry is removed from the dictionary right away, so CallNext for this type then
			// does nothing.
			Destroy(m_dicInOrder[_type]);
			
			bool bResult = m_dicInOrder.Remove(_type);
		}
	}
	
	void End(params object[] _arglist)
	{
		// The flag keeps repeated calls from starting EndLoading more than once.
		if(!IsCallEndLoading)
		{
			StartCoroutine(EndLoading());
		}
		
		IsCallEndLoading = true;
	}
	
	IEnumerator EndLoading()
	{
		// Waits for the loading instance's coroutine to finish before starting the scene manager's
		// final task.
		yield return StartCoroutine(LoadingInstance.Instance.waitForEnd());
		yield return StartCoroutine(SceneManager.Instance.LastTaskCompleted(1.2f));
	}
	
	public void OnDestroy()
	{
		m_dicInOrder.Clear();
		m_dicInOrder = null;
	}
}
