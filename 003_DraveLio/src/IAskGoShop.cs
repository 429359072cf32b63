/// <summary>
/// The "not enough goods, go to the shop?" content of the default popup. The caller sets the
/// buttons' events after it.
/// </summary>
public class IAskGoShop : IDefaultCommonInfos
{
	private readonly UIPopup_Default m_cPopup;

	public IAskGoShop(UIPopup_Default _cPopup)
	{
		m_cPopup = _cPopup;
	}

	/// <summary>
	/// First argument: the missing COMMONTYPE.eCOSTTYPE. Second (optional): the amount needed,
	/// shown after the message when above 0.
	/// </summary>
	public void SetChildInfos(params object[] _arglist)
	{
		if (_arglist == null || _arglist.Length == 0 || !(_arglist[0] is COMMONTYPE.eCOSTTYPE))
			return;

		COMMONTYPE.eCOSTTYPE eCostType = (COMMONTYPE.eCOSTTYPE)_arglist[0];
		int nNeed = (_arglist.Length > 1 && _arglist[1] is int) ? (int)_arglist[1] : 0;

		string strMessage = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("STR_NOT_ENOUGH_" + eCostType.ToString());
		if (nNeed > 0)
			strMessage = string.Format("{0}\n({1})", strMessage, Common.Util.GetCommaString(nNeed));

		m_cPopup.SetContents(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("STR_NOTICE"), strMessage);
	}
}
