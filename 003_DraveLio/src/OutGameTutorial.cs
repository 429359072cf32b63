/*
 * Runs an out-of-game tutorial as a queue of steps shown by four views: NPC speech bubble, touch
 * indicator, image tip and dialog. StartTutorial splits the incoming items into runs of
 * consecutive same-type entries and starts the first run through CheckData. CheckData shows the
 * matching view, loads the run into it with SetData, starts it with DoAction and removes it from
 * the queue. Each view reports back through its On...TutorialDone handler, which hides the view
 * and calls CheckData for the next run. When the queue is empty, the tutorial is ended in
 * TutorialManager and the callback from StartTutorial fires once.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class OutGameTutorial : MonoBehaviour 
{
	// Member Variable
	public	TutorialNPC				m_cNPC;
	public	TutorialIndicator		m_cIndicator;
	public	TutorialInstruction		m_cInstruction;
	public	TutorialDialog			m_cDialog;
	public	GameObject				m_gObjTestSkipBtn;
	public	GameObject				m_gObjSkipBtnMain;
	public	List<string>			m_lNPCSubtitle = new List<string>();
	/// <summary>
	/// Queue of pending runs; CheckData always takes index 0 as the next run and removes it once
	/// started.
	/// </summary>
	private	List<List<TutorialInfo>>m_lTutorial = new List<List<TutorialInfo>>();
	/// <summary>
	/// Chooses how the tutorial ends when the queue runs out: true only clears the tutorial flags,
	/// false calls TutorialManager.DoneTutorial.
	/// </summary>
	private	bool					m_bCustomTutorial = false;
	
	private	BaseDelegate.delegateFunc m_func;

	/// <summary>
	/// Hides all four views without clearing their queued data; ClearAllData resets each view's
	/// data first and then calls this.
	/// </summary>
	public void Reset()
	{
		if(null != m_cNPC)
			m_cNPC.gameObject.SetActive(false);
		if(null != m_cIndicator)
			m_cIndicator.gameObject.SetActive(false);
		if(null != m_cInstruction)
			m_cInstruction.gameObject.SetActive(false);
		if(null != m_cDialog)
			m_cDialog.gameObject.SetActive(false);
	}

	/// <summary>
	/// 내부 데이터 초기화 (메인씬 직접 돌입시 한번만 호출돠게)
	/// </summary>
	public void ClearAllData()
	{
		if(null != m_cNPC)
			m_cNPC.Reset();
		if(null != m_cIndicator)
			m_cIndicator.Reset();
		if(null != m_cInstruction)
			m_cInstruction.Reset();
		if(null != m_cDialog)
			m_cDialog.Reset();
		Reset();
	}

	public void StartTutorial(List<TutorialInfo> _items, bool _bCustom, BaseDelegate.delegateFunc _func = null)
	{
		// Set before the empty check, so a null or empty list still updates the custom flag while
		// doing nothing else.
		m_bCustomTutorial = _bCustom;
		if(null == _items || _items.Count <= 0)
			return;

		m_func = _func;

		// The test skip button follows the first item's flag only once the scene manager reports
		// done; otherwise its current state is kept.
		if(SingletonTemplate<SceneManager>.Instance.IsDone)
		{
			m_gObjTestSkipBtn.SetActive(_items[0].m_bNeedSkipButton);
		}


		// Skip 시 보상 주는 버그 관련 체크
		if(_items[0].m_eIndex == TutorialInfo.eIndex.STORE)
		{
			// The first step of the STORE tutorial hides the test skip button even when the flag
			// above showed it.
			if(_items[0].m_nOrder == 1)
			{
				m_gObjTestSkipBtn.SetActive(false);
			}
		}

		TutorialManager.Instance.IS_ACTIVE_SKIP_BTN = _items[0].m_bNeedSkipButton;

		// 순서 정렬
		m_lTutorial.Clear();
		// Groups consecutive items of the same type, keeping their order: types B,B,T,B give three
		// runs [B,B], [T], [B]. A type that appears again later starts a new run rather than
		// joining the earlier one.
		TutorialInfo.eType eType = _items[0].m_eType;
		List<TutorialInfo> lTemp = new List<TutorialInfo>();
		for(int i = 0; i < _items.Count; ++i)
		{
			if(eType == _items[i].m_eType)
			{
				lTemp.Add(_items[i]);
			}
			else
			{
				eType = _items[i].m_eType;
				// Closes the finished run; lTemp is never empty here because the first item always
				// matches the starting type.
				m_lTutorial.Add(lTemp);

				lTemp = new List<TutorialInfo>();
				lTemp.Add(_items[i]);
			}
		}
		// Adds the last run, which the loop itself never closes.
		if(lTemp.Count > 0)
			m_lTutorial.Add(lTemp);

		// Begin
		if(!CheckData())
		{
			// 튜토리얼 할 것이 없을 경우 튜토리얼 종료 호출
			if(m_bCustomTutorial)
			{
				TutorialManager.Instance.m_cTutorial.DisableAll();
				TutorialManager.Instance.ON_TUTORIAL = false;
			}
			else
			{
				TutorialManager.Instance.DoneTutorial();
			}
			InvokeDoneCallback();
		}
	}

	/// <summary>
	/// 데이터를 체크하여 컨트롤
	/// </summary>
	/// <returns></returns>
	private bool CheckData()
	{
		if(null != m_lTutorial)
		{
			if(m_lTutorial.Count > 0)
			{
				// Only the head run is examined; the type of its first item picks the view for the
				// whole run, since a run holds a single type.
				List<TutorialInfo> lCurrent = m_lTutorial[0];
				if(null != lCurrent)
				{
					if(lCurrent.Count > 0)
					{
						// 다음 진행할 Tutorial Setting
						if( lCurrent[0].m_eType == TutorialInfo.eType.BUBBLE_SPEECH)
						{
							m_cNPC.gameObject.SetActive(true);
							m_cIndicator.gameObject.SetActive(false);
							m_cInstruction.gameObject.SetActive(false);
							m_cDialog.gameObject.SetActive(false);
						}
						else if(lCurrent[0].m_eType == TutorialInfo.eType.TOUCH)
						{
							m_cNPC.gameObject.SetActive(false);
							m_cIndicator.AdjustSortingOrder(InGameLoader.m_cInGameMain != null);
							m_cIndicator.gameObject.SetActive(true);
							m_cInstruction.gameObject.SetActive(false);
							m_cDialog.gameObject.SetActive(false);
						}
						else if(lCurrent[0].m_eType == TutorialInfo.eType.IMAGE_TIP_A)
						{
							m_cNPC.gameObject.SetActive(false);
							m_cIndicator.gameObject.SetActive(false);
							m_cInstruction.gameObject.SetActive(true);
							m_cDialog.gameObject.SetActive(false);
						}
						else if(lCurrent[0].m_eType == TutorialInfo.eType.DIALOG)
						{
							m_cNPC.gameObject.SetActive(false);
							m_cIndicator.gameObject.SetActive(false);
							m_cInstruction.gameObject.SetActive(false);
							m_cDialog.gameObject.SetActive(true);
						}
						else
						{
							Debug.LogError("######## 특수효과 TYPE에 잘못된 값이 들어 있음 확인 필요 #############");
						}

						// 튜토리얼 설정할 데이터 전달
						SetData(lCurrent, lCurrent[0].m_eType);
						
						// 컴포넌트 활성화 처리
						DoAction(lCurrent[0].m_eType);

						// 액션을 한 리스트는 List에서 제거 해준다.
						m_lTutorial.RemoveAt(0);

						return true;
					}
				}
			}
		}
		// False when the queue or its head run is empty; every caller then ends the tutorial.
		return false;
	}

	/// <summary>
	/// 튜토리얼에 설정될 정보를 입력
	/// </summary>
	/// <param name="_items">튜토리얼 정보 (타입별로 서브정보가 분류된 리스트)</param>
	/// <param name="_eType">설정할 튜토리얼 대상 (말풍선 or 손가락 or 팁)</param>
	public void SetData(List<TutorialInfo> _items, TutorialInfo.eType _eType)
	{
		if(null != _items)
		{
			if(_eType == TutorialInfo.eType.BUBBLE_SPEECH)
			{
				for(int i = 0; i < _items.Count; ++i)
				{
					m_cNPC.AddSubTitles(_items[i]);
				}
			}
			else if(_eType == TutorialInfo.eType.TOUCH)
			{
				for(int i = 0; i < _items.Count; ++i)
				{
					m_cIndicator.AddInformation(_items[i]);
				}
			}
			else if(_eType == TutorialInfo.eType.IMAGE_TIP_A)
			{
				for(int i = 0; i < _items.Count; ++i)
				{
					m_cInstruction.AddData(_items[i]);
				}
			}
			else if(_eType == TutorialInfo.eType.DIALOG)
			{
				for(int i = 0; i < _items.Count; ++i)
				{
					m_cDialog.AddData(_items[i]);
				}
			}
			else
			{
				Debug.LogError("######## 특수효과 TYPE에 잘못된 값이 들어 있음 확인 필요 #############");
			}
		}
	}

	/// <summary>
	/// 배우 되었던 데이터를 바탕으로 해당 UI 활성화
	/// </summary>
	/// <param name="_eType">튜토리얼 컨트롤 타입 (말풍선 or 손가락 or 팁)</param>
	private void DoAction(TutorialInfo.eType _eType)
	{
		if(_eType == TutorialInfo.eType.BUBBLE_SPEECH)
		{
			m_cNPC.BeginTutorial();
		}
		else if(_eType == TutorialInfo.eType.TOUCH)
		{
			m_cIndicator.BeginIndicator();
		}
		else if(_eType == TutorialInfo.eType.IMAGE_TIP_A)
		{
			m_cInstruction.BeginTutorial();
		}
		else if(_eType == TutorialInfo.eType.DIALOG)
		{
			m_cDialog.BeginTutorial();
		}
		else
		{
			Debug.LogError("######## 특수효과 TYPE에 잘못된 값이 들어 있음 확인 필요 #############");
		}
	}

	/// <summary>
	/// The NPC view reports with its own GameObject. The active-and-sender check ignores other
	/// senders and reports arriving after the view was hidden, so a duplicate report cannot advance
	/// the queue twice.
	/// </summary>
	public void OnNPCTutorialDone(GameObject _gObjSender)
	{
		if(m_cNPC.gameObject.activeSelf)
		{
			if(m_cNPC.gameObject == _gObjSender)
			{
				m_cNPC.gameObject.SetActive(false);
				// Of the four handlers, only this one clears its view's data before the next run
				// can be loaded into it.
				m_cNPC.Reset();
				if(!CheckData())
				{
					// 튜토리얼 할 것이 없을 경우 튜토리얼 종료
					if(m_bCustomTutorial)
					{
						TutorialManager.Instance.ON_TUTORIAL = false;
						TutorialManager.Instance.m_cTutorial.DisableAll();
					}
					else
					{
						TutorialManager.Instance.DoneTutorial();
					}
					InvokeDoneCallback();
				}
			}
		}
	}

	public void OnIndicatorTutorialDone(GameObject _gObjSender)
	{
		if(m_cIndicator.gameObject.activeSelf)
		{
			if(m_cIndicator.gameObject == _gObjSender)
			{
				m_cIndicator.gameObject.SetActive(false);
				if(!CheckData())
				{
					// 튜토리얼 할 것이 없을 경우 튜토리얼 종료
					if(m_bCustomTutorial)
					{
						TutorialManager.Instance.ON_TUTORIAL = false;
						TutorialManager.Instance.m_cTutorial.DisableAll();
					}
					else
					{
						TutorialManager.Instance.DoneTutorial();
					}
					InvokeDoneCallback();
				}
			}
		}
	}

	public void OnInstructionTutorialDone(GameObject _gObjSender)
	{
		if(m_cInstruction.gameObject.activeSelf)
		{
			if(m_cInstruction.gameObject == _gObjSender)
			{
				m_cInstruction.gameObject.SetActive(false);
				if(!CheckData())
				{
					// 튜토리얼 할 것이 없을 경우 튜토리얼 종료
					if(m_bCustomTutorial)
					{
						// For a custom tutorial this path turns off the event block, where the
						// other handlers call DisableAll.
						TutorialManager.Instance.EnableEventBlock(false);
						TutorialManager.Instance.ON_TUTORIAL = false;
					}
					else
					{
						TutorialManager.Instance.DoneTutorial();
					}
					InvokeDoneCallback();
				}
			}
		}
	}

	public void OnDialogTutorialDone(GameObject _gObjSender)
	{
		if(m_cDialog.gameObject.activeSelf)
		{
			if(m_cDialog.gameObject == _gObjSender)
			{
				m_cDialog.gameObject.SetActive(false);
				if(!CheckData())
				{
					// 튜토리얼 할 것이 없을 경우 튜토리얼 종료
					if(m_bCustomTutorial)
					{
						TutorialManager.Instance.ON_TUTORIAL = false;
						TutorialManager.Instance.m_cTutorial.DisableAll();
					}
					else
					{
						TutorialManager.Instance.DoneTutorial();
					}
					InvokeDoneCallback();
				}
			}
		}
	}
	
	private void InvokeDoneCallback()
	{
		// m_func is cleared before the call, so the callback fires at most once per StartTutorial.
		// A callback that starts a new tutorial keeps its new m_func instead of having it wiped
		// afterwards.
		BaseDelegate.delegateFunc func = m_func;
		m_func = null;
		if(null != func)
			func();
	}

	void OnDestroy()
	{
		Common.Util.Del<TutorialNPC>(ref m_cNPC);
		Common.Util.Del<TutorialIndicator>(ref m_cIndicator);
		Common.Util.Del(ref m_cInstruction);
		Common.Util.Del(ref m_cDialog);
		Common.Util.Del(ref m_gObjTestSkipBtn);
		Common.Util.Del(ref m_gObjSkipBtnMain);
		Common.Util.Del(ref m_lTutorial);
		Common.Util.Del(ref m_lNPCSubtitle);
		Common.Util.Del(ref m_func);
	}
}
