/*
 * Reward section of a detail panel that turns a list of reward UIDs into a grid of item slots.
 * SetSlot resolves the rewards to RewardInfo entries and gathers the items those entries list. It
 * filters them through CheckDisplayReward so each item name shows once, then reuses or creates
 * slot objects and sizes the section to the number of rows. Slots in m_cRewardTypeSlotList persist
 * between calls; extra ones are hidden, not destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIRewardType : UIDetailCategoryBase
{
	public UIRewardTypeSlot m_cOriRewardTypeSlot;

	public UITable m_cTable_Reward;

	/// <summary>
	/// Pool of created slots, reused in order on later calls.
	/// </summary>
	private List<UIRewardTypeSlot> m_cRewardTypeSlotList = new List<UIRewardTypeSlot>();

	public void SetSlot(List<Reward> _rewardList)
	{
		base.SetSlot();
		if (_rewardList == null)
		{
			return;
		}
		// UIDs are deduplicated before the lookup so each reward is requested once.
		int i = 0;
		List<int> list = new List<int>();
		for (i = 0; i < _rewardList.Count; i++)
		{
			if (!list.Contains(_rewardList[i].m_nUID))
			{
				list.Add(_rewardList[i].m_nUID);
			}
		}
		Dictionary<int, RewardInfo> items = ManagerBase<RewardManager>.getInstance().getItems<int, RewardInfo>(list);
		list.Clear();
		if (items == null || items.Count <= 0)
		{
			return;
		}
		List<Reward> list2 = new List<Reward>();
		KeyValuePair<int, RewardInfo> keyValuePair = default(KeyValuePair<int, RewardInfo>);
		foreach (KeyValuePair<int, RewardInfo> item in items)
		{
			keyValuePair = item;
			if (keyValuePair.Value == null)
			{
				continue;
			}
			list2 = keyValuePair.Value.getRewardList();
			if (list2 == null || list2.Count <= 0)
			{
				continue;
			}
			for (i = 0; i < list2.Count; i++)
			{
				if (!list.Contains(list2[i].m_nUID))
				{
					list.Add(list2[i].m_nUID);
				}
			}
		}
		Dictionary<int, ItemBase> items2 = ManagerBase<ItemManager>.getInstance().getItems(list);
		list = null;
		if (items2 == null || items2.Count <= 0)
		{
			return;
		}
		List<RewardInfo> list3 = new List<RewardInfo>(items.Values);
		// Rewards are visited by UID from highest to lowest, which decides which same-named item
		// CheckDisplayReward meets first.
		list3.Sort((RewardInfo a, RewardInfo b) => (a.m_nUID > b.m_nUID) ? (-1) : ((a.m_nUID < b.m_nUID) ? 1 : 0));
		ItemBase itemBase = null;
		List<ItemBase> list4 = new List<ItemBase>();
		for (int j = 0; j < list3.Count; j++)
		{
			if (list3[j] == null)
			{
				continue;
			}
			list2 = list3[j].getRewardList();
			if (list2 == null || list2.Count <= 0)
			{
				continue;
			}
			for (i = 0; i < list2.Count; i++)
			{
				if (items2.ContainsKey(list2[i].m_nUID))
				{
					itemBase = items2[list2[i].m_nUID];
					if (itemBase != null)
					{
						CheckDisplayReward(itemBase, ref list4);
					}
				}
			}
		}
		list3.Clear();
		list3 = null;
		list2.Clear();
		list2 = null;
		items2.Clear();
		items2 = null;
		if (list4 == null || list4.Count <= 0)
		{
			return;
		}
		int num = 0;
		UIRewardTypeSlot uIRewardTypeSlot = null;
		for (i = 0; i < list4.Count; i++)
		{
			if (list4[i] == null)
			{
				continue;
			}
			// A new slot is cloned only when the pool holds no more slots than have been filled so
			// far.
			if (m_cRewardTypeSlotList.Count <= num)
			{
				GameObject gameObject = NGUITools.AddChild(m_cTable_Reward.gameObject, m_cOriRewardTypeSlot.gameObject);
				gameObject.SetActive(value: true);
				gameObject.name = $"RewardTypeSlot_{num}";
				uIRewardTypeSlot = gameObject.GetComponent<UIRewardTypeSlot>();
				m_cRewardTypeSlotList.Add(uIRewardTypeSlot);
			}
			else
			{
				uIRewardTypeSlot = m_cRewardTypeSlotList[num];
				uIRewardTypeSlot.gameObject.SetActive(value: true);
			}
			uIRewardTypeSlot.SetSlot(list4[i]);
			num++;
		}
		if (m_cRewardTypeSlotList.Count > num)
		{
			for (i = num; i < m_cRewardTypeSlotList.Count; i++)
			{
				m_cRewardTypeSlotList[i].gameObject.SetActive(value: false);
			}
		}
		m_cTable_Reward.Reposition();
		// Rows round up: 7 slots in 3 columns give 3 rows, and with padding.y of 10 the height is
		// (10 + 100) * 3 + 40 = 370.
		int num2 = num / m_cTable_Reward.columns + ((num % m_cTable_Reward.columns == 0) ? 0 : 1);
		SetInfoArea(((int)m_cTable_Reward.padding.y + 100) * num2 + 40);
	}

	/// <summary>
	/// Adds an item unless its UID is already listed. If the first listed item shares its name, a
	/// jewelry item is never added. Any other item replaces that entry only when the entry's grade
	/// value is higher. For example, a held grade-3 "Sword" gives way to a grade-1 "Sword", while a
	/// grade-5 "Sword" is dropped.
	/// </summary>
	private void CheckDisplayReward(ItemBase _cItemBase, ref List<ItemBase> _cDisplayRewardItemList)
	{
		if (_cItemBase == null || _cDisplayRewardItemList == null)
		{
			return;
		}
		foreach (ItemBase cDisplayRewardItem in _cDisplayRewardItemList)
		{
			if (cDisplayRewardItem.m_nUID == _cItemBase.m_nUID)
			{
				return;
			}
		}
		bool flag = false;
		foreach (ItemBase cDisplayRewardItem2 in _cDisplayRewardItemList)
		{
			flag = false;
			if (cDisplayRewardItem2.m_strName == _cItemBase.m_strName)
			{
				if (cDisplayRewardItem2.m_eGrade > _cItemBase.m_eGrade)
				{
					flag = true;
					break;
				}
				if (_cItemBase.m_eBaseType == ITEMTYPE.eBASE.JEWELRY)
				{
					flag = true;
					break;
				}
				return;
			}
		}
		if (flag)
		{
			if (_cItemBase.m_eBaseType == ITEMTYPE.eBASE.JEWELRY)
			{
				return;
			}
			foreach (ItemBase cDisplayRewardItem3 in _cDisplayRewardItemList)
			{
				if (cDisplayRewardItem3.m_strName == _cItemBase.m_strName)
				{
					bool flag2 = _cDisplayRewardItemList.Remove(cDisplayRewardItem3);
					break;
				}
			}
		}
		_cDisplayRewardItemList.Add(_cItemBase);
	}

	public override void OnDestroy()
	{
		Common.Util.Del(ref m_cOriRewardTypeSlot);
		Common.Util.Del(ref m_cTable_Reward);
		Common.Util.Del(ref m_cRewardTypeSlotList);
		Common.Util.Del(ref m_sprInfoArea);
		Common.Util.Del(ref m_colDragArea);
		base.OnDestroy();
	}
}
