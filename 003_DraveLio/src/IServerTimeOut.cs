using System;

/// <summary>
/// Fills the default popup for a server time-out and gives its button the matching retry.
/// </summary>
public class IServerTimeOut : IDefaultCommonInfos
{
	public enum eServerTimeOutType
	{
		ESTT_ERROR_CDN_RES_FILE_RECONNECTION,
	}

	private readonly UIPopup_Default m_cPopup;

	public IServerTimeOut(UIPopup_Default _cPopup)
	{
		m_cPopup = _cPopup;
	}

	/// <summary>
	/// First argument: the eServerTimeOutType.
	/// </summary>
	public void SetChildInfos(params object[] _arglist)
	{
		if (_arglist == null || _arglist.Length == 0 || !(_arglist[0] is eServerTimeOutType))
			return;

		switch ((eServerTimeOutType)_arglist[0])
		{
			case eServerTimeOutType.ESTT_ERROR_CDN_RES_FILE_RECONNECTION:
				m_cPopup.SetContents(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, CDN_Constant.DATA_DOWN_ERROR_TITLE, CDN_Constant.DATA_DOWN_ERROR_TEXT);
				m_cPopup.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, OnReconnect);
				break;
		}
	}

	private void OnReconnect(params object[] _arglist)
	{
		NetManager.Instance.m_bIsShowNetworkCrashPopup = false;
		AssetBundleManager.Instance.ReConnectResFileDownload();
	}
}
