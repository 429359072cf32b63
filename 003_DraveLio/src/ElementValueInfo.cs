using System.Collections.Generic;

/// <summary>
/// One row of the element value table: the value per enchant step of an avatar grade.
/// </summary>
public class ElementValueInfo
{
	public int m_nGrade = 0;
	public List<int> m_listEnchantValue = new List<int>();

	/// <summary>The value of enchant step _nEnchant; 0 outside the row.</summary>
	public int GetEnchantGrade(int _nEnchant)
	{
		if (_nEnchant < 0 || _nEnchant >= m_listEnchantValue.Count)
			return 0;
		return m_listEnchantValue[_nEnchant];
	}
}
