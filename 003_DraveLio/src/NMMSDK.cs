/*
 * Three static getters that log the call and return, unchanged, the string from the matching
 * nm_msdk_* function, with no delegate or handle id involved.
 */
using UnityEngine;

public class NMMSDK {
	
	// ### Get Pay Token ###
	
	public static string GetPayToken () {
		NMLog.Log("NMMSDK.GetPayToken() called.");
		return BribeZaController.nm_msdk_getPayToken();
	}
	
	
	
	// ### Get Pf Key ###
	
	public static string GetPfKey() {
		NMLog.Log("NMMSDK.GetPfKey() called.");
		return BribeZaController.nm_msdk_getPfKey();
	}
	
	
	
	// ### Get Pf ###
	
	public static string GetPf(string gameCustomInfo) {
		NMLog.Log("NMMSDK.GetPf() called.");
		return BribeZaController.nm_msdk_getPf(gameCustomInfo);
	}
}
