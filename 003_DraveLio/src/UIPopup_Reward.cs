/*
 * Reward popup that lists one or more reward items as animated card slots, cloned from a template
 * into a table, with an optional title. Each SetRewardInfo overload first clears the slots from
 * the last use through Init, then builds new ones. When _bOnlyShow is false, it also adds the
 * amounts to the account info held by UserInfo and refreshes the top bar. Tapping the block area
 * calls OnOK, which closes the popup, clears the slots and runs the close callback once.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPopup_Reward : UIPopupBase {

	public UILabel			m_lblRewardTitle;
	public UILabel			m_lblRewardMsg;
	public UIRewardPopSlot	m_cOriRewardPopSlot;
	public UITable			m_cTableReward;
	public UISprite			m_sprTitleBg;

	private List<UIRewardPopSlot> m_cRewardSlotList = new List<UIRewardPopSlot>();

	//-----------------------------------------------------
	public override void Awake()
	{
		base.Awake();

		// Wires the inherited blocking area to send the "OnOK" event to this popup.
		UIOneButtonInstance cInst = m_gObjBlock.AddComponent<UIOneButtonInstance>();
		cInst.m_gObjEventTarget	= this.gameObject;
		cInst.m_strEvent		= "OnOK";
	}
	//-----------------------------------------------------
	public override void OpenPopup()
	{
		base.OpenPopup();
		this.gameObject.SetActive(true);

		AudioSource cAudioSource = sAudioManager.getInstance().EffectSoundPlay("SFX_UI_Advance_3");
	}
	//-----------------------------------------------------
	public override void ClosePopup()
	{
		base.ClosePopup();
		// Closing also destroys all reward slots and blanks the labels, so a reopened popup starts
		// empty.
		Init();
	}
	//-----------------------------------------------------
	protected void OnOK(GameObject _gObjsender)
	{
		ClosePopup();
		// Runs after ClosePopup and is cleared, so it fires once per assignment.
		if (m_dgSetClose != null) 
		{
			m_dgSetClose(null);
			m_dgSetClose = null;
		}
	}
	//-----------------------------------------------------
	public override void Init()
	{
		if ( null == m_cRewardSlotList )
		{
			m_cRewardSlotList = new List<UIRewardPopSlot>();
		}
		else
		{
			int nCount = 0;
			for (nCount = 0; nCount < m_cRewardSlotList.Count; nCount++)
			{
				// DestroyImmediate removes the old slots before new ones are added to the table in
				// the same frame.
				GameObject.DestroyImmediate(m_cRewardSlotList[nCount].gameObject);
			}
			m_cRewardSlotList.Clear();
		}

		m_lblRewardTitle.text = string.Empty;
		m_lblRewardMsg.text = string.Empty;	
	}
	//-----------------------------------------------------
	public void SetRewardInfo(string _strRewardTitle, string _strRewardMsg, COMMONTYPE.eREWARDTYPE _etype, int _count, bool _bOnlyShow = true)
	{
		Init();

		m_lblRewardTitle.text = string.Format("[FF937A]{0}[-]", _strRewardTitle);
		m_sprTitleBg.enabled = true;
		// The title background width is the label width plus the sprite's left border. For
		// example, 200 + 12 gives 212.
		m_sprTitleBg.width = m_lblRewardTitle.width + (int)m_sprTitleBg.border.x;
		// With a title, the message sits at y = 110. The untitled overloads use 150.
		m_lblRewardMsg.transform.localPosition = new Vector3(0.0f, 110.0f, 0.0f);
		m_lblRewardMsg.text = _strRewardMsg;

		UIRewardPopSlot cSlot = NGUITools.AddChild(m_cTableReward.gameObject, m_cOriRewardPopSlot.gameObject).GetComponent<UIRewardPopSlot>();        
		// If the clone lacks a slot component, the method stops here and no reward is applied.
		if ( null == cSlot ) return;

		cSlot.SetSlot(_etype, _count);
    	m_cRewardSlotList.Add(cSlot);

		if (!_bOnlyShow)
		{
			//실제 적용
			SetDataRewardValue(_etype, _count);
			UI_Manager.Instance.cTopBar.Refresh(UITopBar.eRefreshType.RT_ALL);
		}

		// A single slot starts its reveal with no delay.
		StartCoroutine(cSlot.TweenStart());
	}
	//-----------------------------------------------------
	public void SetRewardInfo(string _strRewardMsg, COMMONTYPE.eREWARDTYPE _etype, int _count, bool _bOnlyShow = true)
	{
		Init();
		
		m_sprTitleBg.enabled = false;

		m_lblRewardMsg.transform.localPosition = new Vector3(0.0f, 150.0f, 0.0f);
		m_lblRewardMsg.text = _strRewardMsg;
		
		UIRewardPopSlot cSlot = NGUITools.AddChild(m_cTableReward.gameObject, m_cOriRewardPopSlot.gameObject).GetComponent<UIRewardPopSlot>();
		if (null == cSlot) return;

		cSlot.SetSlot(_etype, _count);
		m_cRewardSlotList.Add(cSlot);
		
		if (!_bOnlyShow)
		{
			//실제 적용
			SetDataRewardValue(_etype, _count);
			UI_Manager.Instance.cTopBar.Refresh(UITopBar.eRefreshType.RT_ALL);
		}

		m_cTableReward.Reposition();
		StartCoroutine(cSlot.TweenStart());
    }
	//-----------------------------------------------------
	public void SetRewardInfo(string _strRewardMsg, Dictionary<COMMONTYPE.eREWARDTYPE, int>_dicRewardInfoList, bool _bOnlyShow = true)
	{
		Init();

		m_sprTitleBg.enabled = false;

		m_lblRewardMsg.transform.localPosition = new Vector3(0.0f, 150.0f, 0.0f);
		m_lblRewardMsg.text = _strRewardMsg;

		int nIndex = 0;
		UIRewardPopSlot cSlot = null;
		foreach( KeyValuePair<COMMONTYPE.eREWARDTYPE, int> _kvp in _dicRewardInfoList)
		{
			cSlot = NGUITools.AddChild(m_cTableReward.gameObject, m_cOriRewardPopSlot.gameObject).GetComponent<UIRewardPopSlot>();
			// A clone without the component is skipped and does not count toward the limit or the
			// stagger.
			if (null == cSlot) continue;

        	cSlot.SetSlot(_kvp.Key, _kvp.Value);
			m_cRewardSlotList.Add(cSlot);
            
			if (!_bOnlyShow)
			{
				//실제 적용
				SetDataRewardValue(_kvp.Key, _kvp.Value);
			}

			// Each slot starts 0.5 s after the one before it: the first at 0, the third at 1.0 s.
			StartCoroutine(cSlot.TweenStart(nIndex * 0.5f));
			nIndex++;

			// At most five slots are built. Later entries in enumeration order are neither shown
			// nor applied.
			if(5 == nIndex)break;
		}

		m_cTableReward.Reposition();

		if (!_bOnlyShow)
		{
			// The top bar is refreshed once, after all amounts have been added.
			UI_Manager.Instance.cTopBar.Refresh(UITopBar.eRefreshType.RT_ALL);
		}
    }
	//-----------------------------------------------------
	private void SetDataRewardValue(COMMONTYPE.eREWARDTYPE _etype, int _count)
	{
		// Reward types outside these six cases leave the account values unchanged.
		switch (_etype)
		{
			case COMMONTYPE.eREWARDTYPE.GOLD:
				UserInfo.getInstance().m_cAccountInfo.gold += _count;
				break;
			case COMMONTYPE.eREWARDTYPE.CASH:
				UserInfo.getInstance().m_cAccountInfo.cash += _count;
				break;
			case COMMONTYPE.eREWARDTYPE.ACTION:
				UserInfo.getInstance().m_cAccountInfo.action += _count;
				break;
			case COMMONTYPE.eREWARDTYPE.BATTLE:
				UserInfo.getInstance().m_cAccountInfo.battle += _count;
				break;
			case COMMONTYPE.eREWARDTYPE.DUNGEON:
				UserInfo.getInstance().m_cAccountInfo.dungeon += _count;
				break;
			case COMMONTYPE.eREWARDTYPE.ADMISSION:
				UserInfo.getInstance().m_cAccountInfo.admission += _count;
				break;
		}
	}
	//-----------------------------------------------------
	private void SkipAnimation()
	{
		// Only the first slot's animation is skipped.
		if (null != m_cRewardSlotList)
		{
			if (1 <= m_cRewardSlotList.Count)
			{
				m_cRewardSlotList[0].Skip();
			}
		}
	}
	//-----------------------------------------------------
	public override void OnDestroy()
	{
        Common.Util.Del(ref m_lblRewardMsg);
		Common.Util.Del(ref m_cOriRewardPopSlot);
		Common.Util.Del(ref m_cRewardSlotList);
		Common.Util.Del(ref m_cTableReward);
		base.OnDestroy();
	}
}//end of UIPopup_Reward
