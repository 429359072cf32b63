/*
 * Builds a push event from a dictionary. Besides the id, texts, time window and enable flag, it
 * reads a reward described by item type, item id and count, and a separate message title and
 * contents. Each entry whose key matches a PACKET_VALUE_NAME constant writes one field, and
 * unknown keys are ignored. Null or empty values are skipped and leave the field unchanged.
 */
using System.Collections.Generic;

public class EventPush : StructureBase {
	public int				pushEventId;
	public string				eventTitle;
	public string				eventContents;
	public int				rewardItemType;
	public int				rewardItemId;
	public int				rewardItemCount;
	public long				startDate;
	public long				endDate;
	public int				isEnable;
	public string				messageTitle;
	public string				messageContents;
	
	public override void Set(ref Dictionary<string,object> _dic) {
		foreach(KeyValuePair<string, object> item in _dic) {
			strKey = strValue = null;
			if(item.Key != null && item.Value != null)
			{
				strKey = item.Key;
				strValue = item.Value.ToString();
				// strKey can never be null here because it was copied from a non-null key. The
				// length checks are what reject an empty key or value.
				if(strKey != null && strKey.Length > 0 && strValue != null && strValue.Length > 0)
				{
					switch(strKey)
					{
						case PACKET_VALUE_NAME.pushEventId:
							this.pushEventId = int.Parse(strValue);
							break;
						case PACKET_VALUE_NAME.eventTitle:
							this.eventTitle = strValue;
							break;
						case PACKET_VALUE_NAME.eventContents:
							this.eventContents = strValue;
							break;
						case PACKET_VALUE_NAME.rewardItemType:
							this.rewardItemType = int.Parse(strValue);
							break;
						case PACKET_VALUE_NAME.rewardItemId:
							this.rewardItemId = int.Parse(strValue);
							break;
						case PACKET_VALUE_NAME.rewardItemCount:
							// rewardItemCount is parsed as int, so "3" gives 3, while "3.0" or an
							// out-of-range number throws.
							this.rewardItemCount = int.Parse(strValue);
							break;
						case PACKET_VALUE_NAME.startDate:
							this.startDate = long.Parse(strValue);
							break;
						case PACKET_VALUE_NAME.endDate:
							this.endDate = long.Parse(strValue);
							break;
						case PACKET_VALUE_NAME.isEnable:
							this.isEnable = int.Parse(strValue);
							break;
						case PACKET_VALUE_NAME.messageTitle:
							this.messageTitle = strValue;
							break;
						case PACKET_VALUE_NAME.messageContents:
							this.messageContents = strValue;
							break;
					}
				}
			}
		}
	}
}
