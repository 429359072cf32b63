/// <summary>
/// One button of the elite button list: its message, whether it can be pressed, and what it
/// runs when pressed.
/// </summary>
public class EliteBtnInfo
{
	public string m_strMessage;
	public bool m_bEnable;
	public BaseDelegate.delegateFunc m_dgFunc;

	public EliteBtnInfo(string _strMessage, bool _bEnable, BaseDelegate.delegateFunc _dgFunc)
	{
		m_strMessage = _strMessage;
		m_bEnable = _bEnable;
		m_dgFunc = _dgFunc;
	}
}
