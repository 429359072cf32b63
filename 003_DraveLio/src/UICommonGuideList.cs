/*
 * Builds the numbered slot list of a guide panel under a grid. Slots named "1", "2", and so on are
 * reused if they already exist, or else cloned from the dummy template, and their components are
 * collected in order. An optional advice callback decides whether the advice button is shown, and
 * OnAdvice calls it when that button fires.
 */
using UnityEngine;
using System.Collections.Generic;

public class UICommonGuideList : MonoBehaviour
{

	[HideInInspector]
	public List<UICommonGuideListSlot> m_cSlotList;

	public UICommonGuideListSlot m_cDummy;
	public UIScrollView m_cScrollView;
	public UIGrid m_cGrid;

	public GameObject m_gObjAdviceButton;

	//-----------------------------------------------------
	public delegate void OnClickAdviceDelegate();
	private OnClickAdviceDelegate m_delegateOnClickAdvice;

	//-----------------------------------------------------
	public void Awake()
	{
		// SetGuide appends to this list, so it must exist before SetGuide is first called.
		m_cSlotList = new List<UICommonGuideListSlot>();
	}
	//-----------------------------------------------------
	public void SetGuide(int _nCount, OnClickAdviceDelegate _delegateOnClickAdvice)
	{
		for (int i=0; i<_nCount; i++)
		{
			// Slot names are 1-based: i = 0 looks for a child named "1".
			// UICommonGuideListSlot.OnClickSlot turns that name back into the 0-based index.
			GameObject objSlot = Common.Util.getFindChild( m_cGrid.gameObject, (i+1).ToString(), true);
			if ( null == objSlot )
			{
				// A missing slot is cloned from the dummy and named so the next search finds it.
				objSlot = NGUITools.AddChild(m_cGrid.gameObject, m_cDummy.gameObject);
				objSlot.name = (i+1).ToString();
			}
			
			UICommonGuideListSlot cSlot = objSlot.GetComponent<UICommonGuideListSlot>();
			m_cSlotList.Add( cSlot );
		}

		m_delegateOnClickAdvice = _delegateOnClickAdvice;

		// The button is shown only when a callback was given.
		m_gObjAdviceButton.SetActive( _delegateOnClickAdvice!=null  );
	}

	//-----------------------------------------------------
	private void OnAdvice(GameObject _gObjsender)
	{
		if (m_delegateOnClickAdvice != null)
		{
			m_delegateOnClickAdvice();
		}
	}
	//-----------------------------------------------------
	public void OnDestroy()
	{
		Common.Util.Del<UICommonGuideListSlot>(ref m_cDummy);
		Common.Util.Del<UIScrollView>(ref m_cScrollView);
		Common.Util.Del<UIGrid>(ref m_cGrid);
		
		Common.Util.Del<GameObject>(ref m_gObjAdviceButton);

		m_cSlotList.Clear();
		m_cSlotList = null;
	}
}
