/*
 * Shows either a searching state or a join-count-exceeded state, with a title, messages, a cost
 * icon and one or two buttons whose callbacks run once and are then cleared. Awake caches the
 * panel's depth and sorting order, and every OpenPopup writes them back. OpenPopup also routes the
 * close action to OnClickCancel, which flags a match cancel on the team-manage UI. An optional
 * refund block enlarges the layout. The detail-view button opens an advice popup stacked just
 * above this panel. SetPopupInfos<T> passes arguments to the cost-info handler created in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPopup_Searching : UIPopupBase 
{
	public UILabel			m_lblTitle;
	public UILabel			m_lblMessage1;
	public UILabel			m_lblMessage2;
	public UILabel			m_lblBtnLeft;
	public UILabel			m_lblBtnRight;
	public UILabel			m_lblCash;

	public BaseDelegate.delegateFunc m_BtnLeftFunc;
	public BaseDelegate.delegateFunc m_BtnRightFunc;

	public GameObject		m_gObjJoinCountExceed;
	public GameObject		m_gObjSearching;

	public Transform		m_gObjLeftBtn;
	public GameObject		m_gObjRightBtn;
	public UISprite			m_sprCostIcon;
	public GameObject		m_gObjRefund;
	public UILabel			m_lblUnit;
	public UILabel			m_lblDetailView;
	public UISprite			m_sprLayerBG;

	/// <summary>
	/// Filled once in Awake with a single IShopBuy bound to this popup. SetPopupInfos&lt;T&gt;
	/// dispatches to the first entry that is a T.
	/// </summary>
	private List<ICostIconPopupInfo> m_listChildInterface; // ICostIconPopupInfo(상속구현) 인스턴스 리스트.

	[HideInInspector]
	public UIPanel			m_cPanel;
	/// <summary>
	/// Captured in Awake and restored on every OpenPopup, which undoes any depth or order change
	/// made while the popup was open before.
	/// </summary>
	private int				m_nPanelSortOrder;

	/// <summary>
	/// Stays -1 until Awake reads the panel's depth.
	/// </summary>
	int		m_nPanelDepth	= -1;
	/// <summary>
	/// Mirrors the last value passed to SetSearchingObject.
	/// </summary>
	public bool		m_bOnSearching;

	///////////////////////////////////////////////////////////////////////////
	// Protected Functions
	///////////////////////////////////////////////////////////////////////////
	public override void Awake ()
	{
		base.Awake ();
		
		// A UIPanel must be on the same GameObject, because the next line dereferences it.
		m_cPanel		 = GetComponent<UIPanel>();
		m_nPanelDepth	 = m_cPanel.depth;
		m_nPanelSortOrder= m_cPanel.sortingOrder;

		m_lblDetailView.text = string.Format ("{0}", MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("SAP765"));
		
			if(m_listChildInterface == null)
			{
				m_listChildInterface = new List<ICostIconPopupInfo>();
				m_listChildInterface.Add(new IShopBuy(this));
			}
	}

	private void OnClickCancel( params object[] _arglist )
	{
		// Only sets the cancel flag on the team-manage UI, and only if that UI exists.
		UITeamManage ui = UI_Manager.Instance.GetUI_Script<UITeamManage>( eUI_InstanceType.EUI_TEAM_MANAGE );
		if( ui != null ){
			ui.m_bMatchinCancel = true;
		}
	}

	public override void OpenPopup ()
	{
		base.OpenPopup ();

		// Reassigned on every open, so closing through the base close path always calls
		// OnClickCancel.
		m_dgSetClose	 = OnClickCancel;

		m_cPanel.depth		  = m_nPanelDepth;
		m_cPanel.sortingOrder = m_nPanelSortOrder;
	}


	public override void ClosePopup ()
	{
		base.ClosePopup ();
	}

	public void SetCostIcon( COMMONTYPE.eCOSTTYPE _eCostType )
	{
		// The IAP cost type hides the icon and skips the atlas lookup. Any other type shows the
		// icon and sets its sprite.
		m_sprCostIcon.enabled		= _eCostType != COMMONTYPE.eCOSTTYPE.IAP;
		if(m_sprCostIcon.enabled )
			Common.Util.SetCostTypeAtlasImg( ref m_sprCostIcon, _eCostType, false );
	}

	public void SetTitle( string _strName )
	{
		m_lblTitle.text = _strName;
	}

	public void SetMessage( string _strMsg1, string _strMsg2, int _nNeedCash = 0 )
	{
		// _nNeedCash defaults to 0, so the cash label shows "0" when the argument is omitted.
		m_lblCash.text = string.Format( "{0}", _nNeedCash );
		m_lblMessage1.text = _strMsg1;
		m_lblMessage2.text = _strMsg2;
	}

	public void SetSearchingObject( bool _bActive )
	{
		// The two objects are mutually exclusive: true shows searching and hides the exceeded
		// notice, and false does the reverse.
		m_bOnSearching = _bActive;
		m_gObjSearching.SetActive(_bActive);
		m_gObjJoinCountExceed.SetActive(!_bActive);
	}

	public void SetButton( string _strLeftName, string _strRightName, BaseDelegate.delegateFunc _leftFunc, BaseDelegate.delegateFunc _rightFunc )
	{
		m_BtnLeftFunc	= _leftFunc;
		m_BtnRightFunc	= _rightFunc;

		m_lblBtnLeft.text		=	_strLeftName;
		m_lblBtnRight.text		=	_strRightName;

		// In the two-button layout the left button sits left of center. The one-button overload
		// centers it at x 0 on the same y.
		m_gObjLeftBtn.localPosition	= new Vector3(-120f, -175f, 0); 
		m_gObjRightBtn.SetActive(true);
	}

	/// <summary>
	/// This overload leaves m_BtnRightFunc and the right label as they were and only hides the
	/// right button.
	/// </summary>
	public void SetButton( string _strLeftName, BaseDelegate.delegateFunc _leftFunc )
	{
		m_BtnLeftFunc	= _leftFunc;

		m_lblBtnLeft.text		=	_strLeftName;

		m_gObjLeftBtn.localPosition	= new Vector3(0, -175f, 0); 
		m_gObjRightBtn.SetActive(false);
	}

	private void LeftButtonClick( GameObject _gObjsender )
	{
		// The popup closes before the callback runs, and the callback is then cleared, so a second
		// click without a new SetButton does nothing.
		ClosePopup ();

		if( m_BtnLeftFunc != null ){
			m_BtnLeftFunc();
			m_BtnLeftFunc = null;
		}
	}

	private void RightButtonClick( GameObject _gObjsender )
	{
		ClosePopup ();

		if( m_BtnRightFunc != null ){
			m_BtnRightFunc();
			m_BtnRightFunc = null;
		}
	}

	public void SetRefundObject( bool _bActive, string _strUnit = "" )
	{
		m_gObjRefund.SetActive(_bActive);
		m_lblUnit.text = _strUnit;

		// true moves the popup up by 70, moves the button group to y -140 and the message group to
		// y 20, and grows the background from 464 to 606. false resets all three positions to zero
		// and the height to 464.
		transform.localPosition			= _bActive ? new Vector3(0f, 70f, 0f) : Vector3.zero;
		m_gObjLeftBtn.parent.localPosition = _bActive ? new Vector3(0f, -140f, 0f) : Vector3.zero;
		m_lblMessage2.transform.parent.localPosition = _bActive ? new Vector3( 0f, 20f, 0f ) : Vector3.zero;
		m_sprLayerBG.height				= _bActive ? 606 : 464;
	}

	private void DetailViewButtonClick( GameObject _gObjsender ){
		
		UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_POPUP_COMMON, false);
		
		UIPopup_Common ui = UI_Manager.Instance.GetUI_Script<UIPopup_Common>(eUI_InstanceType.EUI_POPUP_COMMON);
		if(ui != null)
		{
			ui.m_bDoInit = false;
			
			UIPopup_Advice popup  = ui.ShowPopup(UIPopup_Common.ePopupType.PT_ADVICE) as UIPopup_Advice;

			// Example: with this panel at sortingOrder 10 and depth 5, the advice panel gets 11/6
			// and its scroll panel gets 12/7, so both draw above this popup.
			int nSortOrder = m_cPanel.sortingOrder; ++nSortOrder;
			int nDepth = m_cPanel.depth; ++nDepth;
			popup.m_cPanel.sortingOrder = nSortOrder; popup.m_cPanel.depth = nDepth;
			popup.m_cScrollPanel.sortingOrder = ++nSortOrder;
			popup.m_cScrollPanel.depth = ++nDepth;
		
			popup.SetContents(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("SAP764"), MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("SAP766"), true, MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("CMN_1025"));
		}

	}

	///////////////////////////////////////////////////////////////////////////
	// public Functions
	///////////////////////////////////////////////////////////////////////////

	public override void OnDestroy ()
	{
		Common.Util.Del<UILabel>( ref m_lblTitle );
		Common.Util.Del<UILabel>( ref m_lblMessage1 );
		Common.Util.Del<UILabel>( ref m_lblMessage2 );
		Common.Util.Del<UILabel>( ref m_lblBtnLeft );
		Common.Util.Del<UILabel>( ref m_lblBtnRight );
		Common.Util.Del<UILabel>( ref m_lblCash );
		Common.Util.Del<BaseDelegate.delegateFunc>( ref m_BtnLeftFunc );
		Common.Util.Del<BaseDelegate.delegateFunc>( ref m_BtnRightFunc );
		Common.Util.Del<GameObject>( ref m_gObjJoinCountExceed );
		Common.Util.Del<GameObject>( ref m_gObjSearching );
		Common.Util.Del<Transform>( ref m_gObjLeftBtn );
		Common.Util.Del<GameObject>( ref m_gObjRightBtn );
		Common.Util.Del<BoxCollider>( ref m_colBack );
		Common.Util.Del<BaseDelegate.delegateFunc>( ref m_dgSetAfterOpen );
		Common.Util.Del<GameObject>( ref m_gObjRefund );
		Common.Util.Del<UILabel>( ref m_lblDetailView );
		Common.Util.Del<UISprite>( ref m_sprLayerBG );

		base.OnDestroy();
	}

	public void SetPopupInfos< T >( params object[] _arglist )
	{
		// Does nothing before Awake has created the list. Only the first entry matching T receives
		// the arguments.
		if(m_listChildInterface == null) return;

		for(int i = 0; i < m_listChildInterface.Count; i++)
		{
			if( m_listChildInterface[i] is T )
			{
				m_listChildInterface[i].SetChildInfos( _arglist );
				break;
			}
		}
	}
}
