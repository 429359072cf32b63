/*
 * Mutable holder for an OTP string, a player id, a region and a list of authentication history
 * entries. Every field has a public getter and setter, so any of them can change after
 * construction.
 */
using System.Collections.Generic;

public class NMOTPInfo
{
	string otp;
	public string OTP
	{
		get { return otp; }
		set { otp = value; }
	}
	
	string playerId;
	public string PlayerId
	{
		get { return playerId; }
		set { playerId = value; }
	}
	
	string region;
	public string Region
	{
		get { return region; }
		set { region = value; }
	}
	
	List<NMOTPAuthenticationHistory> otpAuthenticationHistoryList;
	public List<NMOTPAuthenticationHistory> OTPAuthenticationHistoryList
	{
		get { return otpAuthenticationHistoryList; }
		set { otpAuthenticationHistoryList = value; }
	}

	public NMOTPInfo (string OTP, string playerId, string region, List<NMOTPAuthenticationHistory> OTPAuthenticationHistoryList)
	{
		otp = OTP;
		this.playerId = playerId;
		this.region = region;
		// The list reference is stored, not copied, so later changes to the caller's list show up
		// here.
		otpAuthenticationHistoryList = OTPAuthenticationHistoryList;
	}

	public override string ToString () {
		// Concatenating the list prints its type name, not its entries; a null list or string
		// prints as nothing.
		return "[OTP=" + otp + ", PlayerId=" + playerId + ", Region=" + region + ", OTPAuthenticationHistoryList=" + otpAuthenticationHistoryList + "]";
	}
}
