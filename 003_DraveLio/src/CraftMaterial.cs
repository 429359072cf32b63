/*
 * Describes one crafting material slot (a list of accepted item UIDs, a default UID, the required
 * amount and a cash cost) and counts how many of those items the inventory holds.
 */
using UnityEngine;
using System.Collections.Generic;
using App.StaticHolders;

public class CraftMaterial
{
	/// <summary>
	/// A value of -1 marks each numeric field as unset until it is filled in.
	/// </summary>
	public CraftMaterial()
	{
		m_nMaterialIdx = -1;
		m_MaterialUidList = new List<int>();
        m_nDefaultMaterialUID = -1;
		m_nMaterialAmount = -1;
		m_nMaterialCashCost = -1;
	}

	/// <summary>
	/// Adds up the inventory count for every UID in the list, so owning any accepted variant counts
	/// toward the total; an empty list yields 0.
	/// </summary>
	public int getPossessedMaterialCount()
	{
		int returnCount = 0;

        // m_nDefaultMaterialUID must resolve to an item here, because its stack type is read right
        // away.
        ItemBase item = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(m_nDefaultMaterialUID, StringStore.Text);
        if(item.IsStackableType())
        {
            int materialUID;
            for(int i = 0; i < m_MaterialUidList.Count; ++i)
            {
                materialUID = m_MaterialUidList[i];
				returnCount += InvenItemManager.getInstance().GetItemCountWithUID(materialUID);
            }
        }
        else
        {
            int materialUID;
            for (int j = 0; j < m_MaterialUidList.Count; ++j)
            {
                materialUID = m_MaterialUidList[j];
                returnCount += InvenItemManager.getInstance().GetItemCountWithUID(materialUID);
            }
        }

        return returnCount;
	}

	public int m_nMaterialIdx;
	public List<int> m_MaterialUidList;
    public int m_nDefaultMaterialUID;
	public int m_nMaterialAmount;
	public int m_nMaterialCashCost;
};
