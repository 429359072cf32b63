/*
 * Reads only two fields from the dictionary: toCn, trimmed of surrounding whitespace, and
 * remainSecond, parsed as an int. Any other key is ignored.
 */
using System.Collections.Generic;

public class FriendProvide : StructureBase {
	public string				toCn;
	public int				remainSecond;
	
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
						case PACKET_VALUE_NAME.fp_toCn:
							// Trim drops leading and trailing whitespace, so " ab12 " is stored as
							// "ab12" and compares equal to the untrimmed id.
							this.toCn = strValue.Trim();
							break;
						case PACKET_VALUE_NAME.fp_remainSecond:
							this.remainSecond = int.Parse(strValue);
							break;
					}
				}
			}
		}
	}
}
