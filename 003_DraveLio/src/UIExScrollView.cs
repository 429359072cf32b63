using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A scroll view that builds its rows itself: Init gives the row count and a binder, and the
/// view clones its original row under its grid as needed, reusing the live rows of an earlier Init,
/// and calls the binder with each row and its index.
/// </summary>
public class UIExScrollView : UIScrollView
{
	public class ExItem
	{
		public GameObject Target;
	}

	public UIGrid m_cGrid;
	public GameObject m_gObjOriItem;

	private List<ExItem> m_listItem = new List<ExItem>();

	public void Init(int _nCount, Action<ExItem, int> _dgBind)
	{
		// Rows a screen destroyed itself (UIAchievement drops its slots before each sort) are made again.
		m_listItem.RemoveAll(x => x.Target == null);
		for (int i = 0; i < _nCount; ++i)
		{
			if (m_listItem.Count <= i)
			{
				ExItem cNew = new ExItem();
				cNew.Target = NGUITools.AddChild(m_cGrid.gameObject, m_gObjOriItem);
				m_listItem.Add(cNew);
			}

			ExItem cItem = m_listItem[i];
			cItem.Target.SetActive(true);
			if (_dgBind != null)
				_dgBind(cItem, i);
		}

		for (int i = _nCount; i < m_listItem.Count; ++i)
			m_listItem[i].Target.SetActive(false);

		m_cGrid.Reposition();
		ResetPosition();
	}

	/// <summary>
	/// Destroys every row made so far.
	/// </summary>
	public void RemoveAll()
	{
		for (int i = 0; i < m_listItem.Count; ++i)
		{
			if (m_listItem[i].Target != null)
				UnityEngine.Object.Destroy(m_listItem[i].Target);
		}
		m_listItem.Clear();
	}

	public void OnDestroy()
	{
		Common.Util.Del(ref m_cGrid);
		Common.Util.Del(ref m_gObjOriItem);
		Common.Util.Del(ref m_listItem);
	}
}
