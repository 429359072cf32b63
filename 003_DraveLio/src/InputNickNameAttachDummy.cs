/*
 * Attaches the nickname-input popup under this object and wires a close callback into it. The
 * callback can be set before or after Awake, because Awake and SetCloseDelegate both copy a
 * non-null m_dgFuncOnClose into the popup's m_func.
 */
using UnityEngine;

public class InputNickNameAttachDummy : MonoBehaviour 
{
	[HideInInspector] public UIInputNickName	m_cInputNickName 	= null;
	public	BaseDelegate.delegateFunc			m_dgFuncOnClose		= null;

	void Awake()
	{
		if(null == m_cInputNickName)
		{
			GameObject objTemp = Common.Util.LoadGameObjectWithScript<UIInputNickName>(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, out m_cInputNickName, gameObject, "UI/UIPopup/UI_PopupInputNickName", "UI_PopupInputNickName", true);
			m_cInputNickName.Open(false);
			if(null != m_dgFuncOnClose)
				m_cInputNickName.m_func = m_dgFuncOnClose;
		}
	}

	public void SetCloseDelegate(BaseDelegate.delegateFunc _func)
	{
		// A null _func clears the stored field but leaves the popup's existing m_func unchanged.
		m_dgFuncOnClose = _func;
		if(null != m_cInputNickName)
		{
			if(null != m_dgFuncOnClose)
				m_cInputNickName.m_func = m_dgFuncOnClose;
		}
	}
	
	void OnDestroy()
	{
		Common.Util.Del<UIInputNickName>(ref m_cInputNickName);
		Common.Util.Del<BaseDelegate.delegateFunc>(ref m_dgFuncOnClose);
	}
}
