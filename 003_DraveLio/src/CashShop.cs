/*
 * Copies shop entry data from a string-keyed dictionary into fields, matching each key against a
 * StringTable entry. Unmatched keys are skipped.
 */
using System.Collections.Generic;
using LitJson;
using App.StaticHolders;

public class CashShop : StructureBase
{
	public string shopKey; 
	public int quantity; 
	public int subQuantity; 
	public long startDate; 
	public long endDate; 

	public CashShop()
	{
	}

	public override void Set(ref Dictionary<string, object> _dic)
	{
		foreach (KeyValuePair<string, object> pair in _dic)
		{
			strKey = strValue = StringStore.Text;

			if (pair.Key == null || pair.Value == null)
				continue;

			strKey = pair.Key;
			strValue = pair.Value.ToString();

			if (strKey == null || strKey.Length <= 0 || strValue == null || strValue.Length <= 0)
			{
				continue;
			}
			
			// shopKey is stored as raw text. The two dates go through long.Parse, so they accept
			// values beyond int range, while both quantities must fit an int or Parse throws.
			if (strKey == StringTable.Get(48021))
				this.shopKey = strValue;
			else if (strKey == StringTable.Get(10823))
				this.quantity = int.Parse(strValue);
			else if (strKey == StringTable.Get(53080))
				this.subQuantity = int.Parse(strValue);
			else if (strKey == StringTable.Get(53061))
				this.startDate = long.Parse(strValue);
			else if (strKey == StringTable.Get(52236))
				this.endDate = long.Parse(strValue);
		}
	}
}
