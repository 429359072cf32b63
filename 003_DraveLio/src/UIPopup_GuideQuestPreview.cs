/*
 * Fills a guide quest preview. SetInfo writes the quest text and a clamped count/max progress
 * label, sizes the progress bar in proportion to that ratio, and resizes the background to fit the
 * printed text.
 */
using UnityEngine;
using Common;

public class UIPopup_GuideQuestPreview : UIPopupBase
{
	public UILabel m_lblDetail;
	public UILabel m_lblProgress;
	public UISprite m_sprProgress;
	public UISprite m_sprBackground;
	AchievementGuideInfo m_cInfo;
	static int PROGRESS_MAX_WIDTH = 110;
	static int DESC_MAX_HEIGHT = 66;
	public override void Awake()
	{
		base.Awake();
	}
	public override void Init()
	{
		base.Init();
	}

	public override void OpenPopup()
	{
		base.OpenPopup();
	}
	public override void ClosePopup()
	{
		base.ClosePopup();
	}
	public void SetInfo( AchievementGuideInfo _cInfo )
	{
		m_cInfo = _cInfo;
		int iCount = m_cInfo.CURRENT_CONDITION.COUND;
		int iMaxCount = m_cInfo.CURRENT_CONDITION.MAX_COUNT;
		if( _cInfo.CONDITION_TYPE == AchievementGuideInfo.eConditionType.CERTAIN_STAGE )
		{
			// Stage-clear conditions and CLEAR_INFINITY actions show at most 1/1, e.g. a count of
			// 3 with max 5 displays as 1/1 and a count of 0 as 0/1.
			iCount = Mathf.Min( 1, iCount );
			iMaxCount = Mathf.Min( 1, iMaxCount );
		}
		if( _cInfo.ACTION_TYPE == AchievementGuideInfo.eActionType.CLEAR_INFINITY )
		{
			iCount = Mathf.Min( 1, iCount );
			iMaxCount = Mathf.Min( 1, iMaxCount );
		}
		// Overshoot is capped, e.g. 7 of 5 shows 5/5 and a full bar.
		if( iCount >= iMaxCount )
		{
			iCount = iMaxCount;
		}
		m_lblDetail.text = m_cInfo.CONTENTS;
		m_lblProgress.text = string.Format( "{0}/{1}", iCount, iMaxCount );

		// Text taller than DESC_MAX_HEIGHT is shrunk into 66 pixels; shorter text keeps growing
		// with its content.
		if( m_lblDetail.height > DESC_MAX_HEIGHT )
		{
			m_lblDetail.overflowMethod = UILabel.Overflow.ShrinkContent;
			m_lblDetail.height = DESC_MAX_HEIGHT;
		}
		else
		{
			m_lblDetail.overflowMethod = UILabel.Overflow.ResizeHeight;
		}

		m_sprProgress.enabled = iCount > 0;
		if( iCount > 0 )
		{
			// Because iCount was capped to iMaxCount, a positive iCount means iMaxCount is
			// positive too. Example: 2 of 5 gives 2/5*110 = 44 pixels.
			m_sprProgress.width = (int)((float)iCount / (float)iMaxCount * (float)PROGRESS_MAX_WIDTH);
		}
		// Height is the printed text height plus both vertical borders plus 30 pixels of padding.
		float fHeight = m_lblDetail.printedSize.y 
		+ m_sprBackground.border.y * 2.0f
		+ 30.0f;
		m_sprBackground.height = Mathf.RoundToInt( fHeight );
	}
	public void OnClose()
	{
		ClosePopup();
	}
}
