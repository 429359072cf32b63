/*
 * Fills a billing event record from a key/value dictionary. Each key is matched against
 * PACKET_VALUE_NAME constants, and the value's string form is parsed into the matching field.
 * Entries with a null key or value, an empty string form, or an unmatched key are skipped, so
 * absent fields keep their defaults of 0 or null. Numeric fields use int.Parse or long.Parse, so a
 * non-numeric value throws and leaves the record partly filled.
 */
using System.Collections.Generic;

public class EventBilling : StructureBase {
	public int				billingEventId;
	public int				shopId;
	public int				addPercentage;
	public long				startDate;
	public long				endDate;
	public string				eventIcon;
	public string				eventTag;
	public string				eventTitle;
	public string				eventContents;
	public int				isEnable;
	
	public override void Set(ref Dictionary<string,object> _dic) {
		foreach(KeyValuePair<string, object> item in _dic) {
			// strKey and strValue are inherited working fields. They are reset for each entry so
			// that a skipped entry carries nothing over from the previous one.
			strKey = strValue = null;
			if(item.Key != null && item.Value != null)
			{
				strKey = item.Key;
				strValue = item.Value.ToString();
				if(strKey != null && strKey.Length > 0 && strValue != null && strValue.Length > 0)
				{
					switch(strKey)
					{
						case PACKET_VALUE_NAME.billingEventId:
							this.billingEventId = int.Parse(strValue);
							break;
						case PACKET_VALUE_NAME.shopId:
							this.shopId = int.Parse(strValue);
							break;
						case PACKET_VALUE_NAME.addPercentage:
							this.addPercentage = int.Parse(strValue);
							break;
						case PACKET_VALUE_NAME.startDate:
							this.startDate = long.Parse(strValue);
							break;
						case PACKET_VALUE_NAME.endDate:
							this.endDate = long.Parse(strValue);
							break;
						case PACKET_VALUE_NAME.eventIcon:
							this.eventIcon = strValue;
							break;
						case PACKET_VALUE_NAME.eventTag:
							this.eventTag = strValue;
							break;
						case PACKET_VALUE_NAME.eventTitle:
							this.eventTitle = strValue;
							break;
						case PACKET_VALUE_NAME.eventContents:
							this.eventContents = strValue;
							break;
						case PACKET_VALUE_NAME.isEnable:
							this.isEnable = int.Parse(strValue);
							break;
					}
				}
			}
		}
	}
}
