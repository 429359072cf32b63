/*
 * Copies a purchase event's id, shop, type, percentage, time window, texts and enable flag from a
 * dictionary. Each known key sets one field. Fields are independent of one another, so the
 * dictionary's enumeration order does not matter.
 */
using System.Collections.Generic;

public class EventPurchase : StructureBase {
	public int				purchaseEventId;
	public int				shopId;
	public int				eventType;
	public int				percentage;
	public long				startDate;
	public long				endDate;
	public string				eventTitle;
	public string				eventContents;
	public string				eventIcon;
	public string				eventTag;
	public int				isEnable;
	
	public override void Set(ref Dictionary<string,object> _dic) {
		foreach(KeyValuePair<string, object> item in _dic) {
			strKey = strValue = null;
			if(item.Key != null && item.Value != null)
			{
				strKey = item.Key;
				// Values are read through ToString. A boxed 15 becomes "15" and parses back to 15,
				// and a boxed string is used as it is.
				strValue = item.Value.ToString();
				// The empty-string check means a key sent with "" cannot clear a field; that field
				// keeps its earlier value.
				if(strKey != null && strKey.Length > 0 && strValue != null && strValue.Length > 0)
				{
					switch(strKey)
					{
						case PACKET_VALUE_NAME.purchaseEventId:
							this.purchaseEventId = int.Parse(strValue);
							break;
						case PACKET_VALUE_NAME.shopId:
							this.shopId = int.Parse(strValue);
							break;
						case PACKET_VALUE_NAME.eventType:
							this.eventType = int.Parse(strValue);
							break;
						case PACKET_VALUE_NAME.percentage:
							this.percentage = int.Parse(strValue);
							break;
						// startDate and endDate are parsed as long, so values beyond the int range
						// fit. Their unit is set by the sender.
						case PACKET_VALUE_NAME.startDate:
							this.startDate = long.Parse(strValue);
							break;
						case PACKET_VALUE_NAME.endDate:
							this.endDate = long.Parse(strValue);
							break;
						case PACKET_VALUE_NAME.eventTitle:
							this.eventTitle = strValue;
							break;
						case PACKET_VALUE_NAME.eventContents:
							this.eventContents = strValue;
							break;
						case PACKET_VALUE_NAME.eventIcon:
							this.eventIcon = strValue;
							break;
						case PACKET_VALUE_NAME.eventTag:
							this.eventTag = strValue;
							break;
						case PACKET_VALUE_NAME.isEnable:
							// The enable flag is stored as an int, not a bool. A value such as
							// "true" would make int.Parse throw.
							this.isEnable = int.Parse(strValue);
							break;
					}
				}
			}
		}
	}
}
