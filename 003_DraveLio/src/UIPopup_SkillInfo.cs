/*
 * Shows the potential skills an equipment item can unlock, grouped by grade, with one tab per
 * grade and separate grids for active and passive skills. ShowUI is the entry point: it resets
 * state, looks up the item, fills two grade-keyed dictionaries from the skill catalogue, and then
 * selects the tab that matches the item's grade. Tab switching goes through OnChangeTab and
 * OnSetTab, which hide the existing slot objects and refill them from the dictionaries. Slot
 * GameObjects are reused by child name under each grid, so they live across calls, while the
 * dictionaries are cleared on every ShowUI.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPopup_SkillInfo : UIPopupBase
{
	public UILabel         m_lbl_Description         = null;
	public GameObject      m_objSkillItem            = null;
	public UIScrollView    m_cActiveScrollView       = null;
	public UIScrollView    m_cPassiveScrollView      = null;
	public UIGrid          m_cActiveSkillGrid        = null;
	public UIGrid          m_cPassiveSkillGrid       = null;

	public UIImageTabButtonInstance[] m_TabList      = null;
	public UISprite[] m_sprTabList                   = null;
	public UISprite[] m_sprTabTextList               = null;

	/// <summary>
	/// Every slot handed out by SetSkillItemObj is appended here, so InActiveSkillItemObjList can
	/// hide them all before a tab is redrawn.
	/// </summary>
	private List<UISkillInfoSlot>		    m_cActiveSkillSlotList  = null;
	private List<UISkillInfoSlot>		    m_cPassiveSkillSlotList = null;

	/// <summary>
	/// Keyed by catalogue grade slot (0 to 4, as looped in LoadSkillCatalogueData), holding the
	/// skills from skill group 1; the passive dictionary below holds group 2.
	/// </summary>
	private Dictionary<int, List<SkillInfo>> m_dicActiveSkillInfo  = null; 
	private Dictionary<int, List<SkillInfo>> m_dicPassiveSkillInfo = null; 

	private ItemBase m_cItemBase        = null;
    /// <summary>
    /// Zero-based tab index; it matches the dictionary keys, so tab N shows the skills loaded for
    /// catalogue slot N.
    /// </summary>
    private int      m_nCurrentTabIndex = 0;



	#region Base Method
	public override void OpenPopup()
	{
		AudioSource source = sAudioManager.getInstance().EffectSoundPlay("EnhanceStage", true);
		base.OpenPopup();
	}
	
	/// <summary>
	/// Must run before any loading, because LoadSkillGroupData appends to lists under existing keys
	/// and stale entries would otherwise pile up. Slot lists are only created when missing and are
	/// not cleared; their objects are hidden instead.
	/// </summary>
	void ResetInfo()
    {
        m_nCurrentTabIndex = 0;

        m_lbl_Description.text = string.Empty;

        InActiveSkillItemObjList();

        if (m_cActiveSkillSlotList == null)
            m_cActiveSkillSlotList = new List <UISkillInfoSlot>();
		
		if (m_cPassiveSkillSlotList == null)
			m_cPassiveSkillSlotList = new List <UISkillInfoSlot>();

        if (m_dicActiveSkillInfo == null)
            m_dicActiveSkillInfo = new Dictionary<int, List<SkillInfo>>();
        else
            m_dicActiveSkillInfo.Clear();

        if (m_dicPassiveSkillInfo == null)
            m_dicPassiveSkillInfo = new Dictionary<int, List<SkillInfo>>();
        else
            m_dicPassiveSkillInfo.Clear();
	}
	#endregion

	/// <summary>
	/// _nUID is used both for the item lookup and as the catalogue key for the skill data. On an
	/// unknown UID the popup logs an error and stays in its reset state without opening.
	/// </summary>
	public void ShowUI(int _nUID)
    {
        ResetInfo();

        m_cItemBase = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>( _nUID );

        if ( m_cItemBase == null )
        {
            Debug.LogError("[UIPopup_SkillInfo - ShowUI] Invalid _nUID - " + _nUID  + "");
            return;
        }

        EquipmentInfo cEquipmentInfo = m_cItemBase as EquipmentInfo;

        // The item name gets a localized suffix in angle brackets, and the template
        // "Popup_PotentialSkill" then takes the grade string as argument 0 and this name as
        // argument 1.
        string strItemName  = string.Format( "{0}<{1}>", cEquipmentInfo.m_strName, MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("Text_2338"));

        string strFullName = string.Format(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("Popup_PotentialSkill"), cEquipmentInfo.GetGradeString(), strItemName );
		
		string CodeColor       = NGUIText.EncodeColor( UI_Manager.Instance.GetGradeColor(m_cItemBase.m_eGrade) );
        
        // The hex colour code in square brackets is NGUI's inline colour tag, so the whole label
        // is tinted with the item's grade colour.
        m_lbl_Description.text = string.Format("[{0}]{1}", CodeColor, strFullName);

        LoadSkillCatalogueData( _nUID );

        gameObject.SetActive(true);

        // Grade values are shifted down by one to give tab and dictionary indices, so an item
        // whose grade value is 3 opens on tab 2 and can browse tabs 0 to 2.
        int nIndex = (int)m_cItemBase.m_eGrade - 1;

        OnSetTab( nIndex );
	    OnSetTabDisable( nIndex );
	    OpenPopup();
    }


    /// <summary>
    /// Reads five skill group IDs, one per grade slot, from the item's catalogue entry; a zero ID
    /// means that grade has no group and is skipped, which leaves that dictionary key absent.
    /// </summary>
    private void LoadSkillCatalogueData(int _nUID)
    {
        int nSkillGroupUID = 0;

        EpicAvatarSkillInfo cEpicAvatarSkillInfo = ManagerBase<CatalogueManager>.getInstance().getItem<EpicAvatarSkillInfo>( (int)CatalogueManager.eCATALOGUETYPE.EPIC_AVATAR_SKILL, _nUID );
		
		for( byte i = 0; i < 5; i++ )
		{
		    Debug.Log( "GradeIndex - " + (i+1) + ", skill_group_id - " + cEpicAvatarSkillInfo.getSkillUID(i) );

		    nSkillGroupUID = cEpicAvatarSkillInfo.getSkillUID(i);
		    if( nSkillGroupUID == 0 )
		        continue;

		    LoadSkillGroupData( i, nSkillGroupUID ); 
		}
    }


    /// <summary>
    /// Collects the skills of one skill group into the dictionaries under key _nGrade: sub-group 1
    /// goes to the active dictionary and sub-group 2 to the passive one. Zero IDs and IDs with no
    /// SkillInfo are skipped, so a grade can end up with fewer entries than its group lists.
    /// </summary>
    private void LoadSkillGroupData(int _nGrade, int _nUID)
    {
        SkillInfo cSkillInfo = null;   
        BuffInfo cBuffInfo   = null;   

        SkillManager cSkillManager = ManagerBase<SkillManager>.getInstance(); 

        int nSkillUID     = 0;
        SkillGroupInfo cSkillGroupInfo = ManagerBase<SkillManager>.getInstance().getItem<SkillGroupInfo>( SkillManager.TYPE_SKILL_GROUP, _nUID );

        for(byte k = 1; k < 3; k++)
        {
            if( cSkillGroupInfo.getSkillGroup(k) == null )
                continue;

            for(int nNum = 0; nNum < cSkillGroupInfo.getSkillGroup(k).Count; nNum++)
            {
                Debug.Log( "GradeIndex - " + k + ", skill_uid - " + cSkillGroupInfo.getSkillGroup(k)[nNum] );
					
                nSkillUID = cSkillGroupInfo.getSkillGroup(k)[nNum];
				
				if( nSkillUID == 0 )
					continue;
				
				cSkillInfo = cSkillManager.getItem<SkillInfo>( SkillManager.TYPE_SKILL, nSkillUID );
                if( cSkillInfo == null )
                    continue;
						
				// The buff below is set on the value returned by Clone(), not on the entry looked
				// up from the SkillManager.
				cSkillInfo = cSkillInfo.Clone();
                // A buff is looked up only when the skill names one (UID above zero) and has none
                // attached yet; a failed lookup leaves the skill without a buff.
                if( cSkillInfo.m_nBuffUID > 0 && cSkillInfo.m_cBuffInfo == null )
                {
                    cBuffInfo = null;

                    cBuffInfo = cSkillManager.getItem<BuffInfo>( SkillManager.TYPE_BUFF_SKILL, cSkillInfo.m_nBuffUID );
                    if( cBuffInfo != null )
                        cSkillInfo.m_cBuffInfo = cBuffInfo.Clone();
                }

                if( k == 1 )
                {
                    if( m_dicActiveSkillInfo.ContainsKey(_nGrade) == true )
                        m_dicActiveSkillInfo[_nGrade].Add( cSkillInfo );
                    else
                    {
                        List<SkillInfo> lTempSkill = new List<SkillInfo>();
                        lTempSkill.Add( cSkillInfo );

                        m_dicActiveSkillInfo.Add( _nGrade, lTempSkill );
                    }
                }
                else if( k == 2 )
                {
                    if( m_dicPassiveSkillInfo.ContainsKey(_nGrade) == true )
                        m_dicPassiveSkillInfo[_nGrade].Add( cSkillInfo );
                    else
                    {
                        List<SkillInfo> lTempSkill = new List<SkillInfo>();
                        lTempSkill.Add( cSkillInfo );

                        m_dicPassiveSkillInfo.Add( _nGrade, lTempSkill );
                    }
                }
            }
        }
    }


    /// <summary>
    /// The order matters: old slots are hidden and both scroll views are returned to their start
    /// before SetSkillInfo shows and places the slots for the new grade.
    /// </summary>
    void OnSetTab( int _nIndex )
	{
        m_nCurrentTabIndex = _nIndex;

        InActiveSkillItemObjList();

        m_cActiveScrollView.SetDragAmount(0f, 0f, false);
		m_cPassiveScrollView.SetDragAmount(0f, 0f, false);
		
        m_TabList[m_nCurrentTabIndex].Active = true;

        SetSkillInfo( m_nCurrentTabIndex );
	}

	/// <summary>
	/// Paints tabs up to and including _nIndex as active and the rest as disabled, comparing
	/// _nIndex with each tab's button index. The text sprite name combines the grade name for grade
	/// value i+1 with the state, for example "Grade_Rare_Button_Active". It relies on m_sprTabList
	/// and m_sprTabTextList being at least as long as m_TabList.
	/// </summary>
	void OnSetTabDisable( int _nIndex )
	{

		for (int i = 0; i < m_TabList.Length; ++i)
		{
			UISprite spr_TabBack = m_sprTabList[i];
            spr_TabBack.spriteName = (_nIndex >= m_TabList[i].m_nBtnIdx ) ? "UI_Button_Tap_Active" : "UI_Button_Tap_Disable";

			UISprite spr_TabText = m_sprTabTextList[i];
            spr_TabText.spriteName = string.Format( "Grade_{0}_Button_{1}", GetGradeSpriteName( (COMMONTYPE.eGRADE)(i + 1) ), (_nIndex >= m_TabList[i].m_nBtnIdx ) ? "Active" : "Disable");
		}
	}

    void InActiveSkillItemObjList()
    {
        if (m_cActiveSkillSlotList != null)
        {
            for (int i = 0; i < m_cActiveSkillSlotList.Count; i++)
                m_cActiveSkillSlotList[i].SetActive(false);
        }

        if (m_cPassiveSkillSlotList != null)
        {
            for (int i = 0; i < m_cPassiveSkillSlotList.Count; i++)
                m_cPassiveSkillSlotList[i].SetActive(false);
        }
    }

    /// <summary>
    /// Tabs above the item's own grade index cannot be chosen; clicking one puts the highlight back
    /// on the current tab and changes nothing else.
    /// </summary>
    void OnChangeTab(GameObject _gObjsender)
    {
        UIImageTabButtonInstance Instance = _gObjsender.GetComponent<UIImageTabButtonInstance>();

        int nChangeIndex = Instance.m_nBtnIdx;
        int nCurrentGradeIndex = (int)m_cItemBase.m_eGrade - 1;

        if (nCurrentGradeIndex < nChangeIndex)
        {
            // 클릭해도 선택되지 않도록
            m_TabList[m_nCurrentTabIndex].Active = true;
            return;
        }
        else
        {
            if (Instance != null)
            {
                AudioSource source = sAudioManager.getInstance().EffectSoundPlay("Click", true);
                OnSetTab(nChangeIndex);
            }
        }
    }

    /// <summary>
    /// A grade with no entry in a dictionary simply shows no slots in that grid. The grids are
    /// repositioned after all slots are placed so the layout covers the newly shown items.
    /// </summary>
    void SetSkillInfo(int _nGrade)
    {
        List<SkillInfo> lSkillInfoList = null;

        // Active Skill Set
        if (m_dicActiveSkillInfo.TryGetValue(_nGrade, out lSkillInfoList))
        {
            for (int i = 0; i < lSkillInfoList.Count; i++)
            {
                SetSkillItemObj(i, lSkillInfoList[i], m_cActiveSkillGrid.gameObject, m_cActiveSkillSlotList);
            }
        }

        // Passive Skill
        if (m_dicPassiveSkillInfo.TryGetValue(_nGrade, out lSkillInfoList) == true)
        {
            for (int i = 0; i < lSkillInfoList.Count; i++)
            {
                SetSkillItemObj(i, lSkillInfoList[i], m_cPassiveSkillGrid.gameObject, m_cPassiveSkillSlotList);
            }
        }

        if (m_cActiveSkillGrid != null)
            m_cActiveSkillGrid.Reposition();

        if (m_cPassiveSkillGrid != null)
            m_cPassiveSkillGrid.Reposition();

    }

	/// <summary>
	/// Slots are found by the child name "Skill1", "Skill2", and so on (index plus one), so a later
	/// call with the same index reuses the object created earlier. A new one is built from
	/// m_objSkillItem only when that name is missing under the parent.
	/// </summary>
	void SetSkillItemObj (int _nIndex, SkillInfo _cSkillInfo, GameObject _objParent, List<UISkillInfoSlot> _cList)
	{
		string  strName = string.Format("Skill{0}", ( _nIndex + 1 ) );
		GameObject itemObj = Common.Util.getFindChild(_objParent, strName, true);
		
		if (itemObj == null)
		{
			itemObj      = NGUITools.AddChild(_objParent, m_objSkillItem);
			itemObj.name = string.Format("Skill{0}", ( _nIndex + 1 ) );
		}
		
		UISkillInfoSlot slot = itemObj.GetComponent<UISkillInfoSlot>();
		_cList.Add(slot);
		
		// The item's maximum skill level is passed to the slot, unlike the simulation popup, which
		// passes 0.
		slot.SetSkillSlot(_cSkillInfo, m_cItemBase.m_nSkillMaxLevel );
	}
	
	public override void ClosePopup()
	{
		GameTooltip.Hide();
		base.ClosePopup();
	}

	/// <summary>
	/// Maps a grade to the word used in tab sprite names; any grade other than the four listed
	/// yields "normal".
	/// </summary>
	public static string GetGradeSpriteName(COMMONTYPE.eGRADE _eGrade)
	{
		switch (_eGrade)
		{
			case COMMONTYPE.eGRADE.MAGIC:
				return "Magic";
			case COMMONTYPE.eGRADE.RARE:
				return "Rare";
			case COMMONTYPE.eGRADE.UNIQUE:
				return "Unique";
			case COMMONTYPE.eGRADE.LEGEND:
				return "Legend";
			default:
				return "normal";
		}
	}
	
	public override void OnDestroy()
	{
		Common.Util.Del(ref m_lbl_Description);
		Common.Util.Del(ref m_objSkillItem);
		Common.Util.Del(ref m_cActiveScrollView);
		Common.Util.Del(ref m_cPassiveScrollView);
		Common.Util.Del(ref m_cActiveSkillGrid);
		Common.Util.Del(ref m_cPassiveSkillGrid);

		Common.Util.Del(ref m_TabList);
		Common.Util.Del(ref m_sprTabList);
		Common.Util.Del(ref m_sprTabTextList);

		Common.Util.Del(ref m_cActiveSkillSlotList);
		Common.Util.Del(ref m_cPassiveSkillSlotList);

        Common.Util.Del( ref m_cItemBase );
		Common.Util.Del(ref m_colBack);
		Common.Util.Del(ref m_dgSetAfterOpen);

        // The dictionaries are cleared and dropped here; their SkillInfo objects came from Clone()
        // in LoadSkillGroupData.
        if (m_dicActiveSkillInfo != null)
            m_dicActiveSkillInfo.Clear();
        m_dicActiveSkillInfo = null;

        if (m_dicPassiveSkillInfo != null)
            m_dicPassiveSkillInfo.Clear();
        m_dicPassiveSkillInfo = null;

        base.OnDestroy();
	}
}
