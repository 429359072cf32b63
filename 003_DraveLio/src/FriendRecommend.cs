/*
 * Fills the inherited friend fields from a dictionary: cn, nickName, representChar, exp and
 * gameDB. Only cn is trimmed, and the nickname is kept exactly as sent. exp is parsed as long and
 * the other numbers as int.
 */
using System.Collections.Generic;

public class FriendRecommend : FriendBase {
	public override void Set(ref Dictionary<string,object> _dic) {
		foreach(KeyValuePair<string, object> item in _dic) {
			strKey = strValue = null;
			if(item.Key != null && item.Value != null)
			{
				strKey = item.Key;
				strValue = item.Value.ToString();
				if(strKey != null && strKey.Length > 0 && strValue != null && strValue.Length > 0)
				{
					switch(strKey)
					{
						case PACKET_VALUE_NAME.cn:
							this.cn = strValue.Trim();
							break;
						case PACKET_VALUE_NAME.fr_nickName:
							this.nickName = strValue;
							break;
						case PACKET_VALUE_NAME.fr_representChar:
							this.representChar = int.Parse(strValue);
							break;
						case PACKET_VALUE_NAME.exp:
							// Parsing exp as long lets experience totals above the int limit load
							// without overflow.
							this.exp = long.Parse(strValue);
							break;
						case PACKET_VALUE_NAME.gameDB:
							this.gameDB = int.Parse(strValue);
							break;
					}
				}
			}
		}
	}
}
