/// <summary>
/// What every inventory entry has: its sequence and item UID, the item's table info (looked up by
/// UID and kept), its option totals and its set and polishing state.
/// </summary>
[System.Serializable]
public class InvenItemBase
{
	public long			m_lSequence;
	public int			m_nUID;

	public ItemBase		m_cItemInfo;
	public AbillityInfo	m_cTotalOptionAbillity;

	public bool			m_bIsPolished;
	public int			m_nSetOptionUID;

	/// <summary>
	/// The table info of the item, looked up in the table of its base type the first time or when
	/// _bRefresh is set. Also takes the item's set UID.
	/// </summary>
	public ItemBase getItemInfo(ITEMTYPE.eBASE _eType, bool _bRefresh = false)
	{
		if (m_cItemInfo == null || _bRefresh)
		{
			ItemManager cItemManager = ManagerBase<ItemManager>.getInstance();

			switch (_eType)
			{
			case ITEMTYPE.eBASE.MATERIAL:
			case ITEMTYPE.eBASE.GOODS:
			case ITEMTYPE.eBASE.JEWELRY:
			case ITEMTYPE.eBASE.SOUL:
				m_cItemInfo = cItemManager.getStackableItemInfo(m_nUID);
				break;

			case ITEMTYPE.eBASE.GEMSTONE:
				m_cItemInfo = cItemManager.getNormalItemInfo(m_nUID);
				break;

			default:
				m_cItemInfo = cItemManager.getEquipmentInfo(m_nUID);
				break;
			}

			m_nSetOptionUID = (m_cItemInfo != null) ? m_cItemInfo.m_nSetItemUID : 0;
			// The option totals the hero's ability adds: the item's fixed options.
			m_cTotalOptionAbillity = new AbillityInfo();
			if (m_cItemInfo != null && m_cItemInfo.getFixedOptionInfoList() != null)
				foreach (ItemOptionInfo cOption in m_cItemInfo.getFixedOptionInfoList())
					m_cTotalOptionAbillity.addStatValue(cOption.m_eType, cOption.m_fValue);
		}

		return m_cItemInfo;
	}

	/// <summary>
	/// The same, with the base type as the inventory item's type number.
	/// </summary>
	public ItemBase getItemInfo(int _nType, bool _bRefresh = false)
	{
		return getItemInfo((ITEMTYPE.eBASE)_nType, _bRefresh);
	}

	public string getItemName()
	{
		return (m_cItemInfo != null) ? m_cItemInfo.m_strName : string.Empty;
	}

	/// <summary>
	/// The item's score from its table info; 0 while the info is unknown.
	/// </summary>
	public int getTotalItemScore()
	{
		return (m_cItemInfo != null) ? m_cItemInfo.m_nItemScore : 0;
	}
}
