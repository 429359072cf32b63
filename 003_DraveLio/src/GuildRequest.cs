/*
 * Copies a guild join request from a string-keyed dictionary into fields. Each key is matched
 * against StringTable entries, mostly the ones guild and member records use.
 */
using System.Collections.Generic;
using LitJson;
using App.StaticHolders;

public class GuildRequest : StructureBase
{
	public int guildSeq; 
	public long requestUserSeq; 
	public int requestGameDb; 
	public string nickName; 
	public int level; 
	public int representChar; 
	public int representAvatar; 
	public long regDate; 

	public GuildRequest()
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
			
			// requestUserSeq and regDate are parsed as long, and the rest of the numbers as int.
			// level shares GuildObject's entry, not GuildInfoAll's guildLevel entry.
			if (strKey == StringTable.Get(49469))
				this.guildSeq = int.Parse(strValue);
			else if (strKey == StringTable.Get(53461))
				this.requestUserSeq = long.Parse(strValue);
			else if (strKey == StringTable.Get(53490))
				this.requestGameDb = int.Parse(strValue);
			else if (strKey == StringTable.Get(45579))
				this.nickName = strValue;
			else if (strKey == StringTable.Get(46640))
				this.level = int.Parse(strValue);
			else if (strKey == StringTable.Get(51717))
				this.representChar = int.Parse(strValue);
			else if (strKey == StringTable.Get(51744))
				this.representAvatar = int.Parse(strValue);
			else if (strKey == StringTable.Get(53301))
				this.regDate = long.Parse(strValue);
		}
	}
}
