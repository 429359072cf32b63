/*
 * NMLanguage fixes its codes at 0 to 15. In NMLanguage and NMAllowPushNotification, None is 0 and
 * so the default, while NMAppleGameCenterAuthStatus defaults to Signed and eAudioCategory to None.
 */
using UnityEngine;

public enum NMLanguage
{
    None = 0,
    Korean = 1,
    Japanese = 2,
    English = 3,
    Thai = 4,
    SimplifiedChinese = 5,
    TraditionalChinese = 6,
    Turkish = 7,
    Arabic = 8,
    French = 9,
    Italian = 10,
    German = 11,
    Spanish = 12,
    Portuguese = 13,
    Indonesian = 14,
    Russian = 15,
}
public enum NMAllowPushNotification
{
    None = 0,
    On,
    Off,
}
public enum NMAppleGameCenterAuthStatus
{
    Signed = 0,
    Changed,
    Logout,
}
public enum eAudioCategory
{
	None,
	SkillCast,
	SkillActive,
	SkillEffect,
	BGM,
	Common,
	Battle,
}
