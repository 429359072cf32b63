/*
 * Fills a guild summary from a string-keyed dictionary. name, level and the publicize flag are
 * matched against different StringTable entries than GuildInfoAll's guildName, guildLevel and
 * publicizeEnable. The remaining guild fields share GuildInfoAll's entries.
 */
using System.Collections.Generic;
using LitJson;
using App.StaticHolders;

public class GuildObject : StructureBase
{
	public int guildSeq; 
	public string name; 
	public int level; 
	public long guildExp; 
	public int memberCount; 
	public string masterNickName; 
	public int guildMark; 
	public string guildIntro; 
	public string guildNotice; 
	public bool autoJoinEnable; 
	public bool publicizeEnableEnable; 

	public GuildObject()
	{
	}

	public override void Set(ref Dictionary<string, object> _dic)
	{
		foreach (KeyValuePair<string, object> pair in _dic)
		{
			// Reset first so that skipped pairs never carry the last key or value forward.
			strKey = strValue = StringStore.Text;

			if (pair.Key == null || pair.Value == null)
				continue;

			strKey = pair.Key;
			strValue = pair.Value.ToString();

			if (strKey == null || strKey.Length <= 0 || strValue == null || strValue.Length <= 0)
			{
				continue;
			}
			
			// The chain stops at the first matching entry, and keys matching no entry leave the
			// object unchanged.
			if (strKey == StringTable.Get(49469))
				this.guildSeq = int.Parse(strValue);
			else if (strKey == StringTable.Get(4801))
				this.name = strValue;
			else if (strKey == StringTable.Get(46640))
				this.level = int.Parse(strValue);
			else if (strKey == StringTable.Get(53124))
				this.guildExp = long.Parse(strValue);
			else if (strKey == StringTable.Get(53141))
				this.memberCount = int.Parse(strValue);
			else if (strKey == StringTable.Get(53164))
				this.masterNickName = strValue;
			else if (strKey == StringTable.Get(49441))
				this.guildMark = int.Parse(strValue);
			else if (strKey == StringTable.Get(49420))
				this.guildIntro = strValue;
			else if (strKey == StringTable.Get(53193))
				this.guildNotice = strValue;
			else if (strKey == StringTable.Get(53216))
				this.autoJoinEnable = (int.Parse(strValue) == 1) ? true : false;
			else if (strKey == StringTable.Get(53374))
				this.publicizeEnableEnable = (int.Parse(strValue) == 1) ? true : false;
		}
	}
}
