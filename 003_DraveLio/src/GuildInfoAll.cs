/*
 * Fills a flat record from a string-keyed dictionary. The record holds a guild's details and one
 * member's details side by side. Each key is compared with StringTable entries in turn, and the
 * first match decides the field. Text fields are stored as they are, numbers are parsed, and three
 * flags are decoded from integers. Absent keys leave their fields unchanged.
 */
using System.Collections.Generic;
using LitJson;
using App.StaticHolders;

public class GuildInfoAll : StructureBase
{
	public int guildSeq; 
	public string guildName; 
	public int guildLevel; 
	public long guildExp; 
	public int memberCount; 
	public string masterNickName; 
	public int guildMark; 
	public string guildIntro; 
	public string guildNotice; 
	public bool autoJoinEnable; 
	public bool publicizeEnable; 
	public long userSeq; 
	public string nickName; 
	public int gameDB; 
	public int grade; 
	public int contribution; 
	public long regDate; 
	public int representChar; 
	public int representAvatar; 
	public int guildMemberExp; 
	public bool lastAttendance; 

	public GuildInfoAll()
	{
	}

	public override void Set(ref Dictionary<string, object> _dic)
	{
		foreach (KeyValuePair<string, object> pair in _dic)
		{
			// Null keys or values, and pairs whose text is empty, are skipped before any
			// comparison.
			strKey = strValue = StringStore.Text;

			if (pair.Key == null || pair.Value == null)
				continue;

			strKey = pair.Key;
			strValue = pair.Value.ToString();

			if (strKey == null || strKey.Length <= 0 || strValue == null || strValue.Length <= 0)
			{
				continue;
			}
			
			// Integer fields must fit an int. guildExp and regDate use long.Parse and accept
			// larger values.
			if (strKey == StringTable.Get(49469))
				this.guildSeq = int.Parse(strValue);
			else if (strKey == StringTable.Get(49401))
				this.guildName = strValue;
			else if (strKey == StringTable.Get(53103))
				this.guildLevel = int.Parse(strValue);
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
			else if (strKey == StringTable.Get(53245))
				this.publicizeEnable = (int.Parse(strValue) == 1) ? true : false;
			else if (strKey == StringTable.Get(45615))
				this.userSeq = long.Parse(strValue);
			else if (strKey == StringTable.Get(45579))
				this.nickName = strValue;
			else if (strKey == StringTable.Get(45630))
				this.gameDB = int.Parse(strValue);
			else if (strKey == StringTable.Get(49617))
				this.grade = int.Parse(strValue);
			else if (strKey == StringTable.Get(53276))
				this.contribution = int.Parse(strValue);
			else if (strKey == StringTable.Get(53301))
				this.regDate = long.Parse(strValue);
			else if (strKey == StringTable.Get(51717))
				this.representChar = int.Parse(strValue);
			else if (strKey == StringTable.Get(51744))
				this.representAvatar = int.Parse(strValue);
			else if (strKey == StringTable.Get(53316))
				this.guildMemberExp = int.Parse(strValue);
			else if (strKey == StringTable.Get(53345))
				this.lastAttendance = (int.Parse(strValue) == 1) ? true : false;
		}
	}
}
