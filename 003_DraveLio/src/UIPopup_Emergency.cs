/*
 * Shows a maintenance or update notice popup with up to two buttons. SetContents fills the labels,
 * picks the maintenance or update panel by whether a check time was given, and shows both buttons.
 * SetDelegate, called afterwards, decides which buttons stay and where they sit. Each button
 * handler runs its callback at most once, clears it and closes the popup.
 */
using UnityEngine;

public class UIPopup_Emergency : UIPopupBase
{
	public UILabel		m_lblTitle;
	public UILabel		m_lblServerCheckMsg;
	public UILabel		m_lblCheckTime;
	public UILabel		m_lblMainMessage;
	public UILabel		m_lblUpdate;
	public UILabel		m_lblYesOrExit;
	public UISprite		m_sprButtonBackground;

	public GameObject	m_gObjLeftBtn;
	public GameObject	m_gObjRightBtn;
	public GameObject 	m_gObjMaintenance;
	public GameObject 	m_gObjUpdateExist;

	public BaseDelegate.delegateFunc m_dgUpdate;
	public BaseDelegate.delegateFunc m_dgYesOrExit;

	//-----------------------------------------------------
	public override void Awake()
	{	
		base.Awake();
	}
	//-----------------------------------------------------
	public override void OpenPopup()
	{
		base.OpenPopup();
	}
	//-----------------------------------------------------
	public override void ClosePopup()
	{
		base.ClosePopup();
	}
	//-----------------------------------------------------
	public override void Init()
	{
		base.Init();
	}
	//-----------------------------------------------------
	public void SetContents(string _strTitle, string _strMainMsg, string _strCheckTime, string _strButtonYes, string _strButtonUpdate)
	{

		m_lblTitle.text = _strTitle;
		// The same message feeds both the server-check label and the main label. Whichever panel
		// is active shows it.
		m_lblServerCheckMsg.text = _strMainMsg;
		m_lblMainMessage.text = _strMainMsg;
		m_lblCheckTime.text = _strCheckTime;
		m_lblUpdate.text = _strButtonUpdate;
		m_lblYesOrExit.text = _strButtonYes;

 		// A non-empty check time selects the maintenance panel. A null or empty one selects the
 		// update panel.
 		m_gObjMaintenance.SetActive(!string.IsNullOrEmpty(_strCheckTime));
		m_gObjUpdateExist.SetActive(string.IsNullOrEmpty(_strCheckTime));

		// Re-shows both buttons and undoes any layout from an earlier SetDelegate. SetDelegate
		// must therefore come after this call.
		HideButtons(false);

	}
	//-----------------------------------------------------
	public void SetDelegate(BaseDelegate.delegateFunc _YesOrExit, BaseDelegate.delegateFunc _Update)
	{
		m_dgYesOrExit = _YesOrExit;
		m_dgUpdate = _Update;

		// With no yes/exit callback, only the right button stays, centred. With yes/exit but no
		// update, only the left button stays, centred. With both, the buttons sit at x = -120 and
		// 120. If neither is set, the first case still applies and the right button is shown.
		if (null == m_dgYesOrExit)
		{
			m_gObjLeftBtn.SetActive(false);
			m_gObjRightBtn.SetActive(true);
			m_gObjRightBtn.transform.localPosition = Vector3.zero;
		}
		else if (null == m_dgUpdate)
		{
			m_gObjLeftBtn.SetActive(true);
			m_gObjRightBtn.SetActive(false);
			m_gObjLeftBtn.transform.localPosition = Vector3.zero;
		}
		else if ((null != m_dgYesOrExit) && ( null != m_dgUpdate))
		{	
			m_gObjLeftBtn.SetActive(true);
			m_gObjRightBtn.SetActive(true);
			// The z of -1 matches on both buttons in the two-button layout.
			m_gObjRightBtn.transform.localPosition = new Vector3(120, 0, -1);
			m_gObjLeftBtn.transform.localPosition = new Vector3(-120, 0, -1);
		}
		else
		{
			m_gObjLeftBtn.SetActive(false);
			m_gObjRightBtn.SetActive(false);
		}

	}
	//-----------------------------------------------------
	public void HideButtons(bool _bHide)
	{
		m_gObjLeftBtn.SetActive(!_bHide);
		m_gObjRightBtn.SetActive(!_bHide);

	}
	//-----------------------------------------------------
	void OnUpdate(GameObject _gObjSender)
	{
		if (m_dgUpdate != null)
		{
			// Cleared after the call so a second click cannot run the update callback again. The
			// popup closes even when no callback was set.
			m_dgUpdate(null);
			m_dgUpdate = null;
		}

		ClosePopup();
	}
	//-----------------------------------------------------
	void OnYes(GameObject _gObjSender)
	{
		if (null != m_dgYesOrExit)
		{
			// Cleared after the call so it runs at most once per SetDelegate.
			m_dgYesOrExit(null);
			m_dgYesOrExit = null;
		}

		ClosePopup();
	}
	//-----------------------------------------------------
	public override void OnDestroy()
	{
		Common.Util.Del(ref m_lblTitle);
		Common.Util.Del(ref m_lblServerCheckMsg);
		Common.Util.Del(ref m_lblCheckTime);
		Common.Util.Del(ref m_lblMainMessage);
		Common.Util.Del(ref m_lblUpdate);
		Common.Util.Del(ref m_gObjMaintenance);
		Common.Util.Del(ref m_gObjUpdateExist);
		Common.Util.Del(ref m_sprButtonBackground);

		Common.Util.Del(ref m_dgUpdate); 
		Common.Util.Del(ref m_dgYesOrExit);

		Common.Util.Del(ref m_colBack);
		Common.Util.Del(ref m_dgSetAfterOpen);

		Common.Util.Del(ref m_gObjLeftBtn);
		Common.Util.Del(ref m_gObjRightBtn);

		base.OnDestroy();
	}
} //end of UIPopup_Emergency
