/*
 * Handles equipping and unequipping items for the hero selected in the hero management UI. Each
 * request goes to the server as one DT17_HEROEQUIP packet that carries a list of item sequences to
 * equip, a list to unequip, and the selected character UID. EquipEquipment and UnEquipEquipment
 * first check class limits and free inventory space; where the change can't go through they open a
 * popup and send nothing. Both register DelegateEquipEnd just before sending, and that callback
 * reads m_lAfterItemSeqID to tell an equip from an unequip. AutoEquip sends lists the caller
 * built, answered by DelegateAutoEquipEnd. Init has to run before the equip methods, since they
 * all dereference m_cHeroManage.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIEquipMgr
{
	/// <summary>
	/// Stays null until Init looks it up; every equip, unequip and refresh path reads the selected
	/// character and child views through it.
	/// </summary>
	private UIHeroManage		m_cHeroManage			= null;		// 케릭터 관리 UI
	/// <summary>
	/// Sequence of the item being taken off; 0 means none, and EquipEquipment only adds it to the
	/// unequip list when it is above 0.
	/// </summary>
	private long				m_lBeforeItemSeqID		= 0;		// 이전 착용 아이템 시퀀스
	/// <summary>
	/// Sequence of the item being put on, written before the packet is sent; 0 marks an unequip,
	/// which DelegateEquipEnd uses to skip the armor change effect.
	/// </summary>
	private long				m_lAfterItemSeqID		= 0;		// 이후 착용 아이템 시퀀스

	/// <summary>
	/// The last hero voice started here, kept so it can be stopped before the next one plays or by
	/// AudioVoiceInit.
	/// </summary>
	private AudioSource			m_cAudioSourceVoice		= null;		// 캐릭터 사운드

	public UIEquipMgr()
	{
		
	}

	public void Init()
	{
		// The lookup runs only while the field is null, so repeated Init calls keep the first
		// reference found.
		if(m_cHeroManage == null)
			m_cHeroManage = UI_Manager.Instance.GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE);
	}

	// 해당 장비의 장착 가능 여부를 확인하여 패킷을 보낼 지 결정함
	public void EquipEquipment(long _lSeqID)
	{
		// -1 means no character is selected; nothing is reset or sent in that case.
		if(m_cHeroManage.m_cCharTabList.GetSelectCharUID() == -1)
			return;
		// Cleared so a sequence left over from an earlier call is never put into this request's
		// unequip list.
		m_lBeforeItemSeqID = 0;

		// 아이템 매니저에서 아이템 데이터 가져옴
		InvenItemInfo cInven = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().getValueWithKey(_lSeqID);
		if(cInven == null) return;

		// The item's info is read by its own base type and cast, so anything that isn't
		// EquipmentInfo yields null and the method ends without a popup or packet.
		EquipmentInfo cSelectEquipItemBase = cInven.getItemInfo((ITEMTYPE.eBASE)cInven.cItem.type) as EquipmentInfo;
		if(cSelectEquipItemBase != null)
		{
			EQUIPMENTTYPE.eEQUIP eSelectEquipType = cSelectEquipItemBase.m_eEquipType;

			// The hero inventory is keyed by the selected character UID; a missing hero stops the
			// request silently.
			InvenHeroInfo cHeroInven = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey(m_cHeroManage.m_cCharTabList.GetSelectCharUID());
			if(cHeroInven == null) return;

			// 클래스 제한 장비인 경우 환생으로 대체
			if(cSelectEquipItemBase.isLimitClass(cHeroInven.getHeroInfo().m_eClassType))
			{
				// 장비 변경이 안되는 팝업
				UIPopup_Default cPopup_Default = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN,  BundleMgr.GetStringWithCode( eTEXTID.TEXTID_RETURN_HERO ),  true, string.Empty, true, true, false, BundleMgr.GetStringWithCode(eTEXTID.TEXTID_CANT_EQUIP), true);
				// The popup opens as one-button, but the buttons are then set for the two-button
				// layout: cancel, and a confirm that calls OpenInven.
				if(cPopup_Default != null)
				{
					cPopup_Default.SetBtnName(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, BundleMgr.GetStringWithCode(eTEXTID.TEXTID_POPUP_CANCLE), BundleMgr.GetStringWithCode(eTEXTID.TEXTID_CHECK), null, null);
					cPopup_Default.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, cPopup_Default.Cancel, cPopup_Default.OpenInven, null, null);
				}
				// 환생팝업이 뜰 때 아이템이 선택되어 있는 경우 닫음
				if(m_cHeroManage.m_bShowItemInfo_L || m_cHeroManage.m_bShowItemInfo_R)
					m_cHeroManage.ShowItemInfo(0, UIEquipmentInfoPop.eItemInfoPopType.IIPT_NONE, false, ITEMTYPE.eBASE.UNKNOWN, EQUIPMENTTYPE.eEQUIP.UNKNOWN, true);
				// Returns before any packet, so a class-limited item is never sent to the server.
				return;
			}

			// Whatever the hero already has in the slot the new item targets; null means the slot
			// is empty and only the equip list is filled.
			InvenItemInfo cEquipItemInfo = cHeroInven.getEquipItemInfo(eSelectEquipType);
			if(cEquipItemInfo != null)
			{
				EquipmentInfo cEquipItemBase = cEquipItemInfo.getItemInfo((ITEMTYPE.eBASE)cEquipItemInfo.cItem.type) as EquipmentInfo;
				if(cEquipItemBase == null) return;

				// 선택한 장비가 양손무기이고 장착된 장비가 오른쪽손이며 장착하려는 장비가 한손무기인 경우
				// 왼쪽손에 아이템을 하나 더 장착해야 함
				if (cSelectEquipItemBase.m_eEquipType == EQUIPMENTTYPE.eEQUIP.RIGHT_HAND &&
					cSelectEquipItemBase.m_eWeaponHand == EQUIPMENTTYPE.eWEAPONHAND.TWO_HANDED &&
					cEquipItemBase.m_eWeaponHand == EQUIPMENTTYPE.eWEAPONHAND.ONE_HANDED)
				{
					// 헤르을 무장해제한 뒤 추가로 왼손 무기를 무장해제해야함
					// 이 경우 인벤토리에 빈 공간이 2칸 없으면 원래 무장해제가 불가능함을 보여줌
					InvenItemInfo cLeftHandInfo = cHeroInven.getEquipItemInfo(EQUIPMENTTYPE.eEQUIP.LEFT_HAND);
					// The space check below runs only when the left hand actually holds something;
					// with an empty left hand the swap goes ahead like any other.
					if(cLeftHandInfo != null)
					{
						// When the equipment list reports full for one item, the swap is refused
						// with a popup and nothing is sent.
						if(BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().IsFull_Inventory(UIInventoryItemList.eItemListType.ILT_EQUIPMENT, 1))
						{
							BaseDelegate.delegateFunc cBtnEvent_2 = null;
							BaseDelegate.delegateFunc cBtnEvent_3 = null;

							// 유료가방 확장 가능 여부 확인
							if(UserInfo.getInstance().IsPossibleExpandBag(UIInventoryItemList.eItemListType.ILT_EQUIPMENT))
							{
								// With bag expansion available, the three buttons are cancel, open
								// the bag, and open the bag at its last page.
								UIPopup_Default cPopup_Default = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_THREE_BTN, BundleMgr.GetStringWithCode( eTEXTID.TEXTID_NOT_UNEQUIP_ARMOR_TITLE ),  true, BundleMgr.GetStringWithCode( eTEXTID.TEXTID_NOT_UNEQUIP_ARMOR_DESC ), true, true, true, BundleMgr.GetStringWithCode( eTEXTID.TEXTID_NOT_UNEQUIP_ARMOR_NPC ), true);
				
								cBtnEvent_2 = new BaseDelegate.delegateFunc(cPopup_Default.OpenInvenBag);
								cBtnEvent_3 = new BaseDelegate.delegateFunc(cPopup_Default.OpenInvenBagToLastPage);
								cPopup_Default.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_THREE_BTN, cPopup_Default.Cancel, cBtnEvent_2, cBtnEvent_3, null);
								cPopup_Default.SetBtnName(UIPopup_Common.eDetailPopupType.DPT_THREE_BTN, BundleMgr.GetStringWithCode(eTEXTID.TEXTID_POPUP_CANCLE), BundleMgr.GetStringWithCode(eTEXTID.TEXTID_CHECK), BundleMgr.GetStringWithCode(eTEXTID.TEXTID_POPUP_BAG_ADD), null);
							}
							else
							{
								// Without expansion, only cancel and open bag are offered.
								UIPopup_Default cPopup_Default = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, BundleMgr.GetStringWithCode( eTEXTID.TEXTID_NOT_UNEQUIP_ARMOR_TITLE ),  true, BundleMgr.GetStringWithCode( eTEXTID.TEXTID_NOT_UNEQUIP_ARMOR_DESC ), true, true, true, BundleMgr.GetStringWithCode( eTEXTID.TEXTID_NOT_UNEQUIP_ARMOR_NPC ), true);
				
								cBtnEvent_2 = new BaseDelegate.delegateFunc(cPopup_Default.OpenInvenBag);
								cPopup_Default.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, cPopup_Default.Cancel, cBtnEvent_2, null, null);
								cPopup_Default.SetBtnName(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, BundleMgr.GetStringWithCode(eTEXTID.TEXTID_POPUP_CANCLE), BundleMgr.GetStringWithCode(eTEXTID.TEXTID_CHECK), null, null);
							}
							
							return;
						}
					}
				}

				// Only an item flagged as equipped is queued for removal; otherwise
				// m_lBeforeItemSeqID stays 0 and the unequip list stays empty.
				if(cEquipItemInfo.m_bIsEquip)
					m_lBeforeItemSeqID = cEquipItemInfo.m_lSequence;
			}

			// Example: equipping item 500 over equipped item 300 sends equip [500] and unequip
			// [300]; equipping 500 into an empty slot sends equip [500] and unequip [].
			m_lAfterItemSeqID = _lSeqID;

			List<long> lequipItemSeqID = new List<long>();
			lequipItemSeqID.Add(m_lAfterItemSeqID);

			List<long> lunequipItemSeqID = new List<long>();
			if(m_lBeforeItemSeqID > 0)
				lunequipItemSeqID.Add(m_lBeforeItemSeqID);

			// The success callback is set before the send so the server's answer for this packet
			// reaches DelegateEquipEnd.
			SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate(PacketMgr.DT17_HEROEQUIP, DelegateEquipEnd);
			SingletonTemplate<NetworkInstance>.Instance.sendPacket(PacketMgr.DT17_HEROEQUIP, lequipItemSeqID, lunequipItemSeqID, m_cHeroManage.m_cCharTabList.GetSelectCharUID());
		}
	}

	// 장비 해제하기
	// 이 기능은 인벤토리 등에서 아이템 선택 후 바로 해제하는 기능임
	public void UnEquipEquipment(long _lSeqID, UIInventoryItemList.eItemListType _eType)
	{
		// Unlike EquipEquipment, the space check uses the list type the caller passes, so the
		// popup's buttons depend on that type too.
		if(BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().IsFull_Inventory(_eType, 1))
		{
			BaseDelegate.delegateFunc cBtnEvent_2 = null;
			BaseDelegate.delegateFunc cBtnEvent_3 = null;

			// 유료가방 확장 가능 여부 확인
			if(UserInfo.getInstance().IsPossibleExpandBag(_eType))
			{
				UIPopup_Default cPopup_Default = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_THREE_BTN, BundleMgr.GetStringWithCode( eTEXTID.TEXTID_NOT_UNEQUIP_ARMOR_TITLE ),  true, BundleMgr.GetStringWithCode( eTEXTID.TEXTID_NOT_UNEQUIP_ARMOR_DESC ), true, true, true, BundleMgr.GetStringWithCode( eTEXTID.TEXTID_NOT_UNEQUIP_ARMOR_NPC ), true);
				
				// ILT_EQUIPMENT leads to the normal bag; any other type leads to the skill armor
				// inventory.
				if(_eType == UIInventoryItemList.eItemListType.ILT_EQUIPMENT)
				{
					cBtnEvent_2 = new BaseDelegate.delegateFunc(cPopup_Default.OpenInvenBag);
					cBtnEvent_3 = new BaseDelegate.delegateFunc(cPopup_Default.OpenInvenBagToLastPage);
				}
				else
				{
					cBtnEvent_2 = new BaseDelegate.delegateFunc(cPopup_Default.OpenInvenSkillArmor);
					cBtnEvent_3 = new BaseDelegate.delegateFunc(cPopup_Default.OpenInvenSkillArmorTohLastPage);
				}
				cPopup_Default.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_THREE_BTN, cPopup_Default.Cancel, cBtnEvent_2, cBtnEvent_3, null);
				cPopup_Default.SetBtnName(UIPopup_Common.eDetailPopupType.DPT_THREE_BTN, BundleMgr.GetStringWithCode(eTEXTID.TEXTID_POPUP_CANCLE), BundleMgr.GetStringWithCode(eTEXTID.TEXTID_CHECK), BundleMgr.GetStringWithCode(eTEXTID.TEXTID_POPUP_BAG_ADD), null);
			}
			else
			{
				UIPopup_Default cPopup_Default = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, BundleMgr.GetStringWithCode( eTEXTID.TEXTID_NOT_UNEQUIP_ARMOR_TITLE ),  true, BundleMgr.GetStringWithCode( eTEXTID.TEXTID_NOT_UNEQUIP_ARMOR_DESC ), true, true, true, BundleMgr.GetStringWithCode( eTEXTID.TEXTID_NOT_UNEQUIP_ARMOR_NPC ), true);
				
				if(_eType == UIInventoryItemList.eItemListType.ILT_EQUIPMENT)
				{
					cBtnEvent_2 = new BaseDelegate.delegateFunc(cPopup_Default.OpenInvenBag);
				}
				else
				{
					cBtnEvent_2 = new BaseDelegate.delegateFunc(cPopup_Default.OpenInvenSkillArmor);
				}
				cPopup_Default.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, cPopup_Default.Cancel, cBtnEvent_2, null, null);
				cPopup_Default.SetBtnName(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, BundleMgr.GetStringWithCode(eTEXTID.TEXTID_POPUP_CANCLE), BundleMgr.GetStringWithCode(eTEXTID.TEXTID_CHECK), null, null);
			}
			return;
		}

		// Setting the after sequence to 0 marks this request as an unequip, so DelegateEquipEnd
		// shows no armor change effect.
		m_lAfterItemSeqID = 0;
		m_lBeforeItemSeqID = _lSeqID;

		// The equip list is sent empty; only the unequip list names the item.
		List<long> lequipItemSeqID = new List<long>();

		List<long> lunequipItemSeqID = new List<long>();
		lunequipItemSeqID.Add(m_lBeforeItemSeqID);

		SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate(PacketMgr.DT17_HEROEQUIP, DelegateEquipEnd);
		SingletonTemplate<NetworkInstance>.Instance.sendPacket(PacketMgr.DT17_HEROEQUIP, lequipItemSeqID, lunequipItemSeqID, m_cHeroManage.m_cCharTabList.GetSelectCharUID());
	}

	// 장비 착용 통신이 끝난 이후의 로직
	private void DelegateEquipEnd(params object[] _arglist)
	{
		// The callback expects the equip list at index 0 and the unequip list at index 1; when
		// both are null there is nothing to refresh.
		if(_arglist == null || (_arglist[0] == null && _arglist[1] == null))
			return;

		List<long> lEquipITemIDList = _arglist[0] as List<long>;
		List<long> lUnEquipITemIDList = _arglist[1] as List<long>;

		if(lEquipITemIDList == null && lUnEquipITemIDList == null)
			return;

		///////////////////////////////////////
		// 착용할 뿐 아니라 영혼갑옷의 경우엔 콤보기도 바꿔보여줘야 함
		// 그 말은 착용이 끝난 이후 콤보 전환, UI전환까지 기다렸다가
		// 애니메이션을 실행시켜야 원하는 모습을 보여줄 수 있음
		// 따라서 애니메이션은 끝에서 실행시킴

		// 인벤토리에 저장되어 있는 정보
		InvenItemInfo cInvenItemInfo = null;

		InvenItemManager cManager = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance();
		// Takes the first equipped sequence that still resolves in the item manager; the null
		// check in the loop condition covers a missing list.
		for(int i = 0; lEquipITemIDList != null && i < lEquipITemIDList.Count; i++)
		{
			cInvenItemInfo = cManager.getValueWithKey(lEquipITemIDList[i]);
			if(cInvenItemInfo == null) continue;

			break;
		}

		// For a pure unequip the equip list gives nothing, so the first resolvable removed item is
		// used instead.
		if(cInvenItemInfo == null)
		{
			// 해제한 아이템리스트에서 첫번째 아이템의 정보를 가져옴
			for(int i = 0; lUnEquipITemIDList != null && i < lUnEquipITemIDList.Count; i++)
			{
				cInvenItemInfo = cManager.getValueWithKey(lUnEquipITemIDList[i]);
				if(cInvenItemInfo == null) continue;

				break;
			}
		}
		
		// When no sequence resolves, no sound, refresh or battle power update happens.
		if(cInvenItemInfo == null)
			return;

		// 착용하는 게 정상적으로 처리되면 착용 사운드 재생
		AudioSource tempSource = sAudioManager.getInstance().EffectSoundPlay("UI_Hero_Wear_Equipment", true);

		// UI 화면 갱신
		RefreshInfo_Detail(cInvenItemInfo);
		// Runs after RefreshInfo_Detail, so the bag list and parts view are redrawn after the
		// element list and combo have been rebuilt.
		RefreshInfo_Default();

		// 갑옷류면 착용 이펙트 표시
		bool bIsArmor = (ITEMTYPE.eBASE)cInvenItemInfo.cItem.type == ITEMTYPE.eBASE.EQUIPMENT;
		// 일단 벗는 게 아니면 재생시킴
		if(bIsArmor && m_lAfterItemSeqID != 0)
		{
			// Shown only for EQUIPMENT base items, and only when something was put on.
			m_cHeroManage.m_cPartsView.ShowSoulArmorChangeEffect();
		}


		// 전투력 갱신
		InvenHeroInfo cHeroManageSelectedChar = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey(m_cHeroManage.m_cCharTabList.GetSelectCharUID());
		if(cHeroManageSelectedChar != null)
		{
			// Going by the branch comments, SetBattlePower returns 2 when power rose and 1 when it
			// fell; any other value leaves strVoice empty.
			int lBattlePowerResult = m_cHeroManage.m_cPartsView.SetBattlePower(cHeroManageSelectedChar.GetBattlePower(true), true);

			string strVoice = string.Empty;
			if(lBattlePowerResult == 2)				// 늘었으면
			{
				// Random.Range with ints excludes the upper bound, so the prefix is 1 to 5; for
				// hero code 12 a rise could give "3_S12".
				strVoice = string.Format("{0}_S{1}", Random.Range(0,5)+1, cHeroManageSelectedChar.code);
			}
			else if(lBattlePowerResult == 1)		// 줄었으면
			{
				strVoice = string.Format("{0}_SD{1}", Random.Range(0,5)+1, cHeroManageSelectedChar.code);						
			}

			// Stops the previous voice first so lines from quick successive equips don't overlap.
			if(m_cAudioSourceVoice != null)
			{
				sAudioManager.getInstance().Stop(m_cAudioSourceVoice);
				m_cAudioSourceVoice = null;
			}

			// Called even when strVoice is still empty because the power was unchanged.
			m_cAudioSourceVoice = sAudioManager.getInstance().VoiceSoundPlay(strVoice, false);
		}
	}

	// 장착 아이템 정보 갱신
	private void RefreshInfo_Detail(InvenItemInfo _cInvenItemInfo)
	{
		// Both early returns skip the avatar, epic sword and slot refreshes for this item.
		if(_cInvenItemInfo == null) return;

		// 아이템 베이스에서 장비 정보를 가져옴
		EquipmentInfo cEquipInfo = _cInvenItemInfo.getItemInfo((ITEMTYPE.eBASE)_cInvenItemInfo.cItem.type) as EquipmentInfo;
		if(cEquipInfo == null) return;

		// 갑옷인 경우엔 영웅 콤보기가 바뀔 수 있기 때문에 초기화 시도
		if(cEquipInfo.m_eEquipType == EQUIPMENTTYPE.eEQUIP.AVATAR)
		{
			//////////////////////////////
			// 착용 시 세트 효과를 볼 수 있음

			// 착용 전 정보, 이건 이전 상태임
			List<ElementTypeCheck>		lCheckedHeroIDList = UserInfo.getInstance().m_eHeroElementList;
			// A snapshot of the formation heroes' elements before the rebuild; it keeps the old
			// entries after the shared list is cleared, because the rebuild adds new
			// ElementTypeCheck objects.
			List<ElementTypeCheck>		lBeforeFormationInvenList = new List<ElementTypeCheck>();
			// Ends up equal to lBeforeFormationInvenList.Count and bounds the comparison loop
			// below.
			int nNewList = 0;

			// Each formation slot holds a hero code; each one found in the element list is copied
			// once, thanks to the inner break.
			int[] lstageFightHero = UserInfo.getInstance().m_cStageFormation.lFormations;
			for(int i = 0; i < lstageFightHero.Length; ++i)
			{
				// 0은 참여하지 않음이거나 없는 값
				if(lstageFightHero[i] == 0) continue;

				// 해당 영웅을 체크하면서 현재 영웅 객체까지 저장함
				// 최대 파티 수가 3이라 리스트 트레버스 방식
				for(int j = 0; j < lCheckedHeroIDList.Count; j++)
				{
					if(lstageFightHero[i] == lCheckedHeroIDList[j].m_nHeroCode)
					{
						nNewList++;
						lBeforeFormationInvenList.Add(lCheckedHeroIDList[j]);
						break;
					}
				}
			}

			// 이제 영웅정보도 갱신해주고
			Dictionary<int, HeroInfo>	cHeroData = ManagerBase<HeroManager>.getInstance().getItemsAll<int, HeroInfo>();
			// 리스트 초기화
			UserInfo.getInstance().m_eHeroElementList.Clear();
			// Rebuilds the shared list for every hero in HeroManager that the player owns, using
			// UNKNOWN when there is no avatar or no avatar info.
			foreach(var element in cHeroData)
			{
				InvenHeroInfo cInvenHero = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey(element.Key);
				if(cInvenHero == null)
					continue;

				InvenItemInfo cInvenItem = cInvenHero.getEquipItemInfo(EQUIPMENTTYPE.eEQUIP.AVATAR);
				if(cInvenItem == null)
				{
					UserInfo.getInstance().m_eHeroElementList.Add(new ElementTypeCheck(eELEMENTTYPE.UNKNOWN, cInvenHero.code));
					continue;
				}

				ItemBase cItemBase = cInvenItem.getItemInfo(ITEMTYPE.eBASE.AVATAR);
				if(cItemBase == null)
				{
					UserInfo.getInstance().m_eHeroElementList.Add(new ElementTypeCheck(eELEMENTTYPE.UNKNOWN, cInvenHero.code));
					continue;
				}

				UserInfo.getInstance().m_eHeroElementList.Add(new ElementTypeCheck(cItemBase.m_eAttr, cInvenHero.code));
			}

			// The combo display is refreshed only while the soul armor tab is open.
			if(m_cHeroManage.m_eHeroManageTabState == UIHeroManage.eHeroManageTabState.EHMTS_SOUL_ARMOR)
				m_cHeroManage.UseComboSkillRefresh();

			// 현재 갑옷을 교체하는 영웅이 대표캐릭이면 탐색화면도 갱신해주는데
			// 스킬 사용 시 전체콤보로 바뀌는 버그가 있어 강제로 상태를 갱신시켜줌
			if(m_cHeroManage.m_cCharTabList.GetSelectCharUID() == UserInfo.getInstance().m_cAccountInfo.representChar)
			{
				UIDungeon_WorldMap cWorldMap = UI_Manager.Instance.GetUI_Script<UIDungeon_WorldMap>(eUI_InstanceType.EUI_ADVENTURE_STAGE);
				if(cWorldMap != null)
				{
					// Only sets a flag; the world map acts on it on its own later update.
					cWorldMap.m_bNeedUpdateCharater = true;
				}
			}


			// 갑옷의 세트 속성이 변경되면 착용한 모든 캐릭의 콤보기를 초기화함
			// 콤보기가 바뀌고 UpdateUI까지 호출시킨 다음 화면을 갱신해야함
			bool bIsNeedReComboInit = false;
			// This is the rebuilt list, compared against the snapshot hero by hero.
			List<ElementTypeCheck>	lNowFormationInvenList = UserInfo.getInstance().m_eHeroElementList;
			for(int i = 0; i < nNewList; i++)
			{
				for(int j = 0; j < lNowFormationInvenList.Count; j++)
				{
					if(lBeforeFormationInvenList[i].m_nHeroCode == lNowFormationInvenList[j].m_nHeroCode)
					{
						// A change between Normal and UNKNOWN in either direction doesn't count;
						// any other element change for a formation hero forces a combo reset.
						if(lBeforeFormationInvenList[i].m_element != lNowFormationInvenList[j].m_element)
						{
							// 착용중이던 갑옷이 풀려서 속성이 사라진 경우
							if(lBeforeFormationInvenList[i].m_element == eELEMENTTYPE.Normal && lNowFormationInvenList[j].m_element == eELEMENTTYPE.UNKNOWN)
							{
								break;
							}
							// 갑옷을 장착하여 속성이 생긴 경우
							else if(lBeforeFormationInvenList[i].m_element == eELEMENTTYPE.UNKNOWN && lNowFormationInvenList[j].m_element == eELEMENTTYPE.Normal)
							{
								break;
							}
							bIsNeedReComboInit = true;
							break;
						}
					}
				}

				// The inner break only leaves the search for one hero, so this check ends the
				// outer loop on the first real change.
				if(bIsNeedReComboInit)
					break;
			}

			// 콤보기 재설정
			if(bIsNeedReComboInit)
			{
				// The first possible combo is used, or null when the list is null or empty, and
				// SetSkillCombo is called with it either way.
				SkillInfo cNewCombo = null;
				List<SkillInfo> lPossibleCombo = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().GetPossibleComboSkills();
				if(lPossibleCombo != null)
				{
					if(lPossibleCombo.Count > 0)
					{
						cNewCombo = lPossibleCombo[0];
					}
				}

				BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().SetSkillCombo(cNewCombo);
			}
		}
		
		// 신비무기인 경우 신비무기 리스트를 갱신함
		if(m_cHeroManage.m_eHeroManageTabState == UIHeroManage.eHeroManageTabState.EHMTS_EPIC_SWORD &&
			cEquipInfo.m_eEquipmentType == EQUIPMENTTYPE.eBASE.EPIC_SWORD)
		{
			// Reloaded with the list's current class limit, only while the epic sword tab is
			// showing.
			m_cHeroManage.m_cEpicSword_List.SetEpicSwordList(m_cHeroManage.m_cEpicSword_List.m_eLimitClass);
		}

		// 장착 정보 갱신
		InvenHeroInfo cHeroManageSelectedChar = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey(m_cHeroManage.m_cCharTabList.GetSelectCharUID());
		if(cHeroManageSelectedChar != null)
		{
			if(cEquipInfo.m_eEquipType == EQUIPMENTTYPE.eEQUIP.AVATAR)
			{
				Dictionary<int, UICharacter> cLocalCharacters = m_cHeroManage.m_cCharTabList.GetCharacters();
				// The selected hero's code has to be a key in GetCharacters(), or the dictionary
				// indexer throws.
				cLocalCharacters[cHeroManageSelectedChar.code].SetSoulArmorInfo(cHeroManageSelectedChar);
			}
		}
	}

	// 기본 정보 갱신
	private void RefreshInfo_Default()
	{
		// Closes any open item info panel, the same call the class-limit popup path uses.
		if(m_cHeroManage.m_bShowItemInfo_L || m_cHeroManage.m_bShowItemInfo_R)
			m_cHeroManage.ShowItemInfo(0, UIEquipmentInfoPop.eItemInfoPopType.IIPT_NONE, false, ITEMTYPE.eBASE.UNKNOWN, EQUIPMENTTYPE.eEQUIP.UNKNOWN, true);

		// The bag list is refreshed before battle power comparisons are redrawn against the
		// selected character.
		m_cHeroManage.m_cInventoryBag.m_cItemList.Refresh();
		m_cHeroManage.m_cInventoryBag.m_cItemList.CompareBattlePow(m_cHeroManage.m_cCharTabList.GetSelectCharUID());

		m_cHeroManage.m_cPartsView.SetInfo(m_cHeroManage.m_cCharTabList.GetSelectCharUID(),true,false);
		// The hero info popup is refreshed only when it is shown.
		if(m_cHeroManage.m_bShowHeroInfo)
			m_cHeroManage.m_cHeroInfoPop.Refresh();
	}



	#region 영웅 자동장착

	public void AutoEquip(List<long> _lEquipSeqList, List<long> _lUnEquipSeqList)
	{
		// Needs a non-empty equip list; the unequip list must not be null but may be empty.
		if(_lEquipSeqList == null || _lEquipSeqList.Count <= 0 || _lUnEquipSeqList == null)
			return;

		SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate(PacketMgr.DT17_HEROEQUIP, DelegateAutoEquipEnd);
		SingletonTemplate<NetworkInstance>.Instance.sendPacket(PacketMgr.DT17_HEROEQUIP, _lEquipSeqList, _lUnEquipSeqList, m_cHeroManage.m_cCharTabList.GetSelectCharUID());
	}

	/// <summary>
	/// Reads only the equip list at index 0; removed items get no refresh of their own.
	/// </summary>
	private void DelegateAutoEquipEnd(params object[] _arglist)
	{
		if(_arglist == null || _arglist[0] == null)
			return;

		List<long> lEquipITemIDList = _arglist[0] as List<long>;
		if(lEquipITemIDList == null)
			return;

		// 착용한 아이템마다 정보를 갱신함
		InvenItemInfo cInvenItemInfo = null;
		InvenItemManager cManager = BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance();

		// Every resolvable equipped item goes through RefreshInfo_Detail, so each avatar in the
		// batch rebuilds the element list and rechecks the combo again.
		for(int i = 0; i < lEquipITemIDList.Count; i++)
		{
			cInvenItemInfo = cManager.getValueWithKey(lEquipITemIDList[i]);
			if(cInvenItemInfo == null)
				continue;

			RefreshInfo_Detail(cInvenItemInfo);
		}
		// Run once after the loop rather than per item.
		RefreshInfo_Default();


		// 전투력 갱신
		InvenHeroInfo cHeroManageSelectedChar = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey(m_cHeroManage.m_cCharTabList.GetSelectCharUID());
		if(cHeroManageSelectedChar != null)
		{
			int lBattlePowerResult = m_cHeroManage.m_cPartsView.SetBattlePower(cHeroManageSelectedChar.GetBattlePower(true), true);

			// Unlike DelegateEquipEnd, the change effect plays whatever item types were equipped.
			m_cHeroManage.m_cPartsView.ShowSoulArmorChangeEffect();

			string strVoice = string.Empty;
			if(lBattlePowerResult == 2)				// 늘었으면
			{
				strVoice = string.Format("{0}_S{1}", Random.Range(0,5)+1, cHeroManageSelectedChar.code);
			}
			else if(lBattlePowerResult == 1)		// 줄었으면
			{
				strVoice = string.Format("{0}_SD{1}", Random.Range(0,5)+1, cHeroManageSelectedChar.code);						
			}

			// Same voice handling as DelegateEquipEnd: the old voice is stopped before a new,
			// possibly empty, name is played.
			if(m_cAudioSourceVoice != null)
			{
				sAudioManager.getInstance().Stop(m_cAudioSourceVoice);
				m_cAudioSourceVoice = null;
			}

			m_cAudioSourceVoice = sAudioManager.getInstance().VoiceSoundPlay(strVoice, false);			
		}
	}


	#endregion

	#region _Override_AMTTest

	public void AudioVoiceInit()
	{
		// Stops the current voice but leaves the field set; the next equip callback stops it again
		// before replacing it.
		sAudioManager.getInstance().Stop(m_cAudioSourceVoice);
	}

	#endregion
}
