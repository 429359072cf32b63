/*
 * Fills the infinity tower's detail labels from one stage row; the floor shown is the stage's UID,
 * and the reward count gets thousands separators.
 */
using UnityEngine;
using Common;

/// <summary>
/// The detail block of the infinity tower: the selected floor's number, time limit, ticket cost
/// and reward.
/// </summary>
public class UIFloorDetailInfo : MonoBehaviour
{
	public UILabel					m_lblFloor			= null;
	public UILabel					m_lblLimitTime		= null;
	public UILabel					m_lblTicketCount	= null;
	public UISprite					m_sprRewardIcon		= null;
	public UILabel					m_lblRewardCount	= null;

	public void SetInfo(InfinityTowerStageInfo _cStageInfo)
	{
		m_lblFloor.text			= _cStageInfo.m_nUID.ToString();
		// The limit is cut to whole seconds first, then split into minutes and seconds: 125.7
		// gives 125, shown as 02:05. Minutes past 99 just widen the text, so 6000 shows 100:00.
		m_lblLimitTime.text		= string.Format("{0:00}:{1:00}", (int)_cStageInfo.m_fLimitTime / 60, (int)_cStageInfo.m_fLimitTime % 60);
		m_lblTicketCount.text	= _cStageInfo.m_nTicketCount.ToString();
		m_lblRewardCount.text	= Util.GetCommaString(_cStageInfo.m_nRewardCount);

		Util.SetRewardTypeAtlasImg(ref m_sprRewardIcon, _cStageInfo.m_eRewardType);
	}

	public void OnDestroy()
	{
		Util.Del<UILabel>(ref m_lblFloor);
		Util.Del<UILabel>(ref m_lblLimitTime);
		Util.Del<UILabel>(ref m_lblTicketCount);
		Util.Del<UISprite>(ref m_sprRewardIcon);
		Util.Del<UILabel>(ref m_lblRewardCount);
	}
}
