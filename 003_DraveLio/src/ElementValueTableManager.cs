using System.Collections.Generic;
using System.Data;

/// <summary>
/// Reads the element value table: one row per avatar grade (key GRADE) with one ENCHANT_n column
/// per enchant step, in column order.
/// </summary>
public class ElementValueTableManager : ManagerBase<ElementValueTableManager>
{
	public const string STR_TABLE_NAME = "ElementValue";
	public const string STR_KEY_GRADE = "GRADE";
	public const string STR_PREFIX_ENCHANT = "ENCHANT_";

	public ElementValueTableManager()
	{
		m_arrTableName = new string[] { STR_TABLE_NAME };
		m_arrTableKey = new string[] { STR_KEY_GRADE };
		m_bUseCache = false;
		m_delGetCachedItem = null;
		m_delAddCacheItem = null;
	}

	public override object parsingDetailAndKey<T>(ref T _out, DataRow _cDataRow, int _nType = 0)
	{
		ElementValueInfo cInfo = new ElementValueInfo();
		cInfo.m_nGrade = getIntToString(_cDataRow[STR_KEY_GRADE].ToString());
		foreach (DataColumn cColumn in _cDataRow.Table.Columns)
		{
			if (cColumn.ColumnName.StartsWith(STR_PREFIX_ENCHANT))
				cInfo.m_listEnchantValue.Add(getIntToString(_cDataRow[cColumn].ToString()));
		}

		// A list result collects every row; a single result takes the row.
		if (typeof(T) == typeof(List<ElementValueInfo>))
		{
			if (_out == null)
				_out = new T();
			(_out as List<ElementValueInfo>).Add(cInfo);
		}
		else
		{
			_out = (T)(object)cInfo;
		}
		return cInfo.m_nGrade;
	}

	/// <summary>The counter value of an avatar of grade _eGrade at enchant step _nEnchant.</summary>
	public int GetElementCounterValue(COMMONTYPE.eGRADE _eGrade, int _nEnchant)
	{
		ElementValueInfo cInfo = getItem<ElementValueInfo>(0, (int)_eGrade);
		return cInfo == null ? 0 : cInfo.GetEnchantGrade(_nEnchant);
	}
}
