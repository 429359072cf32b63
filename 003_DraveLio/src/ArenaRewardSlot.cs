using UnityEngine;

/// <summary>
/// One rank band of the arena reward list: the band's icon, its description and the tooltip of
/// its rewards.
/// </summary>
public class ArenaRewardSlot : MonoBehaviour
{
	public UISprite m_sprIcon;
	public UILabel m_lblDesc;
	public UILabel m_lblTooltip;

	public void SetData(ArenaRewardData _cData)
	{
		if (_cData == null)
			return;

		Common.Util.SetAtlasImg(ref m_sprIcon, _cData.m_strIconAtlasPath, _cData.m_strIconName, false);
		m_lblDesc.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(_cData.m_strDesc);
		m_lblTooltip.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(_cData.m_strTooltip);
	}

	public void OnDestroy()
	{
		Common.Util.Del(ref m_sprIcon);
		Common.Util.Del(ref m_lblDesc);
		Common.Util.Del(ref m_lblTooltip);
	}
}
