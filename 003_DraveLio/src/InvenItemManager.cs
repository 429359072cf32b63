using System;
using System.Collections.Generic;
using App.StaticHolders;

// 인벤토리 아이템.
public class InvenItemManager : BaseListManager<InvenItemManager, InvenItemInfo, long>
{
	// ItemCount 생기면서 키가 Item(그것도 인증코드가 같은놈들) 을 묶어서 표현을 해줘야하는데,
	// 최초 1번은 묶어보여줄 순 있어도 초기 클라이언트 연결시 접속 체크가 일어나면서 기존에 알고 있던 Item 정보를
	// ItemCount가 변경된 것처럼 보냄..

	// 클라이언트가 모르게 되고 그 아이템이 획득이 가능한 아이템이었다면 다시 획득처리할 당시에 말드는 범위가 넓음 ㅠㅠ
	// 그래서 초기접속하고 1번은 스킵, 2번째 부터 UE를 표현해 주도록 함.
	public bool m_bFirstSet = true;

	/// <summary>
	/// Stores an item and, after the initial load, flags it as new. Equipment gets its deck index
	/// before it is stored. A key already in the identified list never raises the mark again, so
	/// re-sent items stay unmarked.
	/// </summary>
	public override void setValue(long _lKey, InvenItemInfo _value)
	{
		// 장비라면 가지고있는 덱 갱신하기.
		if (_value.IsEquipment())
		{
			_value.m_nDeckIdx = SingletonTemplate<DeckInfoMgr>.Instance.getItemDeckIdx(_value.m_lSequence);
		}
		// 기존처럼 동작 실행.
		base.setValue(_lKey, _value);

		// 초기화 셋팅때는 UE체크 안함.
		if (m_bFirstSet) return;

		// The new-mark check runs only after the value is stored, so skipping the mark never skips
		// storage.
		switch ((ITEMTYPE.eBASE)_value.cItem.type)
		{
			// 보석류는 보석 인벤토리 & 보석 UE.
			case ITEMTYPE.eBASE.JEWELRY:
			case ITEMTYPE.eBASE.GEMSTONE:
				// 보석 인벤에서는 처리하지 않음.
				{
					// While the jewel screen is open, the key is neither recorded nor marked. It
					// can still raise a mark on a later setValue made outside that screen.
					if (UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_JEWEL)
						return;
				}
				// 보석 아이템 UE 체크 확인.
				if (false == UserInfo.getInstance().m_Identified_Jewel_List.Contains(_lKey))
				{
					UserInfo.getInstance().m_Identified_Jewel_List.Add(_lKey);
					// UE Mark 갱신.
					RefreshNewMarks((ITEMTYPE.eBASE)_value.cItem.type);
				}

				break;

			// 장비류는 영웅 장비탭 & 도감 UE.
			default :
				// 일반 아이템과 장비 아이템 UE 체크 확인.
				if (false == UserInfo.getInstance().m_Identified_Inven_List.Contains(_lKey))
				{
					UserInfo.getInstance().m_Identified_Inven_List.Add(_lKey);
					// UE Mark 갱신.
					RefreshNewMarks((ITEMTYPE.eBASE)_value.cItem.type);
				}

				break;
		}
	}

	// UE 표시 갱신.
	public void RefreshNewMarks(ITEMTYPE.eBASE _eBase)
	{
		// Any base type not listed here refreshes no menu button.
		switch (_eBase)
		{
			// 보석 좌측 메뉴에서도 영웅 관리 보석 탭에서도 보석 갱신.
			case ITEMTYPE.eBASE.JEWELRY:
			{
				UI_Manager.Instance.TopbarMenuBtnRefresh(eBottomMenuItem.BMI_JEWEL, true);
			}
			break;

			// 보석 아이템 타입들.
			case ITEMTYPE.eBASE.GEMSTONE:
			{
				UI_Manager.Instance.TopbarMenuBtnRefresh(eBottomMenuItem.BMI_JEWEL, true);
				UI_Manager.Instance.TopbarMenuBtnRefresh(eBottomMenuItem.BMI_HERO_MANAGE, false);
			}
			break;

			// 외형류는 영혼 관리와 도감만 갱신.
			case ITEMTYPE.eBASE.AVATAR:
			{
				UI_Manager.Instance.TopbarMenuBtnRefresh(eBottomMenuItem.BMI_SOUL_MANAGE, true);
				UI_Manager.Instance.TopbarMenuBtnRefresh(eBottomMenuItem.BMI_EQUIPMENT_BOOK, false);
			}
			break;

			// 나머지 장비 타입들.
			case ITEMTYPE.eBASE.EQUIPMENT:
			case ITEMTYPE.eBASE.EPIC_SWORD:
			{
				UI_Manager.Instance.TopbarMenuBtnRefresh(eBottomMenuItem.BMI_HERO_MANAGE, true);
				UI_Manager.Instance.TopbarMenuBtnRefresh(eBottomMenuItem.BMI_EQUIPMENT_BOOK, false);
			}
			break;
		}
	}

	// 특정 아이템 타입을 가진 아이템들만 가지고오기~!!
	public Dictionary<long, InvenItemInfo> GetItemList(ITEMTYPE.eBASE _eItemType)
	{
		// NONE matches every item. The result is a new dictionary, so adding to or removing from
		// it leaves the stored list untouched. The values are the stored objects themselves.
		Dictionary<long, InvenItemInfo> dicItemList = new Dictionary<long, InvenItemInfo>();
		Dictionary<long, InvenItemInfo> dicList = getList();

		foreach (var item in dicList)
		{
			if (ITEMTYPE.eBASE.UNKNOWN != _eItemType)
			{
				if (item.Value.cItem.type != (int)_eItemType)
					continue;
			}
			dicItemList.Add(item.Key, item.Value);
		}

		return dicItemList;
	}

	// 서버에서 획득한 인벤토리 아이템 셋팅.
	public void setItemList_FromServer(ref List<Item> _ItemList, bool _bIsClear = false)
	{
		// Clearing happens before the null and empty checks, so a clear request with an empty or
		// null list still empties the inventory.
		if (true == _bIsClear)
			clearValues();

		if (null == _ItemList)
			return;
		if (_ItemList.Count <= 0)
			return;

		// ItemList 에 있는 정보로만 ItemCode 리스트를 만든다.
		List<int> listItemCode = new List<int>();
		for (int i = 0; i < _ItemList.Count; ++i )
		{
			if (listItemCode.Contains(_ItemList[i].code) == true)
				continue;

			listItemCode.Add(_ItemList[i].code);
		}

		// Item 코드로 ItemDataInfo 가지고 오기.
		Dictionary<int, ItemBase> dicItemInfo = ManagerBase<ItemManager>.getInstance().getItems(listItemCode);
		// 영웅도감 등록을 위한 변수들.
		int nRareCount = 0;
		int nUniqueCount = 0;
		int nLegendCount = 0;

		// 순회 및 저장.
		InvenItemInfo info = null;
		foreach ( var item in _ItemList )
		{
			if (null == item)
				continue;
			
			// 새로 만들어서 설정해주기.
			info = new InvenItemInfo();
			info.cItem = item;
			info.SetItemState();

			// 필요하면 분리해서 처리 해주기.
			switch ((ITEMTYPE.eBASE)item.type)
			{
			// These types go through setValue, so they also get the deck index and the new-mark
			// check. Types in neither group of this switch are not stored at all.
			case ITEMTYPE.eBASE.EQUIPMENT:		// 일반 장비류.
			case ITEMTYPE.eBASE.AVATAR :		// 숨겨진 갑옷(인벤에 쓰일 아이콘) 가 따로 없어서 일단 저장부.
			case ITEMTYPE.eBASE.MEDAL:			// 뱃지류 추가.
			case ITEMTYPE.eBASE.EPIC_SWORD:		// 에픽 무기류.
			case ITEMTYPE.eBASE.COSTUME:			//복주머니 코스튬. 
					// The grade tally is taken only after the initial load, and only for type 2.
					if (m_bFirstSet == false 
                        && item.type == 2)		// ETF_SOUL
                    {
                         //3광렙 체크해서 업적 체크

				        ItemBase itemInfo = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(item.code, StringStore.Text);
                        EquipmentInfo tempEquipInfo = itemInfo as EquipmentInfo;
                        if (itemInfo != null)
                        {
                            // RARE, UNIQUE and LEGEND feed the achievement grades S, SS and SSS.
                            // Other grades are not counted.
                            if ( tempEquipInfo.m_eGrade == COMMONTYPE.eGRADE.RARE)
                                nRareCount++;
                            else if (tempEquipInfo.m_eGrade == COMMONTYPE.eGRADE.UNIQUE)
                                nUniqueCount++;
                            else if (tempEquipInfo.m_eGrade == COMMONTYPE.eGRADE.LEGEND)
                                nLegendCount++;
                        }
                    }
					setValue(info.m_lSequence, info);
				break;

			// Stackable types keep their existing entry when one exists, and only its count is
			// updated.
			case ITEMTYPE.eBASE.MATERIAL:			// 재료류 아이템.
			case ITEMTYPE.eBASE.GOODS:				// 소비류.
			case ITEMTYPE.eBASE.JEWELRY:			// 보석.
			case ITEMTYPE.eBASE.SOUL:				// 영헌석.
			case ITEMTYPE.eBASE.GEMSTONE:			// 보석 소비템
				{
					// 스택형 아이템에 대한 누적 처리 필요.
					InsertInvenStackItem(ref info);
				}
				break;
			}
		}

		if (nRareCount > 0)
			ManagerBase<AchievementGuideManager>.getInstance().UpdateNormalGuide(AchievementGuideInfo.eContentsType.NONE, AchievementGuideInfo.eConditionType.SKILLARMOR, 
																				AchievementGuideInfo.eActionType.OBTAIN_COUNT, nRareCount, AchievementGuideInfo.eGradeType.S);
		if (nUniqueCount > 0)
			ManagerBase<AchievementGuideManager>.getInstance().UpdateNormalGuide(AchievementGuideInfo.eContentsType.NONE, AchievementGuideInfo.eConditionType.SKILLARMOR,
																				AchievementGuideInfo.eActionType.OBTAIN_COUNT, nUniqueCount, AchievementGuideInfo.eGradeType.SS);

		if (nLegendCount > 0)
			ManagerBase<AchievementGuideManager>.getInstance().UpdateNormalGuide(AchievementGuideInfo.eContentsType.NONE, AchievementGuideInfo.eConditionType.SKILLARMOR,
																				AchievementGuideInfo.eActionType.OBTAIN_COUNT, nLegendCount, AchievementGuideInfo.eGradeType.SSS);
	}

	// 스택형 아이템 누적 체크 함수.
	public void InsertInvenStackItem(ref InvenItemInfo _cInvenItemInfo )
	{
		// 먼저 찾아본다.
		InvenItemInfo cFoundInvenItemInfo = getValueWithKey(_cInvenItemInfo.m_lSequence);

		// 찾았다. 세부정보만 갱신하자.
		if (null != cFoundInvenItemInfo)
		{
			// Only the count is copied. The stored object keeps its other fields, and the object
			// passed in is not stored.
			cFoundInvenItemInfo.cItem.count = _cInvenItemInfo.cItem.count;

			// 아이템 UE 확인.
			switch ((ITEMTYPE.eBASE)_cInvenItemInfo.cItem.type)
			{
				// 보석류는 보석 인벤토리 & 보석 UE.
				case ITEMTYPE.eBASE.JEWELRY:
				case ITEMTYPE.eBASE.GEMSTONE:
					// 보석 인벤에서는 처리하지 않음.
				{
					// This break leaves the switch, so inside the jewel screen the key is neither
					// recorded nor marked.
					if (UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_JEWEL)
						break;
				}
				// 보석 아이템 UE 체크 확인.
				if (false == UserInfo.getInstance().m_Identified_Jewel_List.Contains(_cInvenItemInfo.m_lSequence))
                {
                    UserInfo.getInstance().m_Identified_Jewel_List.Add(_cInvenItemInfo.m_lSequence);
                    // UE Mark 갱신.
                    RefreshNewMarks((ITEMTYPE.eBASE)_cInvenItemInfo.cItem.type);
                }
                
                    break;

                // 장비류는 영웅 장비탭 & 도감 UE.
                default:
                	// 일반 아이템과 장비 아이템 UE 체크 확인.
                	if (false == UserInfo.getInstance().m_Identified_Inven_List.Contains(_cInvenItemInfo.m_lSequence))
                	{
                	    UserInfo.getInstance().m_Identified_Inven_List.Add(_cInvenItemInfo.m_lSequence);
                	    // UE Mark 갱신.
                	    RefreshNewMarks((ITEMTYPE.eBASE)_cInvenItemInfo.cItem.type);
                	}
                
                    break;
        }
		}
		// 찾지 못했다. 새로 추가하자.
		else
		{
			// A first sighting goes through setValue, which runs the new-mark check itself.
			setValue(_cInvenItemInfo.m_lSequence, _cInvenItemInfo);
		}
	}

	// 감소 시켜야할 경우 체크하는 함수.
	public void DecreaseInvenStackItem(ref InvenItemInfo _cInvenItemInfo)
	{
		// 기존에 저장되어있던 값을 찾자.
		InvenItemInfo cFoundInvenItemInfo = getValueWithKey(_cInvenItemInfo.m_lSequence);
		
		// 찾지 못했다. 실패...
		if (null == cFoundInvenItemInfo)
			return;

		// 감소시켜서 없으니까 지워주자.
		if (_cInvenItemInfo.cItem.count <= 0)
		{
			// Nothing happens if the sequence is not stored. A count of zero or less removes the
			// entry. Equipment is first removed from its deck, so no deck keeps a sequence that
			// has left the inventory.
			if (_cInvenItemInfo.IsEquipment() == true)
			{
				// 아이템을 지우기 전에 장착하고 있다면 장착 리스트에서 해제 해줘야 한다.
				SingletonTemplate<DeckInfoMgr>.Instance.deleteDeckItem(_cInvenItemInfo.m_lSequence);
			}

			removeValue(_cInvenItemInfo.m_lSequence);
		}
		// 남겨둬야 하니까 갯수만 갱신하자.
		else
			cFoundInvenItemInfo.cItem.count = _cInvenItemInfo.cItem.count;

	}

	/// <summary>
	/// 서버로부터 획득한 케릭터별 착용 아이템들을 셋팅한다.
	/// </summary>
	public void setCharacterItemList()
	{
		// 캐릭터 별 장착 정보 초기화.
		{
			// Every hero's equipment is reset before reattaching. If no item code resolves below,
			// the method returns with all heroes bare and no stats recalculated.
			Dictionary<long, InvenHeroInfo> CharacterList = InvenHeroManager.getInstance().getList();
			foreach (var CharacterInfo in CharacterList)
			{
				CharacterInfo.Value.clearEquipItemSequence();
			}
		}
		
		// 장비 셋팅.
		{
			Dictionary<long, InvenItemInfo> dicInvenItemList = getList();
			InvenHeroManager cInvenCharacterList = InvenHeroManager.getInstance();
			InvenHeroInfo cCharacter = null;
			EquipmentInfo cEquipItemInfo = null;

			// 장비 아이템만 추린다.
			List<int> equipmentcodelist = new List<int>();
			foreach (var item in dicInvenItemList)
			{
				// characterCode 0 means no hero wears the item, so only worn items are looked up.
				if (0 == item.Value.cItem.characterCode)
					continue;

				if (!equipmentcodelist.Contains(item.Value.cItem.code) )
				{
					equipmentcodelist.Add( item.Value.cItem.code );
				}
			}

			// 코드로 Item info 가져오기.
			Dictionary<int, ItemBase> dicItemInfo = ManagerBase<ItemManager>.getInstance().getItems(equipmentcodelist);
			equipmentcodelist = null;

			if (null == dicItemInfo || dicItemInfo.Count <= 0)
				return;

			// 장비를 가진 캐릭터에 셋팅.
			foreach (var item in dicInvenItemList)
			{
				if (0 == item.Value.cItem.characterCode)
					continue;

				// The hero key is the item's characterCode. Items whose hero or item info is
				// missing are skipped.
				cCharacter = cInvenCharacterList.getValueWithKey((long)item.Value.cItem.characterCode);
				if (null == cCharacter)
				{
					continue;
				}

				if ( !dicItemInfo.ContainsKey( item.Value.cItem.code) == true)
				{
					continue;
				}

				// Only EquipmentInfo carries an equip slot. Other item infos are skipped.
				cEquipItemInfo = dicItemInfo[item.Value.cItem.code] as EquipmentInfo;
				if (null == cEquipItemInfo)
					continue;

				cCharacter.setEquipItem(cEquipItemInfo.m_eEquipType, item.Value.m_lSequence, false);
			}

			// 추가 스텟치 계산은 모든 정보를 셋팅 한 이후에 해줘야 한다.
			Dictionary<long, InvenHeroInfo> dicCharacter = cInvenCharacterList.getList();
			if (null != dicCharacter)
			{
				foreach (var characterInfo in dicCharacter)
				{
					characterInfo.Value.calcEquipItemAbillity();
				}
			}
		}
	}

	// ItemUID로 ItemSequence 리스트 가지고 오는 함수.
	public void GetItemSequenceListWithUID(int _nUID, ref List<long> _sequenceList)
	{
		// Results are appended to the caller's list without clearing it, so the list must not be
		// null.
		Dictionary<long, InvenItemInfo> dicInvenItemList = getList();
		foreach (var item in dicInvenItemList)
		{
			if ( item.Value.m_nUID == _nUID)
				_sequenceList.Add( item.Value.m_lSequence );
		}
	}

	// UID로 장착하지 않은 Item sequence 리스트
	public void GetNotEquippedItemSequenceListWithUID(int _nUID, ref List<long> _sequenceList)
	{
		// A null list is created for the caller through ref. Existing entries are kept, and new
		// ones are appended.
		if (null == _sequenceList)
			_sequenceList = new List<long>();
		
		Dictionary<long, InvenItemInfo> dicInvenItemList = getList();
		foreach (var item in dicInvenItemList)
		{
			if (item.Value.m_nUID == _nUID)
			{
				// 장착 중 X.
				if (item.Value.m_bIsEquip == false)
					_sequenceList.Add(item.Value.m_lSequence);
			}
		}
	}

	//ItemUID를 가진 아이템 개수 합산하는 함수.
	public int GetItemCountWithUID(int _nUID)
	{
		// Sums count over all stacks sharing the UID, worn or not. Example: stacks of 3 and 5 give
		// 8.
		int nCount = 0;
		List<long> itemSequenceList = new List<long>();
		GetItemSequenceListWithUID(_nUID, ref itemSequenceList);

		InvenItemInfo ItemInfo = null;
		for (int i=0; i<itemSequenceList.Count; ++i)
		{
			ItemInfo = getValueWithKey(itemSequenceList[i]);
			if (null == ItemInfo)
				continue;

			// 개수 만큼 누적.
			nCount += ItemInfo.cItem.count;
		}

		return nCount;
	}

	//UID로 inveninfo를 가진 리스트 가져오기.
	public List<InvenItemInfo> GetItemListWithUID(int _nUID)
	{
		List<InvenItemInfo> cList = new List<InvenItemInfo>();
		Dictionary<long, InvenItemInfo> dicInvenItemList = getList();
		foreach (var item in dicInvenItemList)
		{
			if (item.Value.m_nUID == _nUID)
				cList.Add(item.Value);
		}

		return cList;
	}

	//인벤토리가 꽉 찼는지 확인.
	public bool IsFull_Inventory( UIInventoryItemList.eItemListType _eType, int _nAddValue = 1 )
	{
		// Only the equipment and soul-armor lists have a slot cap. Any other list type is never
		// full.
		if (UIInventoryItemList.eItemListType.ILT_EQUIPMENT != _eType)
			if (UIInventoryItemList.eItemListType.ILT_SOUL_ARMOR != _eType)
				return false;

		//ILT_EQUIPMENT, ILT_SOUL_ARMOR중 하나가 넘어 온경우.
		int nInvenItemCount = 0;
		Dictionary<long, InvenItemInfo> dicInvenItemList = getList ();

		InvenItemInfo cInvenItemInfo = null;
		if (null != dicInvenItemList)
		{
			foreach (var Item in dicInvenItemList)
			{
				cInvenItemInfo = Item.Value;

				//장착중인 아이템은 검사하지 않음(인벤에는 표시 x).
				if (true == cInvenItemInfo.m_bIsEquip)
					continue;

				// 장비류 무기, 일반 장비류.
				switch(_eType)
				{
				// Types 1 and 4 count toward the equipment list, and type 2 toward the soul-armor
				// list.
				case UIInventoryItemList.eItemListType.ILT_EQUIPMENT:
					if ( cInvenItemInfo.cItem.type == 1 || cInvenItemInfo.cItem.type == 4 )
						break;
					continue;

				case UIInventoryItemList.eItemListType.ILT_SOUL_ARMOR:
					if ( cInvenItemInfo.cItem.type == 2 )
						break;
					continue;
				}

				nInvenItemCount++;
			}
		}

		long nInvenItemMaxCount = 0;
		
		// Example: 48 unworn items, _nAddValue 2 and invenSlot 50 give 50 <= 50, so the list is
		// not full. With _nAddValue 3 it is full.
		if (UIInventoryItemList.eItemListType.ILT_EQUIPMENT == _eType)
			nInvenItemMaxCount = UserInfo.getInstance().m_cAccountInfo.invenSlot;
		else
			nInvenItemMaxCount = UserInfo.getInstance().m_cAccountInfo.soulSlot;
		
		// 넘어가고 안 넘어가고 체크 필요할 시 _nAddValue를 조정하여 체크 가능.
		if ( nInvenItemCount + _nAddValue <= nInvenItemMaxCount)
			return false;

		return true;
	}
    //자동 장착 조건 체크. 
    //조건1. 장착하는 아이템이 장착 가능한 아이템인지.
    //조건2. 아이템 점수가 현재 장착아이템보다 높은지.
    //만족시 true, 만족하지 않을시 false
    public bool CheckAutoEquipList(COMMONTYPE.eCLASS _eClass, ref Dictionary<long, long> _dicAutoEquipList)
    {
        // The output maps each candidate sequence to the sequence it replaces, or 0 for an empty
        // slot. It is cleared first, so every false return leaves it empty.
        if (null == _dicAutoEquipList)
            _dicAutoEquipList = new Dictionary<long, long>();

        _dicAutoEquipList.Clear();

        // Heroes are keyed by the class enum value.
        int nCharacterKey = (int)_eClass;
        InvenHeroInfo ownerHero = InvenHeroManager.getInstance().getValueWithKey(nCharacterKey);

        if (null == ownerHero)
            return false;

        //아이템리스트.
        Dictionary<long, InvenItemInfo> dicInvenItemList = InvenItemManager.getInstance().getList();

        if (null == dicInvenItemList || dicInvenItemList.Count <= 0)
            return false;

        //자동 장착 대상. 아이템 타입으로 해당 자리에 가장 높은 score을 가진 sequence를 set.
        Dictionary<EQUIPMENTTYPE.eEQUIP, int> dicTopScoreItem = new Dictionary<EQUIPMENTTYPE.eEQUIP, int>();
        Dictionary<EQUIPMENTTYPE.eEQUIP, long> dicTopSquenceItem = new Dictionary<EQUIPMENTTYPE.eEQUIP, long>();
        
        //장비 타입만.
        EquipmentInfo tempEquipItemInfo = null;
        foreach (var item in dicInvenItemList)
        {
            //장착되어 있으면 넘어감.
            if (item.Value.cItem.characterCode > 0)
                continue;
            //소울은 제꼈슈ㅠㅠ.
            if (2 == item.Value.cItem.type)
                continue;
            
            // Items without EquipmentInfo have no slot to compete for.
            tempEquipItemInfo = item.Value.getItemInfo((ITEMTYPE.eBASE)item.Value.cItem.type, false) as EquipmentInfo;

            if (null == tempEquipItemInfo)
                continue;

            //착용 하기 제한 클래스가 어떤 클래스인지 구분.
            if (tempEquipItemInfo.isLimitClass(ownerHero.getHeroInfo().m_eClassType))
                continue;

            if (item.Value.m_nSetOptionUID > 0)
            {
				// Set items need the hundreds digit of m_nSetOptionUID to equal the hero class.
				// Example: 1234 gives (1234/100)%10 = 2.
				if ((int)ownerHero.getHeroInfo().m_eClassType != (item.Value.m_nSetOptionUID/100)%10 )
				{
                    continue;
				}
            }

            // Each slot keeps only the highest score. The comparison is strict, so on a tie the
            // item seen first stays.
            if (dicTopScoreItem.ContainsKey(tempEquipItemInfo.m_eEquipType))
            {
                if (dicTopScoreItem[tempEquipItemInfo.m_eEquipType] < item.Value.getTotalItemScore())
                {
                    dicTopScoreItem[tempEquipItemInfo.m_eEquipType] = item.Value.getTotalItemScore();
                    dicTopSquenceItem[tempEquipItemInfo.m_eEquipType] = item.Value.m_lSequence;
                }
            }
            else
            {
                dicTopScoreItem.Add(tempEquipItemInfo.m_eEquipType, item.Value.getTotalItemScore());
                dicTopSquenceItem.Add(tempEquipItemInfo.m_eEquipType, item.Value.m_lSequence);
            }
        }

        if (null == dicTopScoreItem || dicTopScoreItem.Count <= 0)
            return false;

        //해당 슬럿에 현재 장착 중인 장비와 비교.
        InvenItemInfo tempInvenItemInfo = null;
        foreach (var item in dicTopScoreItem)
        {
            // A candidate replaces a worn item only with a strictly higher score. An empty slot
            // always takes the candidate.
            tempInvenItemInfo = ownerHero.getEquipItemInfo(item.Key);

            if (null == tempInvenItemInfo)
            {
                _dicAutoEquipList.Add(dicTopSquenceItem[item.Key], 0);
            }
            else if (tempInvenItemInfo.getTotalItemScore() < item.Value)
            {
                _dicAutoEquipList.Add(dicTopSquenceItem[item.Key], tempInvenItemInfo.m_lSequence);
            }
        }

        return (null != _dicAutoEquipList && _dicAutoEquipList.Count > 0 ) ? true : false;
    }
}
