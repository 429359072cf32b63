/*
 * A server-select popup driven by lobby page buttons and server slots, which are identified by the
 * digits in their GameObject names. Each open re-applies the stored page: the page is clamped to
 * at least 1, every server slot is hidden, the visible-server list is cleared and the matching
 * page button is highlighted. Picking a server whose gameDb differs from the account's opens a
 * two-button confirm. Confirming stores that db globally and sends an "SL" packet, and the success
 * reply starts the login session.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class UIPopup_ServerSelect : UIPopupBase {

	public UILabel					m_lblRecentServer;
	public UILabel					m_lblRecentLv;
	public UIServerState			m_lblFirstConnectUser;
	public GameObject				m_gObjPageBtnOrigin;
	public UILabel[]				m_lblPageServerName;
	public UILabel[]				m_lblPageMyLv;
	public UIServerState[]			m_cServerState;
	/// <summary>
	/// One-based current page. It is 0 before the first open and is raised to 1 by SetPageList.
	/// </summary>
	private int						m_nPage;
	public UIScrollView				m_cScrollView;
	public UIGrid					m_cGrid;

	/// <summary>
	/// Number of server slots per page. m_lblPageServerName needs at least this many entries, or
	/// the hiding loop throws.
	/// </summary>
	private int						PAGE_MAXLIST		=	5;
	private List<GameObject>		m_listPageBtns		=	new List<GameObject>();
	private List<Server>			m_listViewServer	=	new List<Server>();
	private Server					m_SelectedServer;

	public override void OpenPopup ()
	{
		base.OpenPopup ();
		
		SetPageList(m_nPage);
	}

	private void SetPageList( int _nPage )
	{
		// Example: 0 or -2 becomes 1, and 3 stays 3.
		_nPage					=	_nPage <= 1 ? 1 : _nPage;
		m_nPage					=	_nPage;
		for(int i = 0; i < PAGE_MAXLIST; ++i)
		{
			// Each slot is hidden through the parent of its name label, which hides the whole slot
			// row.
			m_lblPageServerName[i].gameObject.transform.parent.gameObject.SetActive(false);
		}

		m_listViewServer.Clear();
		
		SetPageState();
	}

	private void SetPageBtnSlot( int _nTotal )
	{
		// Example: _nTotal 12 gives 12/5 = 2, plus 1, so 3 buttons named "0", "1" and "2" labelled
		// 1 to 3. The loop leaves m_nPage at 3, the last page.
		int nLast		=	( _nTotal / PAGE_MAXLIST ) + 1;
		for(int i = 0; i < nLast; ++i)
		{
			GameObject gObj		=	NGUITools.AddChild( m_cGrid.gameObject, m_gObjPageBtnOrigin );
			UILabel[] lstLbls	=	gObj.GetComponentsInChildren<UILabel>();

			for(int j = 0; j < lstLbls.Length; ++j)
			{
				//	{0}로비
				lstLbls[j].text				=	string.Format( "{0}{1}", (i+1), MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("SER_023") );
			}
			
			gObj.name				=	i.ToString();
			m_listPageBtns.Add( gObj );
			m_nPage			=	i + 1;
		}
		// The template is hidden after cloning so that only the copies show. The grid is then
		// re-laid out and the scroll view reset.
		m_gObjPageBtnOrigin.SetActive( false );
		m_cGrid.Reposition();
		m_cScrollView.ResetPosition();
	}

	private void SetPageState()
	{	//	선택페이지 상태보여주기
		for(int i = 0; i < m_listPageBtns.Count; ++i)
		{
			UIServerPageBtn serverPageBtn	=	m_listPageBtns[i].GetComponent<UIServerPageBtn>();
			// Button names are zero-based, so button i is highlighted when m_nPage equals i + 1.
			serverPageBtn.Setselect( m_nPage == ( i + 1 ) );
		}
	}

	private void OnSelectServer( GameObject _gObjsender )
	{	//	게임 시작
		if(_gObjsender == null) return;

		int nSlot				=	0;
		// The slot index comes from the sender's name with non-digits removed by the pattern. A
		// name with no digits fails TryParse and gives slot 0.
		int.TryParse( Common.Util.getRegexReplace(@"[^0-9]", _gObjsender.name, string.Empty, RegexOptions.None ), out nSlot );
		
		m_SelectedServer		=	m_listViewServer[nSlot];
		Debug.Log("m_SelectedServer.name" + m_SelectedServer.name );
		// Picking a server on the account's current gameDb does nothing.
		if(m_SelectedServer.gameDb != UserInfo.getInstance().m_cAccountInfo.gameDb)
		{	//	db정보가 다르면
			UIPopup_Default popupDefault	= UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN
			                                                                          , "SER_024"				//	%s서버로 이동하시겠습니까?
			                                                                          , true
			                                                                          , "SER_025"				//	다른 서버의 플레이기록은 연동되지 않습니다. 즐겁게 플레이해요!
			                                                                          , true
			                                                                          , false
			                                                                          , false
			                                                                          , "CMN_0010"				//	확인
			                                                                          , true);
			if(popupDefault != null)
			{
				popupDefault.SetBtnName( UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, "CMN_0024" , "CMN_0003" , null, string.Empty );	//	확인,	취소
				// Only the second button gets a handler, OnSessionStart.
				popupDefault.SetBtnEvent( UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, null, OnSessionStart, null, null );
			}
		}
	}

	private void OnPageBtn( GameObject _gObjsender )
	{	//	페이지 버튼 이동
		if(_gObjsender == null) return;

		int nPage		=	0;
		Int32.TryParse( Common.Util.getRegexReplace( @"[^0-9]", _gObjsender.name, string.Empty, RegexOptions.None ), out nPage );

		// A page button named "2" opens page 3, matching the zero-based names given in
		// SetPageBtnSlot.
		SetPageList( nPage + 1 );
	}

	public override void ClosePopup ()
	{
		base.ClosePopup ();
	}

	////////////////////////////////////////////////////////////
	//	Event
	private void OnSessionStart( params object[] _arglist )
	{
		if (m_SelectedServer == null) return;

		// The global game db is set before the request, and the success handler is registered
		// before sending so that the "SL" reply reaches SuccessPacketServerList.
		GlobalVariables.g_nGameDB	=	m_SelectedServer.gameDb;
		SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate( "SL", SuccessPacketServerList );
		SingletonTemplate<NetworkInstance>.Instance.sendPacket( "SL", GlobalVariables.g_strAccountID );
	}

	private void SuccessPacketServerList( params object[] _arglist )
	{
		//	이미 서버 정보는 바꾸었으므로 아래 코드에서는 변경하지 않는다				SelectedServer
		if(_arglist == null) return;
		// Runs only when the reply carries a non-null argument list. A null list leaves the
		// session unstarted.
		SingletonTemplate<LoginInstance>.Instance.OnSessionStart();
	}

	//	Event
	////////////////////////////////////////////////////////////
	
	public override void OnDestroy ()
	{
		Common.Util.Del<UILabel>( ref m_lblRecentServer );
		Common.Util.Del<UILabel>( ref m_lblRecentLv );
		Common.Util.Del<UIServerState>( ref m_lblFirstConnectUser );
		Common.Util.Del<GameObject>( ref m_gObjPageBtnOrigin );
		Common.Util.Del< UILabel >( ref m_lblPageServerName );
		Common.Util.Del<UILabel>( ref m_lblPageMyLv );
		Common.Util.Del<UIServerState>( ref m_cServerState );
		Common.Util.Del<UIScrollView>( ref m_cScrollView );
		Common.Util.Del<UIGrid>( ref m_cGrid );
		Common.Util.Del<GameObject>( ref m_listPageBtns );
		Common.Util.Del<Server>( ref m_listViewServer );
		Common.Util.Del<BoxCollider>( ref m_colBack );
		Common.Util.Del<BaseDelegate.delegateFunc>( ref m_dgSetAfterOpen );

		base.OnDestroy();
	}

}
