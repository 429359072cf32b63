using UnityEngine;
using Common;

/// <summary>
/// The special reward scene of the ordeal sea: the reward's icon and name fly in, and a tap closes
/// the scene and lets the world UI be closed again.
/// </summary>
public class UIOrdealSeaSpecialRewardDir : MonoBehaviour
{
	public UISprite		m_sprRewardIcon		= null;
	public UILabel		m_lblRewardName		= null;
	public UITweener[]	m_arrTweenShow		= null;

	public void Init()
	{
		gameObject.SetActive(false);
	}

	public void ShowRewardInfo(GachaInfo _cGachaInfo)
	{
		gameObject.SetActive(true);

		if (_cGachaInfo != null)
		{
			Util.SetAtlasImg(ref m_sprRewardIcon, _cGachaInfo.m_strAtlasPath, _cGachaInfo.m_strIconName, false);
			m_lblRewardName.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(_cGachaInfo.m_strName);
		}

		if (m_arrTweenShow != null)
		{
			for (int i = 0; i < m_arrTweenShow.Length; ++i)
			{
				m_arrTweenShow[i].ResetToBeginning();
				m_arrTweenShow[i].PlayForward();
			}
		}
	}

	void OnClick()
	{
		Init();

		UIOrdealSeaWorldUI cWorldUI = UI_Manager.Instance.GetUI_Script<UIOrdealSeaWorldUI>(eUI_InstanceType.EUI_ORDEAL_SEA_WORLD);
		if (cWorldUI != null)
			cWorldUI.m_bShowOrdealSeaSpecialRewardDir = false;
	}

	public void OnDestroy()
	{
		Util.Del<UISprite>(ref m_sprRewardIcon);
		Util.Del<UILabel>(ref m_lblRewardName);
		Util.Del<UITweener>(ref m_arrTweenShow);
	}
}
