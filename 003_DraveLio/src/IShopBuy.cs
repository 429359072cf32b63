/// <summary>
/// The purchase content of the searching popup: the cost icon and the amount a paid retry costs.
/// </summary>
public class IShopBuy : ICostIconPopupInfo
{
	private readonly UIPopup_Searching m_cPopup;

	public IShopBuy(UIPopup_Searching _cPopup)
	{
		m_cPopup = _cPopup;
	}

	/// <summary>
	/// First argument: the COMMONTYPE.eCOSTTYPE paid. Second: the amount, shown with commas.
	/// </summary>
	public void SetChildInfos(params object[] _arglist)
	{
		if (_arglist == null || _arglist.Length < 2 || !(_arglist[0] is COMMONTYPE.eCOSTTYPE) || !(_arglist[1] is int))
			return;

		Common.Util.SetCostTypeAtlasImg(ref m_cPopup.m_sprCostIcon, (COMMONTYPE.eCOSTTYPE)_arglist[0]);
		m_cPopup.m_lblCash.text = Common.Util.GetCommaString((int)_arglist[1]);
	}
}
