/*
 * Copies one guild member's data from a string-keyed dictionary into fields, matching each key
 * against StringTable entries. Several of these entries are shared with GuildInfoAll and
 * GuildRequest. Unmatched keys are ignored.
 */
using System.Collections.Generic;
using LitJson;
using App.StaticHolders;

public class GuildMember : StructureBase
{
	public long userSeq; 
	public int gameDB; 
	public string nickName; 
	public int grade; 
	public int contribution; 
	public long regDate; 
	public int representChar; 
	public int representAvatar; 
	public string representAttr; 
	public int guildMemberExp; 
	public bool lastAttendance; 
	public int accLevel; 

	public GuildMember()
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
			
			// userSeq and regDate are parsed as long, and the other numeric fields as int. Either
			// Parse throws on non-numeric or overflowing text and stops the loop.
			if (strKey == StringTable.Get(45615))
				this.userSeq = long.Parse(strValue);
			else if (strKey == StringTable.Get(45630))
				this.gameDB = int.Parse(strValue);
			else if (strKey == StringTable.Get(45579))
				this.nickName = strValue;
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
			else if (strKey == StringTable.Get(53417))
				this.representAttr = strValue;
			else if (strKey == StringTable.Get(53316))
				this.guildMemberExp = int.Parse(strValue);
			else if (strKey == StringTable.Get(53345))
				this.lastAttendance = (int.Parse(strValue) == 1) ? true : false;
			else if (strKey == StringTable.Get(53444))
				this.accLevel = int.Parse(strValue);
		}
	}
}
