/*
 * Runs the attendance popup, which shows daily reward slots for the common, return, event and paid
 * package attendance types. Open either shows the type it is given or scans for the first type
 * that has a pending reward. When the popup was not forced, closing it clears that type's pending
 * flag and scans again, so pending attendances are shown one after another in the same popup.
 * SetAttendanceUI loads and sorts the day table, reads how many days the user has reached, and
 * then builds either a seven-slot weekly page or a 28-slot package grid. m_nRewardIndex,
 * m_nWeekIndex and m_slotList are shared by the layout builders, the stamp animation steps and the
 * purchase callbacks.
 */
using Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

using UnityEngine;

using DraveLio.IAP;

public class UIAttendance : UIPopupBase
{
	private static int MAX_SLOT_COUNT;
	private static int MAX_PACKAGE_SLOT_COUNT;
	private static int CAN_BUY_DAY;

	public GameObject m_gObjScale;

	public UISprite m_sprTitle;
	public UISprite m_sprBG;

	public UILabel m_lblAttendanceTitle;
	public UILabel m_lblAttendanceContents;
	public UIGrid m_Grid;
	public GameObject m_gObjOriAttendanceSlot;
	public UIAttendanceRewardSlot m_cSpecialSlot;
	
	public TweenPosition m_twPanelPosision;
	public TweenPosition m_twStampPosision;
	public TweenAlpha m_twStampAlpha;
	public TweenRotation m_twStampRotation;

	public UISprite m_sprStamp;
	public GameObject m_gObjStamp;

	/// <summary>
	/// Found by child name in Awake when not assigned; it stays disabled until OpenPopup runs.
	/// </summary>
	private UITexture m_texBlock;

	public UISprite[] m_sprWeekButton;
	public UILabel[] m_lblWeekText;
	public GameObject[] m_gObjWeekCover;
	public Transform m_transWeekArrow;
	public TweenPosition m_twWeekArrowPosition;

	/// <summary>
	/// Slots of the current layout in display order, so an index equals a day position: 0..6 within
	/// a week, or day minus one (0..27) for the package. Init hides and empties it before each
	/// rebuild.
	/// </summary>
	private List<UIAttendanceRewardSlot> m_slotList = new List<UIAttendanceRewardSlot>();
	/// <summary>
	/// Day-sorted table rows for the current type; the row for slot i of week w is at i + w * 7.
	/// </summary>
	private List<AttendanceTable> m_cAttendanceList;

	/// <summary>
	/// Event group number; only meaningful for EVENT, otherwise 0.
	/// </summary>
	private int m_nEventIndex;
	/// <summary>
	/// Zero-based position of today: within the week for weekly types, across all 28 days for
	/// PACKAGE.
	/// </summary>
	private int m_nRewardIndex;
	/// <summary>
	/// Zero-based week that contains today; -1 for the package layout.
	/// </summary>
	private int m_nWeekIndex;
	/// <summary>
	/// Set after the first stamp effect, so the extra 0.7 second wait happens only once per
	/// component lifetime.
	/// </summary>
	private bool m_bInit;
	/// <summary>
	/// True when the caller named a type; such a popup closes directly, without clearing flags or
	/// moving on to other types.
	/// </summary>
	private bool m_bForceOpen;

	private eAttendanceType m_eCurrentAttendanceType;
	
	public GameObject m_gObjNonPackage;
	public GameObject m_gObjPackage;
	public GameObject m_gObjBuyButtonInactive;
	public GameObject m_gObjBuyBalloon;
	public GameObject m_gObjOriAttendancePackageSlot;
	public UILabel m_lbPurchase;
	public UILabel m_lbCost;
	public UILabel m_lblWithdrawal;
	public UIAttendanceRewardSlot m_cTodaySlot;

	/// <summary>
	/// Gates OnPurchase; set by SetAttendancePackageSlot and cleared by SuccessBuy.
	/// </summary>
	bool m_bBuyEnable = false;

	[HideInInspector]
	public ShopDataBase m_cShopData = null;

	public override void Awake()
	{
		base.Awake();

		if (m_texBlock == null)
		{
			m_texBlock = Util.getFindChild(this.gameObject, "texBlock", false).GetComponent<UITexture>();
		}
		// The blocker and the content root start hidden, so nothing shows until OpenPopup enables
		// them.
		m_texBlock.enabled = false;
		m_gObjScale.SetActive(false);
	}

	/// <summary>
	/// UI를 오픈합니다.
	/// </summary>
	public void Open(eAttendanceType eType = eAttendanceType.NONE, int _nEventIndex = 0)
	{
		m_eCurrentAttendanceType = eType;
		m_nEventIndex = _nEventIndex;

		m_nRewardIndex = 0;

		// NONE means "show whatever is pending"; any other value forces that type and turns off
		// the close-time chaining.
		m_bForceOpen = m_eCurrentAttendanceType == eAttendanceType.NONE ? false : true;

		// Clears slots left from a previous open before the new layout is built.
		Init();

		OpenPopup();

		if (m_bForceOpen == true)
		{
			SetAttendanceUI(m_eCurrentAttendanceType, _nEventIndex);
		}
		else
		{
			bool isOpen = CheckOpenAttendance();
		}
		
		SingletonTemplate<GoogleAnalyticsManager>.Instance.LogScreen("[UIAttendance]");

		sAudioManager.getInstance().EffectSoundPlay("msfx_popup_inbox_greed", true);

    }
	
	public override void OpenPopup()
	{
		base.OpenPopup();

		if (m_texBlock.enabled == false)
		{
			m_texBlock.enabled = true;
		}

		if (m_gObjScale.activeSelf == false)
		{
			m_gObjScale.SetActive(true);
		}
	}
	
	public override void ClosePopup()
	{
		// Only non-forced opens consume the shown reward. The type's isGet is set to 0, or the
		// package flag to false, so CheckOpenAttendance skips it. The scan then runs again, and if
		// another type is pending the popup is rebuilt for it instead of closing. Example: with
		// two types pending, the first close shows the second, and the second close finds nothing
		// and really closes. SetAttendanceUI also calls this on bad data, which in non-forced mode
		// moves straight on to the next pending type.
		if (m_bForceOpen == false)
		{
			// popup에 의한 출석 UI가 아니면 ui에 활성화된 정보를 기본이하로 변경
			switch (m_eCurrentAttendanceType)
			{
				case eAttendanceType.COMMON:
				if (UserInfo.getInstance().m_cAttendance != null)
				{
					UserInfo.getInstance().m_cAttendance.isGet = 0;
				}
				break;

				case eAttendanceType.RETURN:
				if (UserInfo.getInstance().m_cReturnAttendance != null)
				{
					UserInfo.getInstance().m_cReturnAttendance.isGet = 0;
				}
				break;

				case eAttendanceType.PACKAGE:
				UserInfo.getInstance().m_bPackageAttendance = false;
				break;

				case eAttendanceType.EVENT:
				if (UserInfo.getInstance().GetEventAttendanceByGroup(m_nEventIndex) != null)
				{
					UserInfo.getInstance().GetEventAttendanceByGroup(m_nEventIndex).isGet = 0;
				}
				break;

				default:
				break;
			}

			if (CheckOpenAttendance() == true)
			{
				return;
			}
		}

		base.ClosePopup();
	}
	
	/// <summary>
	/// Stops the stamp tweens and hides every slot of the previous layout, so weekly and package
	/// slots never stay visible together.
	/// </summary>
	public override void Init()   // 변수 초기화는 초기화에서 하도록함
	{
		InitTween();

		for (int i = 0; i < m_slotList.Count; ++i)
		{
			m_slotList[i].gameObject.SetActive(false);
		}
		m_slotList.Clear();
	}
	
	/// <summary>
	/// Walks the enum values from 1 up to PACKAGE. Non-EVENT types ask UserInfo whether a reward is
	/// pending. EVENT takes the group of the first event entry whose isGet equals GET. The UI is
	/// built for the first match and true is returned; false means nothing is pending.
	/// </summary>
	public bool CheckOpenAttendance()
	{
		eAttendanceType eType = eAttendanceType.NONE;
		for (int i = 1; i <= (int) eAttendanceType.PACKAGE; ++i)
		{
			eType = (eAttendanceType) i;

			if (eType != eAttendanceType.EVENT)
			{
				if (UserInfo.getInstance().IsRewardAttendanceByType(eType) == true)
				{
					SetAttendanceUI(eType);
					return true;
				}
			}
			else
			{
				int nEventIndex = 0;

				if (UserInfo.getInstance().m_cEventAttendanceList != null)
				{
					for (int j = 0; j < UserInfo.getInstance().m_cEventAttendanceList.Count; ++j)
					{
						if (UserInfo.getInstance().m_cEventAttendanceList[j].isGet == (int) eAttendanceGetState.GET)
						{
							nEventIndex = UserInfo.getInstance().m_cEventAttendanceList[j].group;
							break;
						}
					}
				}

				// A group of 0 counts as "not found", so an event entry with group 0 is never
				// shown by this scan.
				if (nEventIndex != 0)
				{
					SetAttendanceUI(eType, nEventIndex);
					return true;
				}
			}
		}

		return false;
	}

	// _nEventIndex 이벤트 출석에서만 유효함, 이벤트 출석이 아닌 경우에는 0
	private void SetAttendanceUI(eAttendanceType _eType, int _nEventIndex = 0)
	{
		// 초기화
		Init();

		// 이벤트 그룹의 인덱스
		m_nEventIndex = _nEventIndex;

		m_eCurrentAttendanceType = _eType;
		m_cAttendanceList = new List<AttendanceTable>();

		if (_eType == eAttendanceType.EVENT)
		{
			m_cAttendanceList = UserInfo.getInstance().GetAttendanceTableList(_eType, _nEventIndex);
		}
		else
		{
			// Non-event types look up their table with group -1.
			m_cAttendanceList = UserInfo.getInstance().GetAttendanceTableList(_eType, -1);
		}


		// 값이 방어
		if (m_cAttendanceList == null || m_cAttendanceList.Count <= 0)
		{
			Debug.LogError("출석 데이터 테이블 연결 오류");

			ClosePopup();
			return;
		}

		// Sorting by day makes the index i + week * 7 follow day order, which SetAttendanceSlot
		// relies on.
		m_cAttendanceList.Sort(delegate (AttendanceTable aAttendance, AttendanceTable bAttendance)
		{	// 일차 오름차순 정렬
			if (aAttendance.day < bAttendance.day)
			{
				return -1;
			}
			else if (aAttendance.day > bAttendance.day)
			{
				return 1;
			}
			else
			{
				return 0;
			}
		});

		// nOrder is the 1-based count of days reached. For PACKAGE it comes from the order of the
		// last FixedCharge entry, and stays 0 when that list is missing or empty.
		int nOrder = 0;
		switch (m_eCurrentAttendanceType)
		{
			case eAttendanceType.COMMON:
			if (UserInfo.getInstance().m_cAttendance != null)
			{
				nOrder = UserInfo.getInstance().m_cAttendance.order;
			}
			break;

			case eAttendanceType.RETURN:
			if (UserInfo.getInstance().m_cReturnAttendance != null)
			{
				nOrder = UserInfo.getInstance().m_cReturnAttendance.order;
			}
			break;

			case eAttendanceType.PACKAGE:
			if (UserInfo.getInstance().m_PackageFixedOrder != null)
			{
				int nLastIndex = UserInfo.getInstance().m_PackageFixedOrder.Count - 1;
				if (nLastIndex != -1)
				{
					nOrder = UserInfo.getInstance().m_PackageFixedOrder[nLastIndex].order;
				}
			}
			break;

			case eAttendanceType.EVENT:
			if ( UserInfo.getInstance().GetEventAttendanceByGroup(m_nEventIndex) != null)
			{
				nOrder = UserInfo.getInstance().GetEventAttendanceByGroup(m_nEventIndex).order;
			}
			break;

			default:
			break;
		}

		// 패키지 출석이 아닌 경우에 데이터 체크함
		if (m_eCurrentAttendanceType != eAttendanceType.PACKAGE)
		{
			// An order below 1 is logged as bad server data and closes the popup. An order past
			// the table is clamped to its last day, e.g. an order of 30 with 28 rows becomes 28.
			if (nOrder < 1)
			{
				Debug.LogError(m_eCurrentAttendanceType + " 서버 데이터에 날짜 에러, 출석 순서: " + nOrder);
				ClosePopup();
				return;
			}
			if (nOrder > m_cAttendanceList.Count)
			{
				nOrder = m_cAttendanceList.Count;
			}
		}
		
		string strOutPut = string.Empty;
		switch (_eType)
		{
			case eAttendanceType.COMMON:
			strOutPut = string.Format("{0} {1}", GetMonthText(), MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("UI_ATTENDENCE_COMMON"));
			m_sprTitle.spriteName = "atd_char_attendance"; 
			break;

			case eAttendanceType.RETURN:
			string strType;
			// A type value of 1 selects the return title; any other value selects the reset title.
			if (UserInfo.getInstance().m_cReturnAttendance.type == 1)	// 아직 미확인
			{
				strType = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("UI_ATTENDENCE_RETURN");
			}
			else
			{
				strType = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("UI_ATTENDENCE_RETURN_RESET");
			}

			strOutPut = strType;
			m_sprTitle.spriteName = "atd_char_return";
			break;

			case eAttendanceType.EVENT:
			BuffEffectValue cValues = BaseListManager<EventBuffManager, EventBuffTableInfo, int>.getInstance().GetEventAttendanceValue(m_nEventIndex);
			if (cValues != null)
			{
				strOutPut = cValues.m_strEventTitle;
				// A title that starts with '#' is a string key, and the text after the '#' is
				// looked up.
				if (strOutPut.IndexOf('#', 0, 1) == 0)
				{
					strOutPut = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(strOutPut.Substring(1));
				}
			}
			m_sprTitle.spriteName = "atd_char_step";
			break;
		}
		m_lblAttendanceTitle.text = strOutPut;
		// Every type other than COMMON uses the return statement text.
		m_lblAttendanceContents.text = (_eType == eAttendanceType.COMMON) ? MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("UI_ATTENDENCE_STATEMENT") : MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("UI_ATTENDENCE_RETURN_STATEMENT");
		
		if (m_eCurrentAttendanceType == eAttendanceType.PACKAGE)
		{
			// For example, order 5 gives index 4: days 1 to 4 are drawn as finished and the fifth
			// slot is today. An order of 0 gives -1, so no slot is finished.
			m_nRewardIndex = nOrder - 1;
			m_nWeekIndex = -1;

			m_gObjNonPackage.SetActive(false);
			m_gObjPackage.SetActive(true);
			// Without a PERIOD shop item the package page cannot price or build its slots, so the
			// popup closes.
			SetShopData();
			if (m_cShopData == null)
			{
				ClosePopup();
				return;
			}
			m_Grid.transform.localPosition = new Vector3(-197f, m_Grid.transform.localPosition.y, m_Grid.transform.localPosition.z);
			m_Grid.cellWidth = 100f;
			m_Grid.cellHeight = 100f;
			// Seven 100-unit cells per row lay the 28 package slots out as four rows.
			m_Grid.maxPerLine = 7;
			SetAttendancePackageSlot(!m_bForceOpen);
		}
		else
		{
			// For example, order 10 gives reward index 2 and week 1, which is the third slot of
			// the second week.
			m_nRewardIndex = (nOrder - 1) % 7;
			m_nWeekIndex = (nOrder - 1) / 7;

			m_gObjNonPackage.SetActive(true);
			m_gObjPackage.SetActive(false);
			SetWeekButton();
			m_Grid.transform.localPosition = new Vector3(-171f, m_Grid.transform.localPosition.y, m_Grid.transform.localPosition.z);
			m_Grid.cellWidth = 234f;
			m_Grid.cellHeight = 202f;
			// Three cells per row for the seven weekly slots.
			m_Grid.maxPerLine = 3;
			SetAttendanceSlot(m_nWeekIndex, !m_bForceOpen);
		}
	}
	
	/// <summary>
	/// Builds week _nWeekIdx. The first six slots are grid children named "1Slot" to "6Slot",
	/// created from the template if missing. The seventh is the separate special slot. The table
	/// needs at least (_nWeekIdx + 1) * 7 rows.
	/// </summary>
	private void SetAttendanceSlot(int _nWeekIdx, bool _bShowEffect)
	{
		m_slotList.Clear();

		GameObject gObj = null;
		UIAttendanceRewardSlot slot = null;

		bool bFinishOn = false;
		bool bEffectOn = false;

		for (int i = 0; i < 7; ++i)
		{
			if (i < 6)
			{
				string strObjName = string.Format("{0}Slot", i + 1);
				gObj = Util.getFindChild(m_Grid.gameObject, strObjName, true);
				if (gObj == null)
				{
					gObj = NGUITools.AddChild(m_Grid.gameObject, m_gObjOriAttendanceSlot);
					gObj.name = strObjName;
				}

				slot = gObj.GetComponent<UIAttendanceRewardSlot>();
			}
			else
			{
				slot = m_cSpecialSlot;
			}
			
			// Example with today in week 1 at index 2: viewing week 0 marks every slot finished,
			// viewing week 1 marks slots 0 to 2, and viewing week 2 marks none. The effect flag
			// goes only to today's slot.
			bFinishOn = (m_nWeekIndex == _nWeekIdx && m_nRewardIndex >= i) || (m_nWeekIndex > _nWeekIdx);
			bEffectOn = m_nWeekIndex == _nWeekIdx && m_nRewardIndex == i && _bShowEffect;
			slot.SetAttendanceRewardSlot(m_cAttendanceList[i + (_nWeekIdx * 7)], bFinishOn, bEffectOn, i == 6);
			m_slotList.Add(slot);
		}

		m_Grid.Reposition();

		// The arrow jumps to the chosen week button, then its bobbing tween is set to run from 5
		// to 15 units above that spot in local space.
		m_transWeekArrow.position = m_sprWeekButton[_nWeekIdx].transform.position;

		m_twWeekArrowPosition.from = new Vector3(m_transWeekArrow.localPosition.x, m_transWeekArrow.localPosition.y + 5.0f, m_transWeekArrow.localPosition.z);
		m_twWeekArrowPosition.to = new Vector3(m_transWeekArrow.localPosition.x, m_transWeekArrow.localPosition.y + 15.0f, m_transWeekArrow.localPosition.z);

		// The stamp is drawn only on the week that holds today. Without the effect, the stamp is
		// hidden and today's check image is shown at once.
		if (m_nWeekIndex == _nWeekIdx)
		{
			if (_bShowEffect == true)
			{
				StartCoroutine(StartStampEffect());
			}
			else
			{
				m_sprStamp.alpha = 0f;
				m_slotList[m_nRewardIndex].m_sprCheckImg.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Builds 28 package slots from one reward descriptor (type1 2, the shop item's sub count),
	/// changing only the day for each call. The purchase window comes from fixedChargeLimit.
	/// </summary>
	private void SetAttendancePackageSlot(bool _bShowEffect)
	{
		GameObject gObj = null;
		UIAttendanceRewardSlot slot = null;

		bool bEffectOn = false;

		AttendanceTable cPackage = new AttendanceTable();
		cPackage.type1 = 2; // 스텟업 보상
		cPackage.count1 = ((ShopIAPData)m_cShopData).m_nSubCount;
		cPackage.resourceKey = "R";

		// The limit is parsed as yyyyMMddHHmmss and server time is cut to midnight. ts.Days counts
		// whole days, truncated toward zero. A limit 2 days 10 hours ahead gives 2, so buying is
		// enabled. A limit 3 or more days ahead disables buying and leaves the label alone. A
		// limit 5 hours in the past still gives 0, which counts as active. Only 24 or more hours
		// past gives a negative value, the "never purchased" state.
		DateTime fixedDay = DateTime.ParseExact(UserInfo.getInstance().m_cAccountInfo.fixedChargeLimit, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
		DateTime dateNow = new DateTime(SingletonTemplate<DontDestroyInstance>.Instance.ServerTime.Year, SingletonTemplate<DontDestroyInstance>.Instance.ServerTime.Month, SingletonTemplate<DontDestroyInstance>.Instance.ServerTime.Day);

		System.TimeSpan ts = fixedDay - dateNow;

		bool bShowPurchase = (ts.Days >= 0);
		if (bShowPurchase)
		{
			if (ts.Days >= 3)
			{
				m_bBuyEnable = false;
			}
			else
			{
				m_lbPurchase.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("UI_ATTENDENCE_PACKAGE_PURCHASE");	// 결제 완료
				m_bBuyEnable = true;
			}
		}
		else
		{
			m_lbPurchase.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("UI_ATTENDENCE_PACKAGE_PURCHASE_NEVER");	// 미결제 상품
			m_bBuyEnable = true;
			// Outside the window no day counts as reached, so every slot is drawn unfinished.
			m_nRewardIndex = 0;
		}

		// Any nonzero fixedChargeFlag disables buying whatever the window says.
		bool bPurchase = !(UserInfo.getInstance().m_cAccountInfo.fixedChargeFlag == 0);
		if (bPurchase)
		{
			m_bBuyEnable = false;
		}
		EnablePurchase(m_bBuyEnable);

		ShopIAPData shopIAPData = m_cShopData as ShopIAPData;
		// The price label takes the cost type from the shop item and the amount from the SKU whose
		// item ID matches the shop key.
		IAPSku IAPInfo = IAPInstance.m_listSkuList.Find(_sku => _sku.getItemId().Equals(shopIAPData.m_strShopKey));
		m_lbCost.text = string.Format("{0} {1}", shopIAPData.m_strCostType, IAPInfo.getAmount());

		m_lblWithdrawal.text = string.Format("{0} {1}", MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("UI_ATTENDENCE_PACKAGE_WITHDRAW"), MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("UI_ATTENDENCE_PACKAGE_WITHDRAW_ENABLE"));

		bool bFinishOn = false;
		for (int i = 1; i <= 28; ++i)
		{
			string strObjName = string.Format("{0}Slot(P)", i);
			gObj = Util.getFindChild(m_Grid.gameObject, strObjName, true);
			if (gObj == null)
			{
				gObj = NGUITools.AddChild(m_Grid.gameObject, m_gObjOriAttendancePackageSlot);
				gObj.name = strObjName;
			}

			slot = gObj.GetComponent<UIAttendanceRewardSlot>();
			cPackage.day = i;
			// A day is finished when it is at or before m_nRewardIndex; with index 4, days 1 to 4
			// are finished.
			if (i <= m_nRewardIndex)
			{
				bFinishOn = true;
			}
			else
			{
				bFinishOn = false;
			}
			slot.SetPackageAttendance(cPackage, bShowPurchase, bFinishOn);
			m_slotList.Add(slot);
		}

		if (bShowPurchase == true)
		{
			// Only inside the window: each FixedCharge order marks slot order minus one as
			// received. The slot matching today is flagged, and only the last entry gets the
			// effect. Orders below 1 are skipped.
			List<FixedCharge> cList = UserInfo.getInstance().m_PackageFixedOrder;
			if (cList != null)
			{
				for (int i = 0; i < cList.Count; ++i)
				{
					int nFixedOrderIndex = cList[i].order - 1;
					if (nFixedOrderIndex < 0)
					{
						continue;
					}

					bEffectOn = _bShowEffect == true && i == (cList.Count - 1);
					m_slotList[nFixedOrderIndex].SetGetInfo(nFixedOrderIndex == m_nRewardIndex, bEffectOn);
				}
			}
		}

		// The summary slot shows today's index and the per-day count.
		m_cTodaySlot.SetTextInfo(m_nRewardIndex, cPackage.count1);

		m_Grid.Reposition();
	}
	
	/// <summary>
	/// When disabled, the inactive overlay is shown and the balloon hidden. The button component on
	/// the overlay's parent is switched on or off to match.
	/// </summary>
	private void EnablePurchase(bool bEnable)
	{
		m_gObjBuyButtonInactive.SetActive(!bEnable);
		m_gObjBuyBalloon.SetActive(bEnable);
		UIOneButtonInstance btn = m_gObjBuyButtonInactive.transform.parent.gameObject.GetComponent<UIOneButtonInstance>();
		btn.enabled = bEnable;
	}

	/// <summary>
	/// Buttons appear only for complete weeks, e.g. 20 rows gives 20 / 7 = 2 buttons. The current
	/// week is highlighted and earlier weeks are covered.
	/// </summary>
	private void SetWeekButton()
	{
		for (int i = 0; i < m_sprWeekButton.Length; ++i)
		{
			m_sprWeekButton[i].spriteName = (i == m_nWeekIndex) ? "btn_atd_day_press" : "btn_atd_day_def";
			m_sprWeekButton[i].gameObject.SetActive(i < (m_cAttendanceList.Count / 7));

			m_gObjWeekCover[i].SetActive(i < m_nWeekIndex);
		}
	}
	
	/// <summary>
	/// Waits until the scene manager reports done, and waits 0.7 seconds more only the first time.
	/// It then places the stamp on today's check image and replays the stamp movement tween from
	/// its start.
	/// </summary>
	IEnumerator StartStampEffect()
	{
		while (SingletonTemplate<SceneManager>.Instance.IsDone == false)
		{
			yield return null;
		}

		if (m_bInit == false)
		{
			yield return new WaitForSeconds(0.7f);
		}
		m_bInit = true;

		if (m_slotList == null || m_slotList[m_nRewardIndex] == null)
		{
			yield break;
		}

		m_sprStamp.alpha = 1f;
		m_gObjStamp.transform.position = m_slotList[m_nRewardIndex].m_sprCheckImg.transform.position;
		m_sprStamp.spriteName = "atd_stamp";
		m_sprStamp.MakePixelPerfect();
		m_twStampPosision.ResetToBeginning();
		m_twStampPosision.PlayForward();
	}

	/// <summary>
	/// Plays the stamp sound, swaps to the pressed check sprite, replays the panel tween and
	/// reveals today's check image.
	/// </summary>
	public void FinishMoveStamp()
	{
		AudioSource audio = sAudioManager.getInstance().EffectSoundPlay("msfx_dashboard_make_stamp", true);

		m_sprStamp.spriteName = "atd_check_press";
		m_sprStamp.MakePixelPerfect();
		m_twPanelPosision.ResetToBeginning();
		m_twPanelPosision.PlayForward();

		if (m_slotList != null && m_slotList[m_nRewardIndex] != null)
		{
			m_slotList[m_nRewardIndex].m_sprCheckImg.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Replays the fade on today's slot cover.
	/// </summary>
	public void FinishStampEffect()
	{
		if (m_slotList != null && m_slotList[m_nRewardIndex] != null)
		{
			m_slotList[m_nRewardIndex].m_twCoverAlpha.ResetToBeginning();
			m_slotList[m_nRewardIndex].m_twCoverAlpha.PlayForward();
		}
	}
	
	/// <summary>
	/// The button index is used as the week. The page is redrawn without the stamp effect.
	/// </summary>
	private void OnChangeWeek(GameObject _gObjsender)
	{
		UIOneButtonInstance btn = _gObjsender.GetComponent<UIOneButtonInstance>();
		if (btn != null)
		{
			InitTween();
			SetAttendanceSlot(btn.m_nBtnIndex, false);
		}
	}

	/// <summary>
	/// If the SDK channel is not connected, a two-button dialog is layered one step above this
	/// panel with EventBuyCash as its button event; otherwise the purchase starts at once.
	/// </summary>
	private void OnPurchase(GameObject _gObjsender)
	{
		if (!m_bBuyEnable)
		{
			return;
		}

		if (SDKManager.getInstance.bIsChannelConnected() == false)
		{
			UIPopup_Default popup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, "USER LOGIN", true, "UI_COMMON_AREA_DLG_OK_BTN", true, true, true, "UI_COMMON_AREA_DLG_CANCEL_BTN", true);
			UIPanel panel = gameObject.GetComponent<UIPanel>();
			popup.m_cPanel.sortingOrder = panel.sortingOrder + 1;
			popup.m_cPanel.depth = panel.depth + 1;
			popup.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, EventBuyCash);
			popup.SetBtnName(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, "UI_COMMON_AREA_DLG_OK_BTN", "UI_COMMON_AREA_DLG_CANCEL_BTN");
		}
		else
		{
			EventBuyCash();
		}
	}

	/// <summary>
	/// Refreshes pending transactions and the SKU list, then takes the first PERIOD item. It leaves
	/// m_cShopData null when there is none, which makes SetAttendanceUI close the popup.
	/// </summary>
	private void SetShopData()
	{
		m_cShopData = null;
		List<ShopDataBase> listAllIAPItems = new List<ShopDataBase>();
		ShopDataManager shopDataManager = ShopDataManager.getInstance();

		SingletonTemplate<IAPInstance>.Instance.RemainTransactionsItemCheck();
		SingletonTemplate<IAPInstance>.Instance.StartSkuList();

		listAllIAPItems = shopDataManager.GetShopDataByProvideType(ShopIAPData.eProvieType.PERIOD);
		if (listAllIAPItems != null)
		{
			if ( listAllIAPItems.Count > 0 )
			{
				if ( listAllIAPItems[ 0 ] != null )
				{
					m_cShopData = listAllIAPItems[ 0 ];
				}
			}
		}

		if (m_cShopData == null)
		{
			Debug.LogError("Can't Find IAP Data for Attendance");
		}
	}
	
	/// <summary>
	/// Starts the IAP purchase by shop key, then stores this shop data in IAPInstance's static
	/// field.
	/// </summary>
	private void EventBuyCash(params object[] _arglist)
	{
		ShopIAPData shopIAPData = m_cShopData as ShopIAPData;
		if (shopIAPData == null)
		{
			return;
		}

		SingletonTemplate<IAPInstance>.Instance.BuyProduct(ShopDataManager.eBillingShopType.EBST_IAP, shopIAPData.m_strShopKey, 0L);
		IAPInstance.m_cShopData = m_cShopData;
	}
	
	/// <summary>
	/// Opens the common popup as an advice popup with the withdrawal text. Its panel is layered one
	/// step above this panel and its scroll panel two steps above.
	/// </summary>
	public void OnWithdrawalDetail()
	{
		UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_POPUP_COMMON, false);
		UIPopup_Common popupCommon = UI_Manager.Instance.GetUI_Script<UIPopup_Common>(eUI_InstanceType.EUI_POPUP_COMMON);
		if (popupCommon != null)
		{
			popupCommon.m_bDoInit = false;

			UIPopup_Advice popup = (UIPopup_Advice) popupCommon.ShowPopup(UIPopup_Common.ePopupType.PT_ADVICE);
			popup.SetContents(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("UI_ATTENDENCE_PACKAGE_WITHDRAWTITLE"), MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("UI_ATTENDENCE_PACKAGE_WITHDRAWHELP"), true, MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("UI_MESSAGE_BOX_CLOSE_BUTTON"));

			UIPanel panel = gameObject.GetComponent<UIPanel>();
			popup.m_cPanel.sortingOrder = panel.sortingOrder + 1;
			popup.m_cPanel.depth = panel.depth + 1;
			popup.m_cScrollPanel.sortingOrder = panel.sortingOrder + 2;
			popup.m_cScrollPanel.depth = panel.depth + 2;
		}
	}

	/// <summary>
	/// Disables buying and sets fixedChargeFlag to 1. When the label is not the purchase-complete
	/// text, as in the never-purchased state, the flag is set back to 0, an order-1 entry is added
	/// if the list is empty, and the first slot is marked received with the effect.
	/// </summary>
	public void SuccessBuy()
	{
		m_bBuyEnable = false;
		EnablePurchase(false);
		UserInfo.getInstance().m_cAccountInfo.fixedChargeFlag = 1;

		if (m_lbPurchase.text != MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("UI_ATTENDENCE_PACKAGE_PURCHASE"))
		{
			UserInfo.getInstance().m_cAccountInfo.fixedChargeFlag = 0;

			if (UserInfo.getInstance().m_PackageFixedOrder.Count == 0)
			{
				FixedCharge add = new FixedCharge();
				add.order = 1;
				UserInfo.getInstance().m_PackageFixedOrder.Add(add);
			}

			m_slotList[0].SetGetInfo(true, true);
		}
	}
	
	private void OnClose(GameObject _gObjsender)
	{
		ClosePopup();
	}
	
	/// <summary>
	/// Disables the four stamp tweens and hides the stamp, so a rebuilt page starts without a
	/// half-played animation.
	/// </summary>
	private void InitTween()
	{
		if (m_twStampPosision != null)
		{
			m_twStampPosision.enabled = false;
		}

		if (m_twPanelPosision != null)
		{
			m_twPanelPosision.enabled = false;
		}

		if (m_twStampAlpha != null)
		{
			m_twStampAlpha.enabled = false;
		}

		if (m_twStampRotation != null)
		{
			m_twStampRotation.enabled = false;
		}

		m_sprStamp.alpha = 0f;
	}

	/// <summary>
	/// Reads the common attendance's getDate: the first four characters are the year, the next two
	/// the month and the next two the day. Building the DateTime rejects values that are not valid
	/// dates. The month picks the matching localized month name key.
	/// </summary>
	private string GetMonthText()
	{
		string strDate = UserInfo.getInstance().m_cAttendance.getDate;
		int year = int.Parse(strDate.Substring(0, 4));
		int month = int.Parse(strDate.Substring(4, 2));
		int day = int.Parse(strDate.Substring(6, 2));

		DateTime getDate = new DateTime(year, month, day);

		string strMonthText = string.Empty;
		if (getDate.Month == 1) strMonthText = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("UI_COMMON_MONTH_JAN");
		else if (getDate.Month == 2) strMonthText = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("UI_COMMON_MONTH_FEB");
		else if (getDate.Month == 3) strMonthText = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("UI_COMMON_MONTH_MAR");
		else if (getDate.Month == 4) strMonthText = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("UI_COMMON_MONTH_APR");
		else if (getDate.Month == 5) strMonthText = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("UI_COMMON_MONTH_MAY");
		else if (getDate.Month == 6) strMonthText = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("UI_COMMON_MONTH_JUN");
		else if (getDate.Month == 7) strMonthText = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("UI_COMMON_MONTH_JUL");
		else if (getDate.Month == 8) strMonthText = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("UI_COMMON_MONTH_AUG");
		else if (getDate.Month == 9) strMonthText = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("UI_COMMON_MONTH_SEP");
		else if (getDate.Month == 10) strMonthText = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("UI_COMMON_MONTH_OCT");
		else if (getDate.Month == 11) strMonthText = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("UI_COMMON_MONTH_NOV");
		else strMonthText = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("UI_COMMON_MONTH_DEC");

		return strMonthText;
	}
	
	public override void OnDestroy()
	{
		// Drops serialized references through Util.Del before the slot list is cleared and nulled.
		Util.Del(ref m_gObjScale);
		Util.Del(ref m_sprTitle);
		Util.Del(ref m_sprBG);
		Util.Del(ref m_lblAttendanceTitle);
		Util.Del(ref m_Grid);
		Util.Del(ref m_gObjOriAttendanceSlot);
		Util.Del(ref m_twPanelPosision);
		Util.Del(ref m_twStampPosision);
		Util.Del(ref m_twStampAlpha);
		Util.Del(ref m_twStampRotation);
		Util.Del(ref m_sprStamp);
		Util.Del(ref m_gObjStamp);
		Util.Del(ref m_texBlock);
		Util.Del(ref m_sprWeekButton);
		Util.Del(ref m_lblWeekText);
		Util.Del(ref m_transWeekArrow);
		Util.Del(ref m_twWeekArrowPosition);
		
		if (m_slotList != null)
		{
			m_slotList.Clear();
			m_slotList = null;
		}
	}

}
