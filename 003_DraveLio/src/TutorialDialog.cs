/*
 * Shows a dialog-style tutorial step. AddData converts each tutorial item into a subtitle entry.
 * BeginTutorial blocks input with a faint overlay and waits until the hero-management screen and
 * the enchant/upgrade tutorial are out of the way. It then waits the first entry's delay and plays
 * all entries through InGameSubtitle. When the subtitle finishes, DoneDialog resets this view and
 * reports to the parent so it can move on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TutorialDialog : MonoBehaviour 
{
	// Const Value
	public	static int	ELEMENT_DESCRIPTION;

	// Member Variable
	public	InGameSubtitle		m_cSubtitle;
	public	UISprite			m_sprEventBlock;
	public	GameObject			m_gObjParent;

	/// <summary>
	/// Entries queued by AddData, played together by DelayBegin and cleared by Reset.
	/// </summary>
	private	List<InGameSubtitle.CustomSubScriptInfo>	m_lInfo = new List<InGameSubtitle.CustomSubScriptInfo>();

	public void Reset()
	{
		m_lInfo.Clear();
		m_cSubtitle.Init();
		m_cSubtitle.gameObject.SetActive(false);
		m_sprEventBlock.gameObject.SetActive(false);
	}

	public void AddData(TutorialInfo _cInfo)
	{
		m_cSubtitle.gameObject.SetActive(false);
		int nTarget = (int)_cInfo.m_eTarget;
		// Accepts targets 11..15 and -15..-11. The sign picks the formation (non-negative gives 1,
		// negative 0) and the last digit picks the texture index: -13 gives formation 0 and index
		// 3, 12 gives formation 1 and index 2.
		if((nTarget <= -11 && nTarget >= -15) || (nTarget >= 11 && nTarget <= 15))
		{
			InGameSubtitle.eSubScriptFormation eFormation = (InGameSubtitle.eSubScriptFormation)(nTarget >= 0 ? 1 : 0);
			eEmotionType eEmotion = _cInfo.m_eEmotionType;
			int nTextureIndex = Mathf.Abs(nTarget % 10);
			string strDescription = _cInfo.m_strTargetValue;
			InGameSubtitle.CustomSubScriptInfo cSub = new InGameSubtitle.CustomSubScriptInfo(nTextureIndex, strDescription, eFormation, eEmotion);
			cSub.m_eBuilding = _cInfo.m_eBuilding;
			cSub.m_nOrderNo	= _cInfo.m_nOrder;

			// Fixed start delays for specific steps overwrite the item's own m_fDelay, so the
			// passed TutorialInfo is changed too.
			if(_cInfo.m_eIndex == TutorialInfo.eIndex.UPGRADE_ITEM && _cInfo.m_nOrder == 1)
			{
				_cInfo.m_fDelay = 2.0f;
			}
			else if(_cInfo.m_eIndex == TutorialInfo.eIndex.DIRECT_NEXT_STAGE && _cInfo.m_nOrder == 1)
			{
				_cInfo.m_fDelay = 3.0f;
			}
			else if ( _cInfo.m_eIndex == TutorialInfo.eIndex.STORE && _cInfo.m_nOrder == 2 )
			{
				_cInfo.m_fDelay = 1.0f;
			}
			else if(_cInfo.m_eIndex == TutorialInfo.eIndex.APPLY_ATTRIBUTE_UPGRADE && _cInfo.m_nOrder == 1)
			{
				_cInfo.m_fDelay = 1.5f;
			}
			else if(_cInfo.m_eIndex == TutorialInfo.eIndex.USE_ATTR_SKILL && _cInfo.m_nOrder == 4)
			{
				_cInfo.m_fDelay = 7.0f;
			}

			// DelayBegin waits on this delay only for the first entry in the list.
			cSub.m_fDelayBegin = _cInfo.m_fDelay;
			m_lInfo.Add(cSub);
		}
		else
		{
			Debug.LogError("Skin SubTitle Information Index Value is Error !!!");
		}
	}

	public void BeginTutorial()
	{
		/// 현재 카메라를 바탕으로 위치를 이동후 화면 위치를 표출해줌
		UIAnchor[] aryAnchor = transform.GetComponentsInChildren<UIAnchor>();
		if(null != aryAnchor)
		{
			for(int i = 0; i < aryAnchor.Length; ++i)
			{
				// Points each child anchor at the UI camera for this object's layer so anchored
				// elements are placed against the right camera.
				aryAnchor[i].uiCamera = UICamera.FindCameraForLayer(gameObject.layer).camera;
			}
		}

		// NPC가 영웅 관리창일때에도 다시 보이게 하기
		m_sprEventBlock.alpha = 0.05f;
		m_sprEventBlock.gameObject.SetActive(true);

		// 탭바 없앰
		if (TutorialManager.Instance != null)
		{
			if (TutorialManager.Instance.m_cTutorial != null)
			{
				if (TutorialManager.Instance.m_cTutorial.m_cOutGameTutorial != null)
				{
					if (TutorialManager.Instance.m_cTutorial.m_cOutGameTutorial.m_gObjSkipBtnMain != null)
					{
						TutorialManager.Instance.m_cTutorial.m_cOutGameTutorial.m_gObjSkipBtnMain.transform.localPosition = Vector3.zero;
					}
				}
			}
		}

		StartCoroutine(WaitForException());
	}

	/// 각종 예외사항 예외처리
	private IEnumerator WaitForException()
	{
		// NPC가 영웅 관리창일때에는 창 닫힐때 까지 예외
		while(UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_HERO_MANAGE)
			yield return null;

		// 강화 + 진화 튜토리얼 동안에는 진행 대기
		while(TutorialManager.Instance.ON_ENCHANT_AND_UPGRADE)
			yield return null;

		StartCoroutine( DelayBegin() );
	}

	private IEnumerator DelayBegin()
	{
		if(null == m_lInfo || 0 == m_lInfo.Count)
		{
			Debug.LogError("Not Designed SubTtile!!");
			yield break;
		}

		yield return new WaitForSeconds(m_lInfo[0].m_fDelayBegin);

		// Raised from the nearly transparent 0.05 set in BeginTutorial to dim the screen while the
		// subtitle plays.
		m_sprEventBlock.alpha = 0.5f;
		m_cSubtitle.gameObject.SetActive(true);
		m_cSubtitle.TriggerCustomDialog(m_lInfo, DoneDialog);
	}

	public void DoneDialog(params object[] _argList)
	{
		// Reset runs before the report because the parent may load the next dialog run into this
		// view straight away; resetting afterwards would wipe that data.
		Reset();
		m_gObjParent.SendMessage("OnDialogTutorialDone", gameObject);
	}

	public void OnDestroy()
	{
		Common.Util.Del<InGameSubtitle>(ref m_cSubtitle);
		Common.Util.Del<UISprite>(ref m_sprEventBlock);
		Common.Util.Del<GameObject>(ref m_gObjParent);

		Common.Util.Del<InGameSubtitle.CustomSubScriptInfo>(ref m_lInfo);
	}
}
