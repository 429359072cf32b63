/*
 * Stores a notification ID with an on/off flag, fixed at construction. The default constructor
 * means ID 0, enabled.
 */
using UnityEngine;

public class NMUsePush
{
	private int notificationID;
	private bool isUse;
	
	public NMUsePush() {
		this.notificationID = 0;
		this.isUse = true;
	}
	
	public NMUsePush(int notificationID, bool isUse) {
		this.notificationID = notificationID;
		this.isUse = isUse;
	}
	
	public override string ToString()
	{
		// C# bool formatting prints isUse as True or False.
		return "{" + "\"notificationID\":" + notificationID + ", \"isUse\":" + isUse + "}";
	}
	
	public int NotificationID {
		get {
			return notificationID;
		}
	}
	
	public bool IsUse {
		get {
			return isUse;
		}
	}
}
