/*
 * Drives one guild row in the guild screen, used both in the recommended-guild list and in the
 * player's own pending join-request list. SetGuildSlot stores the guild data and sets the mark,
 * labels and button visibility for the chosen list type, and every later handler reads that stored
 * data. A join goes through OnGuildJoin's local checks, a confirmation popup, RequestJoin's
 * packet, then EndGuildJoin. EndGuildJoin either reloads the guild screen, or clones this row into
 * the request list and destroys the original. Cancelling follows the same popup, packet and reply
 * chain, and ends by removing and destroying the row.
 */
using UnityEngine;
using System.Collections.Generic;
using static BaseDelegate;
using Common;

public class UIGuild_Slot_Small : MonoBehaviour
{
    public UILabel m_lblBtnInfo = null;
    public UILabel m_lblBtnGuild_Join = null;
    public UILabel m_lblBtnGuild_Join_Cancel = null;
    public UISprite m_sprRepresentImg = null;
    public UISprite m_sprAutoJoin = null;
    public GameObject m_gObjJoin = null;
    public GameObject m_gObjCancel = null;
    public UILabel m_lblGuildLv = null;
    public UILabel m_lblGuildName = null;
    public UILabel m_lblLeaderName = null;
    public GameObject m_gObjBtnInfo = null;

    /// <summary>
    /// Copy of the data last given to SetGuildSlot. The info, join and cancel handlers and both
    /// network replies read the guild sequence, name and auto-join flag from here, so SetGuildSlot
    /// must run before any button on the row is used.
    /// </summary>
    [HideInInspector] public stGuildSlotInfo_Small m_stGuild_Slot_Info;

    public enum eGuildSlotType
    {
        /// <summary>
        /// EGST_NONE has no case in SetGuildSlot's switch. With it the labels keep their old text
        /// and the join button its old state, while the cancel button is shown.
        /// </summary>
        EGST_NONE = -1,
        EGST_GUILD_RECOMMEND,
        EGST_GUILD_MINE_REQUEST_JOIN,

    }

    public void SetGuildSlot( eGuildSlotType _eSlotType, stGuildSlotInfo_Small _stSlot_Info )
    {
        // 데이터 기억
        m_stGuild_Slot_Info = _stSlot_Info;

        // A positive mark number uses the slot's own atlas path and sprite name when both are
        // non-empty, otherwise the GuildManager entry for that number, leaving the image unchanged
        // if none is found. Zero or a negative number falls back to the default icon below.
        if( _stSlot_Info.m_nGuildMark > 0 )
        {
            // 커스텀 길드마크 설정            
            // 길드마크 이미지 설정
            if( _stSlot_Info.m_strGuildMarkAtlasPath != null && _stSlot_Info.m_strGuildMarkAtlasPath.Length > 0 &&
                _stSlot_Info.m_strGuildMarkSpriteName != null && _stSlot_Info.m_strGuildMarkSpriteName.Length > 0 )
            {
                Util.SetAtlasImg( ref m_sprRepresentImg, _stSlot_Info.m_strGuildMarkAtlasPath, _stSlot_Info.m_strGuildMarkSpriteName, false );
            }
            else
            {
                GuildMarkInfo cGuildMarkInfo = ManagerBase<GuildManager>.getInstance().getItem<GuildMarkInfo>( _stSlot_Info.m_nGuildMark, "" );
                if( cGuildMarkInfo != null )
                {
                    Util.SetAtlasImg( ref m_sprRepresentImg, cGuildMarkInfo.m_strAtlasPath, cGuildMarkInfo.m_strSpriteName, false );
                }
            }
        }
        else
        {
            Util.SetAtlasImg( ref m_sprRepresentImg, Constance.ATLAS_ICON, "Dancon_Icon", false );
        }

        // 자동가입마크 설정
        m_sprAutoJoin.gameObject.SetActive( _stSlot_Info.m_bIsAutoJoinEnable );

        // 길드정보 보기 버튼 설정
        GuildInfoAll cMyGuild_Info = CommunityInstance.m_cMyGuild_Info_All;
        // The info button is hidden only on the row of the player's own guild; a player with no
        // guild sees it on every row.
        if( cMyGuild_Info != null )
        {
            // 나의 길드이면 숨기기, 아니면 표시
            m_gObjBtnInfo.SetActive( cMyGuild_Info.guildSeq == _stSlot_Info.m_nGuildSeq ? false : true );
        }
        else
        {
            // 나의 길드가 없음 > 무조건 표시
            m_gObjBtnInfo.SetActive( true );
        }

        // 취소버튼 설정
        m_gObjCancel.SetActive( _eSlotType == eGuildSlotType.EGST_GUILD_RECOMMEND ? false : true );

        // Cancel is hidden only for recommended rows. Both types fill the same three labels. A
        // recommended row offers Join only while the player has no guild, and a pending-request
        // row never offers it.
        switch( _eSlotType )
        {
            case eGuildSlotType.EGST_GUILD_RECOMMEND:
                {
                    m_lblGuildLv.text = _stSlot_Info.m_nGuildLevel.ToString();
                    m_lblGuildName.text = _stSlot_Info.m_strGuildName;
                    m_lblLeaderName.text = _stSlot_Info.m_strLeaderName;

                    m_gObjJoin.SetActive( cMyGuild_Info == null ? true : false );
                }
                break;
            case eGuildSlotType.EGST_GUILD_MINE_REQUEST_JOIN:
                {
                    m_lblGuildLv.text = _stSlot_Info.m_nGuildLevel.ToString();
                    m_lblGuildName.text = _stSlot_Info.m_strGuildName;
                    m_lblLeaderName.text = _stSlot_Info.m_strLeaderName;

                    m_gObjJoin.SetActive( false );
                }
                break;
            default:
                break;
        }
    }

    // 드래그 스크롤바 설정
    public void SetDragScrollView( UIScrollView _cScrollView )
    {
        // Points every UIDragScrollView found under this row at the given scroll view, so dragging
        // on the row scrolls the list it sits in. EndGuildJoin calls this on each clone so the
        // copy drags the request list rather than the list it was copied from.
        UIDragScrollView[] draggScrollView = GetComponentsInChildren<UIDragScrollView>();
        for( int i = 0; i < draggScrollView.Length; ++i)
        {
            draggScrollView[i].scrollView = _cScrollView;
        }
    }

    #region callback function area
    // 슬롯 정리 - 창이 열려있지 않음으로 그리드 갱신만 확인
    private void DelSlot_Refresh( params object[] _arglist )
    {
        // A row whose parent has no UIGrid returns here without being destroyed. Otherwise the
        // guild screen, if open, repositions that grid, and the row is then destroyed at once with
        // DestroyImmediate rather than at frame end.
        UIGrid cUIGrid = transform.parent.GetComponent<UIGrid>();
        if( cUIGrid == null )
            return;

        UIGuild_Main cUIGuild_Main = UI_Manager.Instance.GetUI_Script<UIGuild_Main>( eUI_InstanceType.EUI_GUILD_MAIN );
        if( cUIGuild_Main != null )
        {
            cUIGuild_Main.m_cGuild_Manage.GuildSlotList_Reposition( cUIGrid );
        }

        DestroyImmediate( gameObject );
    }

    #region 정보 보기
    private void OnGuildSlotInfo( GameObject _gObjsender )
    {
        // Opens the detail view of this row's guild through the guild screen; nothing happens if
        // that screen is not open.
        UIGuild_Main cUIGuild_Main = UI_Manager.Instance.GetUI_Script<UIGuild_Main>( eUI_InstanceType.EUI_GUILD_MAIN );
        if( cUIGuild_Main != null )
        {
            cUIGuild_Main.m_cGuild_Manage.ShowOtherGuildInfo( m_stGuild_Slot_Info );
        }
    }
    #endregion

    #region 길드 가입 및 취소
    private void OnGuildJoin( GameObject _gObjsender )
    {
        // Nothing happens when the guild screen is closed, since both the pending list and the
        // confirmation popup come from it. Auto-join guilds skip the checks below and go straight
        // to the confirmation, whose accept callback is RequestJoin.
        UIGuild_Main cUIGuild_Main = UI_Manager.Instance.GetUI_Script<UIGuild_Main>( eUI_InstanceType.EUI_GUILD_MAIN );
        if( cUIGuild_Main != null )
        {
            // 자동 가입이 아닐 경우 검사            
            if( m_stGuild_Slot_Info.m_bIsAutoJoinEnable == false )
            {
                // 대기 리스트에 있는지 검사
                bool bExist = false;
                // Only guilds without auto-join are checked; bExist marks whether this guild's
                // sequence is already pending. An already pending guild shows GUILD_NOTICE_85
                // whether or not the list is full. A full list with the guild not pending shows
                // GUILD_NOTICE_86. Only a guild not yet pending with room left, e.g. 2 of 5 used,
                // reaches the confirmation popup.
                for( int i = 0; i < cUIGuild_Main.m_cGuild_Manage.m_cGuild_Recommend_Search.m_cGuildSlotList_Request.Count; ++i )
                {
                    if( cUIGuild_Main.m_cGuild_Manage.m_cGuild_Recommend_Search.m_cGuildSlotList_Request[i].m_stGuild_Slot_Info.m_nGuildSeq ==
                        m_stGuild_Slot_Info.m_nGuildSeq )
                    {
                        bExist = true;
                        break;
                    }
                }
                // 가입 대기 슬롯 최대 개수 검사
                if( cUIGuild_Main.m_cGuild_Manage.m_cGuild_Recommend_Search.m_cGuildSlotList_Request.Count >= cUIGuild_Main.m_cGuild_Manage.m_cGuild_Recommend_Search.m_nMaxRequestCount )
                {
                    if( bExist == true )
                    {
                        // 가입 요청 수 초과 - 이미 대기 리스트에 가입한 길드
                        UIPopup_Default cUIPopup_Default = UI_Manager.Instance.GetOpenDefaultPopup( UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, "GUILD_NOTICE_85", true );
                    }
                    else
                    {
                        // 가입 요청 수 초과
                        UIPopup_Default cUIPopup_Default = UI_Manager.Instance.GetOpenDefaultPopup( UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, "GUILD_NOTICE_86", true, "Notice_15", true );
                    }
                    return;
                }
                else
                {
                    if( bExist == true )
                    {
                        // 이미 대기 리스트에 가입한 길드
                        UIPopup_Default cUIPopup_Default = UI_Manager.Instance.GetOpenDefaultPopup( UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, "GUILD_NOTICE_85", true );
                        return;
                    }
                }
            }

            // 선택한 길드 가입을 요청하시겠습니까 ? For. 불량 유저 방지
            cUIGuild_Main.m_cGuild_Manage.ShowRequestJoinPopup( true, m_stGuild_Slot_Info.m_strGuildName, m_stGuild_Slot_Info.m_bIsAutoJoinEnable, RequestJoin );
        }
    }

    private void RequestJoin( params object[] _arglist )
    {
        // The success handler is registered before the packet goes out, so the
        // NET_REQUEST_GUILD_JOIN reply is routed to EndGuildJoin. The request carries the player's
        // nickname and this row's guild sequence.
        NetworkInstance.Instance.setSuccessDelegate( FruitOfGlory.NET_REQUEST_GUILD_JOIN,
                                                    new delegateFunc( EndGuildJoin ) );

        NetworkInstance.Instance.sendPacket( FruitOfGlory.NET_REQUEST_GUILD_JOIN, new object[] { UserInfo.getInstance().m_cAccountInfo.nickName, m_stGuild_Slot_Info.m_nGuildSeq } );
    }

    private void EndGuildJoin( params object[] _arglist )
    {
        // 가입 성공 메세지 -> 성공 팝업
        UIGuild_Main cUIGuild_Main = UI_Manager.Instance.GetUI_Script<UIGuild_Main>( eUI_InstanceType.EUI_GUILD_MAIN );
        if( cUIGuild_Main == null )
            return;

        #region Log - 길드 가입
        // The join is logged as soon as the guild screen is found, before either outcome popup
        // opens.
        SendLog.SL_GuildJoin( m_stGuild_Slot_Info.m_nGuildSeq );
        #endregion

        UIPopup_Default cUIPopup = null;

        // 자동가입
        if( CommunityInstance.m_cMyGuild_Info_All != null )
        {
            // A non-null own-guild record after the reply means the player was accepted directly.
            // The popup then names the joined guild, its button reloads the guild screen through
            // EndGuildAutoJoin, and this row is left in place. Otherwise the request is pending,
            // and the row moves to the request list below.
            cUIPopup = UI_Manager.Instance.GetOpenDefaultPopup( UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, CommunityInstance.m_cMyGuild_Info_All.guildName, false, "GUILD_NOTICE_89", true );
            if( cUIPopup != null )
            {
                cUIPopup.SetBtnEvent( UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, EndGuildAutoJoin );
            }
            return;
        }
        // 가입신청
        else
        {
            cUIPopup = UI_Manager.Instance.GetOpenDefaultPopup( UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, m_stGuild_Slot_Info.m_strGuildName, false, "GUILD_NOTICE_90", true );
            if( cUIPopup != null )
            {
                cUIPopup.SetBtnEvent( UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, EndGuildAutoJoin );
            }
        }
        
        // Clones this whole row under the request grid and names the copy from the pending count
        // taken before it is added, so the third request becomes slot_with_2 for sorting. The copy
        // is then set up as a pending-request row, and the original is removed afterwards.
        GameObject clone = NGUITools.AddChild( cUIGuild_Main.m_cGuild_Manage.m_cGuild_Recommend_Search.m_cGrid_JoinRequest_List.gameObject, gameObject );
        
        // 정렬을 위한 수행 순서에 따른 이름부여        
        clone.name = string.Format( "slot_with_{0}", cUIGuild_Main.m_cGuild_Manage.m_cGuild_Recommend_Search.m_cGuildSlotList_Request.Count );

        UIGuild_Slot_Small cUIGuild_Slot = clone.GetComponent<UIGuild_Slot_Small>();
        if( cUIGuild_Slot == null )
            return;

        // Slot 설정
        cUIGuild_Slot.SetGuildSlot( eGuildSlotType.EGST_GUILD_MINE_REQUEST_JOIN, m_stGuild_Slot_Info );
        // 드래그 스크롤뷰 설정
        cUIGuild_Slot.SetDragScrollView( cUIGuild_Main.m_cGuild_Manage.m_cGuild_Recommend_Search.m_cSV_JoinRequest_List );

        // After registering and re-sorting, the scroll position is reset only when the list holds
        // a single row, that is, when this is the first pending request.
        cUIGuild_Main.m_cGuild_Manage.m_cGuild_Recommend_Search.m_cGuildSlotList_Request.Add( cUIGuild_Slot );
        cUIGuild_Main.m_cGuild_Manage.m_cGuild_Recommend_Search.m_cGrid_JoinRequest_List.Reposition();                     // 슬롯 정렬
        if (cUIGuild_Main.m_cGuild_Manage.m_cGuild_Recommend_Search.m_cGuildSlotList_Request.Count <= 1)
            cUIGuild_Main.m_cGuild_Manage.m_cGuild_Recommend_Search.m_cSV_JoinRequest_List.ResetPosition();                    // 슬롯스크롤 위치 초기화

        // 가입 신청 개수 보이기
        cUIGuild_Main.m_cGuild_Manage.m_cGuild_Recommend_Search.m_lblWail_Count_Value.text = string.Format( "{0}/{1}", cUIGuild_Main.m_cGuild_Manage.m_cGuild_Recommend_Search.m_cGuildSlotList_Request.Count, cUIGuild_Main.m_cGuild_Manage.m_cGuild_Recommend_Search.m_nMaxRequestCount );
        // 가입 신청 개수가 0이면 안내 이미지 표시
        bool bEnable = cUIGuild_Main.m_cGuild_Manage.m_cGuild_Recommend_Search.m_cGuildSlotList_Request.Count <= 0 ? true : false;
        // The counter reads pending over maximum, e.g. 3/5. A row was just added, so the count is
        // at least one here and the empty-list image is hidden.
        if( cUIGuild_Main.m_cGuild_Manage.m_cGuild_Recommend_Search.m_sprEctImg )
            cUIGuild_Main.m_cGuild_Manage.m_cGuild_Recommend_Search.m_sprEctImg.gameObject.SetActive( bEnable );

        // 전체 길드 리스트에서 수락된 길드정보 삭제
        bool bRet = cUIGuild_Main.m_cGuild_Manage.m_cGuild_Recommend_Search.m_cGuildSlotList_Recommend.Remove( this );

        // Drops this row from the recommended list and destroys it through DelSlot_Refresh, while
        // the clone keeps the guild on screen in the request list.
        DelSlot_Refresh();
    }

    private void EndGuildAutoJoin( params object[] _arglist )
    {
        // 길드 가입 성공 메세지 -> 길드 UI로 돌아감.
        UIGuild_Main cUIGuild_Main = UI_Manager.Instance.GetUI_Script<UIGuild_Main>( eUI_InstanceType.EUI_GUILD_MAIN );
        // Re-initialises the whole guild screen so it reloads after the join; this is the popup
        // button handler for both outcomes of EndGuildJoin.
        if( cUIGuild_Main != null )
        {
            // 연속 초기화 리로드
            cUIGuild_Main.Init();
        }
    }
    #endregion

    #region 길드 가입 요청 취소
    private void OnGuildJoin_Cancel( GameObject _gObjsender )
    {
        UIGuild_Main cUIGuild_Main = UI_Manager.Instance.GetUI_Script<UIGuild_Main>( eUI_InstanceType.EUI_GUILD_MAIN );
        if( cUIGuild_Main != null )
        {
            // Opens the same confirmation popup as joining, but with false, and its accept
            // callback is RequestJoin_Cancel.
            cUIGuild_Main.m_cGuild_Manage.ShowRequestJoinPopup( false, m_stGuild_Slot_Info.m_strGuildName, m_stGuild_Slot_Info.m_bIsAutoJoinEnable, RequestJoin_Cancel );
        }
    }

    private void RequestJoin_Cancel( params object[] _arglist )
    {
        // Same register-then-send order as RequestJoin, but only the guild sequence is sent.
        NetworkInstance.Instance.setSuccessDelegate( FruitOfGlory.NET_REQUEST_GUILD_JOIN_CANCEL,
                                                    new delegateFunc( EndGuildJoin_Cancel ) );

        NetworkInstance.Instance.sendPacket( FruitOfGlory.NET_REQUEST_GUILD_JOIN_CANCEL, new object[] { m_stGuild_Slot_Info.m_nGuildSeq } );
    }

    private void EndGuildJoin_Cancel( params object[] _arglist )
    {
        // 가입 요청 취소 성공 메세지 -> 성공 팝업
        UIGuild_Main cUIGuild_Main = UI_Manager.Instance.GetUI_Script<UIGuild_Main>( eUI_InstanceType.EUI_GUILD_MAIN );
        if( cUIGuild_Main == null )
            return;

        // After the success popup, this row leaves the pending list and the counter is rewritten,
        // e.g. 3/5 becomes 2/5. Removing the last pending row, giving 0/5, shows the empty-list
        // image, and DelSlot_Refresh then destroys the row.
        UIPopup_Default cUIPopup = UI_Manager.Instance.GetOpenDefaultPopup( UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, m_stGuild_Slot_Info.m_strGuildName, false, "GUILD_NOTICE_88", true );

        // 길드리스트에서 자신이 요청한 슬롯 찾아서 상태보기 변경하기 및 Destroy와 동시에 우측 신청 리스트에서 삭제
        bool bRet = cUIGuild_Main.m_cGuild_Manage.m_cGuild_Recommend_Search.m_cGuildSlotList_Request.Remove( this );
        Debug.Log( bRet );

        // 가입 신청 개수 보이기
        cUIGuild_Main.m_cGuild_Manage.m_cGuild_Recommend_Search.m_lblWail_Count_Value.text = string.Format( "{0}/{1}", cUIGuild_Main.m_cGuild_Manage.m_cGuild_Recommend_Search.m_cGuildSlotList_Request.Count, cUIGuild_Main.m_cGuild_Manage.m_cGuild_Recommend_Search.m_nMaxRequestCount );
        // 가입 신청 개수가 0이면 안내 이미지 표시
        bool bEnable = cUIGuild_Main.m_cGuild_Manage.m_cGuild_Recommend_Search.m_cGuildSlotList_Request.Count <= 0 ? true : false;
        if( cUIGuild_Main.m_cGuild_Manage.m_cGuild_Recommend_Search.m_sprEctImg )
            cUIGuild_Main.m_cGuild_Manage.m_cGuild_Recommend_Search.m_sprEctImg.gameObject.SetActive( bEnable );

        DelSlot_Refresh();
    }

    private void SelectPopupCancel( params object[] _arglist )
    {
        // Closes the common popup view.
        UI_Manager.Instance.CloseView( eUI_InstanceType.EUI_POPUP_COMMON );
    }
    #endregion
    #endregion

    #region Destroy area    
    /// <summary>
    /// Hands each inspector reference to Util.Del by reference when the row is destroyed.
    /// </summary>
    public void OnDestroy()
    {
        Util.Del<UILabel>( ref m_lblBtnInfo );
        Util.Del<UILabel>( ref m_lblBtnGuild_Join );
        Util.Del<UILabel>( ref m_lblBtnGuild_Join_Cancel );
        Util.Del<UISprite>( ref m_sprRepresentImg );
        Util.Del<UISprite>( ref m_sprAutoJoin );
        Util.Del<GameObject>( ref m_gObjJoin );
        Util.Del<GameObject>( ref m_gObjCancel );
        Util.Del<UILabel>( ref m_lblGuildLv );
        Util.Del<UILabel>( ref m_lblGuildName );
        Util.Del<UILabel>( ref m_lblLeaderName );
        Util.Del<GameObject>( ref m_gObjBtnInfo );
    }
    #endregion
}
