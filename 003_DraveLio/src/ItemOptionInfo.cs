using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One option of an item: the stat and its value, the kind of option (fixed, polished, set) and
/// the set it belongs to.
/// </summary>
public class ItemOptionInfo
{
	public enum eOptionCategoryType
	{
		OpType_None = 0,
		OpType_Fixed,
	}

	public ITEMTYPE.eOPTION m_eType;
	public float m_fValue;
	public eOptionCategoryType m_eOptionCategoryType = eOptionCategoryType.OpType_None;
	public int m_nSetOptionUID;

	/// <summary>
	/// The stat's name in the player's language (its string key is the option's StringValue).
	/// </summary>
	public string getOptionName()
	{
		string strKey = StringEnum.GetStringValue(m_eType);
		if (string.IsNullOrEmpty(strKey))
			return m_eType.ToString();
		return MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(strKey);
	}

	/// <summary>
	/// The value as text: rates (kept in per-mille) as a percentage, others as whole numbers, with
	/// a "+" before positive values when asked.
	/// </summary>
	public string getOptionInfo(bool _bPercent, bool _bPlus = false)
	{
		string strValue = _bPercent
			? string.Format("{0:0.#}%", m_fValue / 10f)
			: string.Format("{0}", (int)m_fValue);
		if (_bPlus && m_fValue > 0f)
			strValue = "+" + strValue;
		return strValue;
	}
}
