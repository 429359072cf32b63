/*
 * Fills a mercenary response from a dictionary. cn is trimmed and exp is parsed as long. The
 * character and item list are built from the raw nested values through PacketStructures helpers,
 * not from their string forms. A nested value still has to pass the non-empty string check before
 * it is read.
 */
using System.Collections.Generic;

public class MercenaryResponse : StructureBase {
	public string				cn;
	public long				exp;
	public Character				character;
	public List<Item>				items;
	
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
						case PACKET_VALUE_NAME.exp:
							this.exp = long.Parse(strValue);
							break;
						case PACKET_VALUE_NAME.character:
							// item.Value is a property and cannot be passed by ref, so it is
							// copied into a local variable first.
							var object_character = item.Value;
							this.character = PacketStructures.getObjectType<Character> ( ref object_character );
							break;
						case PACKET_VALUE_NAME.items:
							var object_items = item.Value;
							// items is replaced, not appended to, so a second Set call discards
							// the earlier list.
							this.items = PacketStructures.getObjectListType<Item> ( ref object_items );
							break;
					}
				}
			}
		}
	}
}
