using System;
using System.Collections.Generic;

// 이 클래스는 다른 유저의 사용 아이템 셋팅을 위한 클래스임!!!
public class OtherHeroItemManager : BaseListManager<OtherHeroItemManager, InvenItemInfo, long>
{
	/// <summary>
	/// 서버로부터 획득한 아이템 셋팅.
	/// </summary>
	/// 
	/// 서버마다 OtherHeroItem을 셋팅 해주는게 타입을 지정해줘서 잘 올라오는 케이스가 있고 장비 타입이 따로 없이 올라오는 케이스가 있다...
	/// 여기서는 Item 정보 까지만 우선 셋팅 해주고 ItemInfoTable에 다시 접근해서 정확한 타입정보를 적용 해줘야 함.
	// 이벤트/챌린지 매니저에서 다른 유저 정보 요청 했을 때 받아온 아이템 정보 셋팅하기.
	// _ItemList : GSF 프로토콜 Item 리스트.
	// _bClear : 셋팅 후 _ItemList를 비워줄까.
	//  false로 파라미터 넘길 시, _ItemList.Clear() 을 함수 밖에서 반드시 호출 할 것.
	public void setItemList_FromServer(ref List<Item> _ItemList, bool _bClear = true)
	{
		// Clearing runs even for a null or empty list, so gear of a previously viewed player never
		// remains.
		clearValues();

		if (null == _ItemList)
			return;

		if (_ItemList.Count <= 0)
			return;

		OtherHeroManager cOtherHeroManager = OtherHeroManager.getInstance();
		InvenItemInfo cInvenItem = null;
		foreach ( var cItem in _ItemList )
		{
			if (null == cItem) 
				continue;
			// 스킵 키워드.
			if (cItem.type == 5 || cItem.type == 6 || cItem.type == 3 || cItem.type == 7 || cItem.type == 10 || cItem.type == 0)
				continue;

			// 새로 만들어서 설정.
 			cInvenItem = new InvenItemInfo();
			cInvenItem.cItem = cItem;
			// 달아줘야 함~~~!!!
			cInvenItem.SetItemState();

			// 아이템 장착 하고 있으면 해당 영웅통에 달아준다.
			if (cInvenItem.cItem.characterCode != 0)
			{
				// Only worn items are attached and stored. Unworn ones are dropped.
				cOtherHeroManager.SetEquipItem(ref cInvenItem, false);
				setValue(cInvenItem.m_lSequence, cInvenItem);
			}
		}

		// 추가 스텟 연산.
		Dictionary<long, InvenHeroInfo> dicCharacter = cOtherHeroManager.getList();
		if (null != dicCharacter)
		{
			foreach (var characterInfo in dicCharacter)
			{
				characterInfo.Value.calcEquipItemAbillity();
			}
		}

		// This empties the caller's list object itself.
		if (_bClear == true)
			_ItemList.Clear();
	}
}
