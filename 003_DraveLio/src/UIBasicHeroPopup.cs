using UnityEngine;

/// <summary>
/// The popup that shows a basic hero (a hero as the table gives it, without equipment): face,
/// name, class and description.
/// </summary>
public class UIBasicHeroPopup : UIPopupBase
{
	public UISprite m_sprHeroIcon;
	public UISprite m_sprClassIcon;
	public UILabel m_lblName;
	public UILabel m_lblClassName;
	public UILabel m_lblDesc;

	/// <summary>
	/// An unknown hero code leaves the popup unchanged.
	/// </summary>
	public void SetInfo(int _nCharUID)
	{
		HeroInfo cHeroInfo = ManagerBase<HeroManager>.getInstance().getItem<HeroInfo>(_nCharUID);
		if (cHeroInfo == null)
			return;

		SetInfo(cHeroInfo);
	}

	public void SetInfo(HeroInfo _cHeroInfo)
	{
		if (_cHeroInfo == null)
			return;

		OpenPopup();

		// Indices 9 and 10 are the face atlas and sprite, read from the hero itself so that
		// equipment does not change the picture.
		Common.Util.SetAtlasImg(ref m_sprHeroIcon, _cHeroInfo.getBasicResPath(9), _cHeroInfo.getBasicResPath(10), false);
		m_sprClassIcon.spriteName = _cHeroInfo.GetClassTypeImg();
		m_lblName.text = _cHeroInfo.m_strName;
		m_lblClassName.text = _cHeroInfo.getClassName();
		m_lblDesc.text = _cHeroInfo.m_strDesc;
	}

	public override void OnDestroy()
	{
		Common.Util.Del(ref m_sprHeroIcon);
		Common.Util.Del(ref m_sprClassIcon);
		Common.Util.Del(ref m_lblName);
		Common.Util.Del(ref m_lblClassName);
		Common.Util.Del(ref m_lblDesc);
		base.OnDestroy();
	}
}
