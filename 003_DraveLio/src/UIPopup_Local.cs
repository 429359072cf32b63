/*
 * Hosts the local popups: on the first ShowPopup it builds a map from popup type to the two
 * inspector-assigned popups, initializes each one once and hides it, then opens the requested one
 * with a sound. Close runs a one-shot closed callback, closes every mapped popup and clears
 * m_bDoInit. After that, later ShowPopup calls skip the Init pass that deactivates the popups,
 * unless m_bDoInit is set true again.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPopup_Local : UIBaseInstance
{
	//private
	private Dictionary<UIPopup_Common.ePopupType, UIPopupBase> m_dicPopup;

	//public
	public UIPopup_Default m_cPop_Default;
	public UIPopup_Emergency m_cUIPopup_Emergency;

	/// <summary>
	/// When true, ShowPopup calls Init to deactivate every popup before it opens the requested one.
	/// </summary>
	[HideInInspector]
	public bool m_bDoInit = true;

	/// <summary>
	/// Run once by Close and then cleared, so each assignment fires at most once.
	/// </summary>
	public BaseDelegate.delegateFunc m_ClosedFunc;

	/// <summary>
	/// Sound for the next ShowPopup only. Null or empty falls back to "Global_SE_Popup".
	/// </summary>
	public string m_strSoundKey = null;

	//public	:	virtual - Function ============================================================================
	public override void Awake ()
	{
		m_eUI_InstanceType = eUI_InstanceType.EUI_POPUP_LOCAL;
		
		base.Awake();
	}

	public override void Start ()
	{
		base.Start();
	}

	public override void Open ()
	{
		base.Open();
	}

	public override void Close ()
	{
		base.Close();

		// The callback runs after base.Close and before the mapped popups are closed.
		if( m_ClosedFunc != null ){
			m_ClosedFunc();
			m_ClosedFunc = null;
		}

		if( m_dicPopup != null ){
			foreach( KeyValuePair<UIPopup_Common.ePopupType, UIPopupBase> each in m_dicPopup ){
				each.Value.ClosePopup();
			}
		}

		m_bDoInit = false;
	}

	public void Init()
	{
		// Does nothing before the first ShowPopup, because the map is still null.
		if( m_dicPopup != null ){
			foreach( KeyValuePair<UIPopup_Common.ePopupType, UIPopupBase> each in m_dicPopup ){
				each.Value.Deactivate();
			}
		}
	}
	//public	:	extends ========================================================================================
	public UIPopupBase ShowPopup( UIPopup_Common.ePopupType _ePopupType )
	{
		// The host is activated before the lookup, so an unmapped type still leaves it active and
		// returns null.
		gameObject.SetActive(true);
		
		if(m_dicPopup == null)
		{
			m_dicPopup = new Dictionary<UIPopup_Common.ePopupType, UIPopupBase>();
			m_dicPopup.Add(UIPopup_Common.ePopupType.PT_DEFAULT, m_cPop_Default);	//	일반
			m_dicPopup.Add(UIPopup_Common.ePopupType.PT_EMERGENCY, m_cUIPopup_Emergency);	//	긴급 점검

			// Each popup gets Init exactly once, here at creation, and starts hidden.
			foreach(KeyValuePair<UIPopup_Common.ePopupType, UIPopupBase> each in m_dicPopup)
			{
				each.Value.Init();
				each.Value.gameObject.SetActive(false);
			}
		}

		if( m_bDoInit ){
			Init();
		}

		//	팝업 타입에 팝업이 포함되어 있을 경우.
		if( m_dicPopup.ContainsKey(_ePopupType) )
		{
			if( sAudioManager.getInstance() != null )	//	section 이전에는 null
			{
				// With m_strSoundKey "X", "X" plays and the key is emptied, so the next open plays
				// the default sound.
				if( string.IsNullOrEmpty(m_strSoundKey) ){
					AudioSource source =  sAudioManager.getInstance().EffectSoundPlay("Global_SE_Popup", true);
				}else{
					AudioSource source =  sAudioManager.getInstance().EffectSoundPlay(m_strSoundKey, true);
					m_strSoundKey = string.Empty;
				}
			}

			m_dicPopup[_ePopupType].OpenPopup();
	
			return m_dicPopup[_ePopupType];
		}
		else
		{
			return null;
		}
	}
	
	/// <summary>
	/// Unlike ShowPopup, this never builds the map or opens anything, so it returns null before the
	/// first ShowPopup.
	/// </summary>
	public UIPopupBase GetPopup( UIPopup_Common.ePopupType _ePopupType )
	{
		if( m_dicPopup != null ){
			if( m_dicPopup.ContainsKey( _ePopupType ) ){
				return m_dicPopup[_ePopupType];
			}
		}

		return null;
	}

	public override void OnDestroy ()
	{
		Common.Util.Del<UIPopup_Default>(ref m_cPop_Default );
		Common.Util.Del<UIPopup_Emergency>(ref m_cUIPopup_Emergency );
		Common.Util.Del<BaseDelegate.delegateFunc>(ref m_ClosedFunc );
		Common.Util.Del<string>(ref m_strSoundKey );

		// The inherited linked-UI list is cleared and nulled before base.OnDestroy runs.
		m_listLinkedUI.Clear();
		m_listLinkedUI = null;

		if( m_dicPopup != null ){
			m_dicPopup.Clear();
			m_dicPopup = null;
		}

		base.OnDestroy ();
	}
}
