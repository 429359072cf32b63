using UnityEngine;

/// <summary>
/// One row of the contents guild member list: the member's representative face, nickname,
/// account level and contents value.
/// </summary>
public class UIContentsGuildMemberSlot : MonoBehaviour
{
	public UISprite m_sprRepresentImg;
	public UILabel m_lblNickName;
	public UILabel m_lblLevel;
	public UILabel m_lblStateValue;

	/// <summary>
	/// A member with a representative avatar shows the avatar's icon, otherwise the face of the
	/// representative hero.
	/// </summary>
	public void SetSlot(ContentsGuildMemberUIInfo _cInfo)
	{
		if (_cInfo == null)
			return;

		m_lblNickName.text = _cInfo.m_strNickName;
		m_lblLevel.text = string.Format("{0}", _cInfo.m_nAccLevel);
		m_lblStateValue.text = Common.Util.GetCommaString(_cInfo.m_nStateValue);

		if (_cInfo.m_nRepresentAvatar > 0)
		{
			ItemBase cItemBase = ManagerBase<ItemManager>.getInstance().getEquipmentInfo(_cInfo.m_nRepresentAvatar);
			if (cItemBase != null)
			{
				Common.Util.SetAtlasImg(ref m_sprRepresentImg, cItemBase.getResPath(ObjectStats.IDX_RES_ICON_ATLAS), cItemBase.getResPath(ObjectStats.IDX_RES_ICON), false);
				return;
			}
		}

		HeroInfo cHeroInfo = ManagerBase<HeroManager>.getInstance().getItem<HeroInfo>(_cInfo.m_nRepresentChar);
		if (cHeroInfo != null)
			Common.Util.SetAtlasImg(ref m_sprRepresentImg, cHeroInfo.getBasicResPath(ObjectStats.IDX_RES_ICON_ATLAS), cHeroInfo.getBasicResPath(ObjectStats.IDX_RES_ICON), false);
	}

	public void OnDestroy()
	{
		Common.Util.Del(ref m_sprRepresentImg);
		Common.Util.Del(ref m_lblNickName);
		Common.Util.Del(ref m_lblLevel);
		Common.Util.Del(ref m_lblStateValue);
	}
}
