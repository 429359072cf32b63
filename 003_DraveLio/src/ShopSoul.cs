/*
 * Copies shop state from a string-keyed dictionary.
 */
using System.Collections.Generic;
using LitJson;
using App.StaticHolders;

public class ShopSoul : StructureBase
{
	public string shopCodes;
	public int refreshCount;
	public string lastUpdate;
	public string autoUpdate;

	public ShopSoul()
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
			
			// Only refreshCount is parsed, and it throws on non-numeric text. shopCodes,
			// lastUpdate and autoUpdate are kept as raw strings.
			if (strKey == StringTable.Get(53559))
				this.shopCodes = strValue;
			else if (strKey == StringTable.Get(53578))
				this.refreshCount = int.Parse(strValue);
			else if (strKey == StringTable.Get(52667))
				this.lastUpdate = strValue;
			else if (strKey == StringTable.Get(53603))
				this.autoUpdate = strValue;
		}
	}
}
