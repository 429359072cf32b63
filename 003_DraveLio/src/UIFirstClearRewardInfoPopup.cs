using UnityEngine;

/// <summary>
/// The first clear reward of an adventure stage: the reward's icon and count, and whether the
/// stage is cleared so that the reward is waiting.
/// </summary>
public class UIFirstClearRewardInfoPopup : UIPopupBase
{
	public UISprite m_sprRewardImg;
	public UILabel m_lblRewardCount;
	public UILabel m_lblStageName;
	public GameObject m_gObjReceivable;
	public GameObject m_gObjNotCleared;

	/// <summary>
	/// A null stage leaves the popup closed.
	/// </summary>
	public void ShowRewardInfo(StageInfo _cStageInfo, UIChapterStage _cChapterStage, bool _bIsCleared)
	{
		if (_cStageInfo == null)
			return;

		OpenPopup();

		m_sprRewardImg.spriteName = ManagerBase<AchievementManager>.getInstance().GetRewardIconName(_cStageInfo.m_eFirstRewardType);
		m_lblRewardCount.text = string.Format("x{0}", _cStageInfo.m_nFirstRewardCount);
		m_lblStageName.text = string.Format("{0}-{1}", _cStageInfo.m_nChapter, _cStageInfo.m_nStageIdx + 1);
		m_gObjReceivable.SetActive(_bIsCleared);
		m_gObjNotCleared.SetActive(!_bIsCleared);
	}

	private void OnClose()
	{
		ClosePopup();
	}

	public override void OnDestroy()
	{
		Common.Util.Del(ref m_sprRewardImg);
		Common.Util.Del(ref m_lblRewardCount);
		Common.Util.Del(ref m_lblStageName);
		Common.Util.Del(ref m_gObjReceivable);
		Common.Util.Del(ref m_gObjNotCleared);
		base.OnDestroy();
	}
}
