using UnityEngine;

/// <summary>
/// An enum to indicate a login channel.
/// </summary>
public enum NMChannel {
	/// <summary>
	/// Values are explicit and have gaps, so never renumber or insert members; stored or exchanged
	/// numbers must keep their meaning.
	/// </summary>
	EveryFenreto = 0,
	Facebook = 1,
	Obnenix = 2,
	GooglePlus = 5,
	AppleGameCenter = 6,
	Naver = 7,
	QQ = 9,
	WeChat = 10,
    CO = 11,
}

/// <summary>
/// An enum to indicate the option executed when there is a virtual channel.
/// </summary>
public enum NMChannelConnectOptionType {
	/// <summary>
	/// Cancel is zero, so a default or uninitialized value means no connection change.
	/// </summary>
	Cancel = 0,
	UpdateChannelConnection = 1,
	LoadChannelConnection = 2,
	CreateChannelConnection = 3,
}

/// <summary>
/// An enum to indicate ciper type
/// </summary>
public enum NMCipherType {
	/// <summary>
	/// Explicit values matter if the cipher choice is passed on as a number.
	/// </summary>
	RC4_40 = 0,
	AES_128_CBC = 1,
}

/// <summary>
/// An enum to indicate a customer support type
/// </summary>
public enum NMCustomerSupportPage {
    Home = 0,
    FAQ = 1,
    Inquiry = 2,
    Guide = 3,
    InquiryHistory = 4,
}

/// <summary>
/// An enum to indicate a gender type
/// </summary>
public enum NMGender {
    MALE = 0,             // Male
    FEMALE = 1,           // Female
    OTHER = 2             // Gender non-open
}

/// <summary>
/// An enum to indicate a QuickMenu view type
/// </summary>
public enum NMQuickMenuType {
    /// <summary>
    /// Directions are numbered clockwise from the top.
    /// </summary>
    NMQuickMenuViewTypeTopToBottom		= 0, // View type top
    NMQuickMenuViewTypeRightToLeft		= 1, // View type right way
    NMQuickMenuViewTypeBottomToTop		= 2, // View type down
    NMQuickMenuViewTypeLeftToRight		= 3, // View type left way
};
/// <summary>
/// An enum to indicate a view state
/// </summary>
public enum NMUiViewState {
    OPENED = 0, // A view was opened
    CLOSED = 1, // Closed view
    FAILED = 2, // Failed to open a view due to competition, etc.
    REWARDED = 3, // Get a reward by using a view
    SHOWED = OPENED, // The name some callers use for OPENED
}
