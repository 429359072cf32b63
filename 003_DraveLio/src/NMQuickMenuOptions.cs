/*
 * Holds settings for a quick menu: its type, size, two position values, and cafe and fan page
 * identifiers, all fixed when the object is built. Five view flags start off and can be switched
 * on one by one through setters afterward.
 */
using UnityEngine;

public class NMQuickMenuOptions
{
	private NMQuickMenuType quickMenuType;
	private int width;
	private int height;
	private int positionXPercent;
	private int positionYPercent;
	private string cafeID;
	private string facebookFanPageURL;
	private string facebookFanPageID;
	
	/// <summary>
	/// These five flags are the only state that can change; each starts false whatever the
	/// constructor receives, so every view a caller wants must be turned on explicitly.
	/// </summary>
	private bool enabledNoticeView;
	private bool enabledCafeView;
	private bool enabledMoreGamesView;
	private bool enabledFanPageView;
	private bool enabledCustomerSupportView;

	/// <summary>
	/// Every argument is stored exactly as given with no checks, so null strings and zero or
	/// negative sizes are kept unchanged.
	/// </summary>
	public NMQuickMenuOptions(NMQuickMenuType quickMenuType, int width, int height, int positionXPercent, int positionYPercent, string cafeID, string facebookFanPageURL, string facebookFanPageID)
	{
		this.quickMenuType = quickMenuType;
		this.width = width;
		this.height = height;
		this.positionXPercent = positionXPercent;
		this.positionYPercent = positionYPercent;
		this.cafeID = cafeID;
		this.facebookFanPageURL = facebookFanPageURL;
		this.facebookFanPageID = facebookFanPageID;
		
		enabledNoticeView = false;
		enabledCafeView = false;
		enabledMoreGamesView = false;
		enabledFanPageView = false;
		enabledCustomerSupportView = false;
	}
	
	/// <summary>
	/// These getters have no setters, so the constructor values can't change later; a different
	/// layout needs a new instance.
	/// </summary>
	public NMQuickMenuType QuickMenuType
	{
		get{ return this.quickMenuType; }
	}
	
	public int Width
	{
		get{ return this.width; }
	}
	
	public int Height
	{
		get{ return this.height; }
	}
	
	public int PositionXPercent
	{
		get{ return this.positionXPercent; }
	}
	
	public int PositionYPercent
	{
		get{return this.positionYPercent; }
	}
	
	public string CafeID
	{
		get{ return this.cafeID; }
	}
	
	public string FacebookFanPageURL
	{
		get{ return this.facebookFanPageURL; }
	}
	
	public string FacebookFanPageID
	{
		get{ return this.facebookFanPageID; }
	}
	
	/// <summary>
	/// Each setter only stores the value, with no other effect.
	/// </summary>
	public bool EnabledNoticeView
	{
		get{ return this.enabledNoticeView; }
		set{ this.enabledNoticeView = value; }
	}
	
	public bool EnabledCafeView
	{
		get{ return this.enabledCafeView; }
		set{ this.enabledCafeView = value; }
	}
	
	public bool EnabledMoreGamesView
	{
		get{ return this.enabledMoreGamesView; }
		set{ this.enabledMoreGamesView = value; }
	}
	
	public bool EnabledFanPageView
	{
		get{ return this.enabledFanPageView; }
		set{ this.enabledFanPageView = value; }
	}
	
	public bool EnabledCustomerSupportView
	{
		get{ return this.enabledCustomerSupportView; }
		set{ this.enabledCustomerSupportView = value; }
	}
}
