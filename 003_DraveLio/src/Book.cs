/*
 * Fills two reply structures from a string-keyed dictionary. Each Set turns every value into text
 * and copies it into the field whose StringTable key matches it. Unmatched keys are ignored, and
 * fields whose keys are absent keep their earlier values.
 */
using System.Collections.Generic;
using LitJson;
using App.StaticHolders;

public class Book : StructureBase
{
	public int category; 
	public int subCategory; 
	public int code; 

	public Book()
	{
	}

	public override void Set(ref Dictionary<string, object> _dic)
	{
		foreach (KeyValuePair<string, object> pair in _dic)
		{
			// The inherited working strings are reset before each pair, so a skipped pair never
			// leaves the previous pair's key or value in them.
			strKey = strValue = StringStore.Text;

			if (pair.Key == null || pair.Value == null)
				continue;

			strKey = pair.Key;
			strValue = pair.Value.ToString();

			if (strKey == null || strKey.Length <= 0 || strValue == null || strValue.Length <= 0)
			{
				continue;
			}
			
			// int.Parse throws on text that is not a whole number or that overflows int, and that
			// ends the whole loop.
			if (strKey == StringTable.Get(52187))
				this.category = int.Parse(strValue);
			else if (strKey == StringTable.Get(53536))
				this.subCategory = int.Parse(strValue);
			else if (strKey == StringTable.Get(8476))
				this.code = int.Parse(strValue);
		}
	}
}

public class BookRewardInfo : StructureBase
{
	public int resultCode; 
	public int uid; 
	public int cash; 

	public BookRewardInfo()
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
			
			if (strKey == StringTable.Get(11480))
				this.resultCode = int.Parse(strValue);
			else if (strKey == StringTable.Get(49654))
				this.uid = int.Parse(strValue);
			else if (strKey == StringTable.Get(48581))
				this.cash = int.Parse(strValue);
		}
	}
}
