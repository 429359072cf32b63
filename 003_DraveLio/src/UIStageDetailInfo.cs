/*
 * Fills the stage detail panel from two stage tables. Open clears every label and hides the boss
 * icon, then, when the stage's info row exists, writes the chapter-stage name and difficulty, and
 * from the reward row, if present, the scenario title and comma-grouped recommended power. OnClose
 * only hides the panel.
 */
using UnityEngine;

/// <summary>
/// The detail panel of an adventure stage: its chapter and stage number, scenario title,
/// difficulty, recommended battle power and boss.
/// </summary>
public class UIStageDetailInfo : MonoBehaviour
{
	public UILabel m_lblStageName;
	public UILabel m_lblScenarioTitle;
	public UILabel m_lblDifficulty;
	public UILabel m_lblRecommendPower;
	public UISprite m_sprBossIcon;

	/// <summary>
	/// The panel opens even for an unknown stage, with its labels cleared.
	/// </summary>
	public void Open(int _nChapter, int _nStageUID, int _nDifficulty)
	{
		gameObject.SetActive(true);

		// Clearing first means a reused panel never keeps the previous stage's text when a lookup
		// below fails.
		m_lblStageName.text = string.Empty;
		m_lblScenarioTitle.text = string.Empty;
		m_lblDifficulty.text = string.Empty;
		m_lblRecommendPower.text = string.Empty;
		m_sprBossIcon.gameObject.SetActive(false);

		StageInfo cStageInfo = ManagerBase<StageManager>.getInstance().getItem<StageInfo>(1, _nStageUID, string.Empty);
		if (cStageInfo == null)
			return;

		// m_nStageIdx counts from 0, so chapter 2 with index 4 shows "2-5".
		m_lblStageName.text = string.Format("{0}-{1}", _nChapter, cStageInfo.m_nStageIdx + 1);
		m_lblDifficulty.text = cStageInfo.getStageLvOfDifficultyText();

		StageRewardInfo cRewardInfo = ManagerBase<StageManager>.getInstance().getItem<StageRewardInfo>((int)StageManager.eSTAGETABLETYPE.STAGE_REWARD, _nStageUID);
		if (cRewardInfo != null)
		{
			m_lblScenarioTitle.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(cRewardInfo.m_strScenarioTitle);
			m_lblRecommendPower.text = Common.Util.GetCommaString(cRewardInfo.m_nRecommandItemScore);
		}

		// The icon stays hidden when the stage names no boss sprite.
		if (!string.IsNullOrEmpty(cStageInfo.m_strBossIcon))
		{
			m_sprBossIcon.gameObject.SetActive(true);
			m_sprBossIcon.spriteName = cStageInfo.m_strBossIcon;
		}
	}

	private void OnClose()
	{
		gameObject.SetActive(false);
	}

	public void OnDestroy()
	{
		Common.Util.Del(ref m_lblStageName);
		Common.Util.Del(ref m_lblScenarioTitle);
		Common.Util.Del(ref m_lblDifficulty);
		Common.Util.Del(ref m_lblRecommendPower);
		Common.Util.Del(ref m_sprBossIcon);
	}
}
