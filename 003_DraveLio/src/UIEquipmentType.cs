/*
 * Drives one equipment slot's overlays (enchant label, set mark, compare arrow, obtain-place,
 * attribute, polish and class-bonus icons) from an EquipmentInfo and an optional inventory item.
 * SetEquipmentInfo is the main entry: it stores the type and score, resets the arrow, enchant
 * label and polish marker, then calls the smaller setters in turn. Most overlays are shown or
 * hidden through alpha rather than activation. SetCompareArrow(int) compares against the stored
 * score, so it only makes sense after SetEquipmentInfo has run.
 */
using UnityEngine;

public class UIEquipmentType : MonoBehaviour
{
	EQUIPMENTTYPE.eEQUIP	m_eEquipmentType;								// 장비 타입

	public EQUIPMENTTYPE.eEQUIP		eEquipmentType
	{
		get { return m_eEquipmentType; }
	}

	public UILabel			m_lblEnchantNum;								// 인첸트 숫자
	public UISprite			m_sprImpossibleEquip;							// 장착 불가 이미지
	[HideInInspector]
	public int				m_nItemScore;									// 아이템 평점

	public UISprite			m_sprCompareArrow;								// 아이템 Compare 화살표
	public UISprite			m_sprSetOptionMark; 							// 셋트 옵션이 존재하는지 표시하는 마크.
	public UISprite			m_sprObtainPlace;								// 획득 위치
	public UISprite			m_sprAttribute;                                 // 속성

	public UILabel			m_lblEquipTeamInfo;								// 팀 장착 정보

	/// <summary>
	/// Stays null until ShowClassBonusImg(true) first builds it.
	/// </summary>
	private UISprite        m_sprClassBonusImg;                             // 직업 보너스 이미지
    public GameObject m_gObjPolished;                                       // 연마 표시
    public UISprite m_sprTargetJewel;

	public void SetActiveState(bool _bActive)
	{
		// Activating only restores the enchant label's alpha, even when the enchant level is 0;
		// the other overlays are hidden on deactivation but not restored here.
		m_lblEnchantNum.alpha				= _bActive ? 1.0f : 0.0f;
		
		if( _bActive == false )
		{
			m_sprImpossibleEquip.alpha		= 0.0f;
			m_sprCompareArrow.alpha			= 0.0f;
			m_sprSetOptionMark.alpha		= 0.0f;
			m_sprObtainPlace.alpha			= 0.0f;
			m_sprAttribute.alpha            = 0.0f;

			// The team-info label is the only overlay here with a null check.
			if (m_lblEquipTeamInfo != null)
			{
				m_lblEquipTeamInfo.alpha = 0.0f;
			}
            m_gObjPolished.SetActive(false);
		}

    }

	public void SetEquipmentInfo( ref EquipmentInfo _cEquipmentInfo, InvenItemInfo _cTarget = null)
	{
		if( _cEquipmentInfo == null )
			return;

        // Score 계산 다시 함
        int t_score = 0;
        bool t_isSet = false;
        bool t_isPolished = false;
        // Without a target the score stays 0 and both flags stay false, so the equipment info's
        // own score is used.
        if (_cTarget != null)
        {
            t_score = _cTarget.getTotalItemScore();
            t_isSet = _cTarget.m_nSetOptionUID > 0;
            t_isPolished = _cTarget.m_bIsPolished;
        }
        

		m_eEquipmentType		= _cEquipmentInfo.m_eEquipType;
		// A target whose total score is 0 also falls back to the equipment info's score.
		m_nItemScore            = (t_score == 0) ? _cEquipmentInfo.m_nItemScore : t_score;

        if (t_isSet)
        {
            // Takes the hundreds digit of the set option UID as the class: for 12345, 12345 /
            // 100.0f = 123.45, truncated to 123, then 123 % 10 = 3.
            COMMONTYPE.eCLASS t_class = (COMMONTYPE.eCLASS)((int)(_cTarget.m_nSetOptionUID / 100.0f) % 10);
            m_sprSetOptionMark.spriteName = HeroInfo.GetClassTypeImg(t_class);
        }
        m_sprSetOptionMark.alpha = (t_isSet) ? 1.0f : 0.0f;

        // Resetting these first keeps a reused slot from showing the previous item's arrow,
        // enchant or polish state; SetEnchantLv turns the label back on when needed.
        m_sprCompareArrow.alpha			= 0.0f;

        m_lblEnchantNum.alpha = 0.0f;
        m_gObjPolished.SetActive(false);

        SetEnchantLv( _cEquipmentInfo.m_nEnchantGrade );
		SetObtainPlace( ref _cEquipmentInfo );
		SetAttribute( ref _cEquipmentInfo );
        // The polish marker is only looked up for polished items that have no set option.
        if (!t_isSet && t_isPolished)
            SetPolishingJewel(ref _cEquipmentInfo);
    }


	void SetEnchantLv( int _nEnchantLv )
	{
		// Levels of 0 or below hide the label and leave its old text in place.
		m_lblEnchantNum.alpha	= (_nEnchantLv > 0) ? 1.0f : 0.0f;

		if( _nEnchantLv > 0 )
			m_lblEnchantNum.text = string.Format("+{0}", _nEnchantLv);
	}

	void SetObtainPlace( ref EquipmentInfo _cEquipmentInfo )
	{
		// Avatar and epic sword items never show an obtain place.
		if( _cEquipmentInfo.m_eBaseType == ITEMTYPE.eBASE.AVATAR ||
            _cEquipmentInfo.m_eBaseType == ITEMTYPE.eBASE.EPIC_SWORD )
		{
			m_sprObtainPlace.alpha		= 0.0f;
			return;
		}

		m_sprObtainPlace.alpha			= 1.0f;

		int				nGainArea		= _cEquipmentInfo.m_nGainArea;
		// Builds the sprite name from the gain area, so area 4 gives "area4"; it is checked
		// against the atlas first, so a missing sprite hides the icon.
		string			strArea			= string.Format("area{0}", nGainArea);

		var				atlas			= m_sprObtainPlace.atlas;
		if( atlas == null )
		{
			m_sprObtainPlace.alpha		= 0.0f;
			return;
		}
		
		UISpriteData	spriteData		= atlas.GetSprite(strArea);

		if( spriteData == null )
		{
			m_sprObtainPlace.alpha		= 0.0f;
			return;
		}

		m_sprObtainPlace.spriteName		= strArea;
		m_sprObtainPlace.alpha			= 1.0f;


	}// SetObtainPlace( ref _cEquipmentInfo )

	/// <summary>
	/// Toggles the GameObject, separately from the alpha that SetObtainPlace sets; the icon shows
	/// only when both allow it.
	/// </summary>
	public void ShowRegionIcon( bool _bShow )
	{
		m_sprObtainPlace.gameObject.SetActive( _bShow );
	}

	void SetAttribute( ref EquipmentInfo _cEquipmentInfo )
	{
		// Only avatar items show an attribute sprite.
		m_sprAttribute.alpha = (_cEquipmentInfo.m_eBaseType == ITEMTYPE.eBASE.AVATAR) ? 1.0f : 0.0f;

		if (_cEquipmentInfo.m_eBaseType != ITEMTYPE.eBASE.AVATAR)
			return;

		m_sprAttribute.spriteName = UI_Manager.Instance.GetAttributeImageName(_cEquipmentInfo.m_eAttr);

	}// End Func SetAttribute( ref EquipmentInfo _cEquipmentInfo )

    void SetPolishingJewel(ref EquipmentInfo _cEquipmentInfo)
    {
        int itemUID = _cEquipmentInfo.m_nUID;
        // Looks up craft info by the item's UID, then takes the first default material that is
        // jewelry. Its icon goes to m_sprTargetJewel and the polish marker is shown. If there is
        // no craft info or no jewelry, an error is logged and the marker stays hidden.
        var t_info = ManagerBase<CraftManager>.getInstance().getCraftInfo_BasicItem(itemUID);
        if(t_info == null)
        {
            Debug.LogError("아이템에 대한 제작정보가 없습니다. UID : " + itemUID + " 연마 이펙트 표시 안함.");
            m_gObjPolished.SetActive(false);
            return;
        }
        
        bool t_IsFindedJewel = false;
        var t_matList = t_info.getCraftMaterialList();
        for(int i = 0; i < t_matList.Count; ++i)
        {
            ItemBase item = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(t_matList[i].m_nDefaultMaterialUID); // 현재 적용되어 있는 기본 소재
            if (item != null && item.m_eBaseType == ITEMTYPE.eBASE.JEWELRY)
            {
                t_IsFindedJewel = true;
                Common.Util.SetAtlasImg(ref m_sprTargetJewel, item.getResPath(ObjectStats.IDX_RES_ICON_ATLAS), item.getResPath(ObjectStats.IDX_RES_ICON), false);
                m_gObjPolished.SetActive(true);
                break;
            }
                
        }

        // 보석 연마 없으면 표시 안함
        if(!t_IsFindedJewel)
        {
            Debug.LogError("연마에 대한 제작정보가 없습니다. UID : " + itemUID + "보석이 없습니다. 연마 이펙트 표시 안함.");
            m_gObjPolished.SetActive(false);
        }
        
    }

    /// <summary>
    /// Unlike the int overload, this one does not activate the arrow's GameObject.
    /// </summary>
    public void SetCompareArrow(bool _bCompareHigh)
    {
        m_sprCompareArrow.alpha = 1.0f;

        if (_bCompareHigh)
            m_sprCompareArrow.spriteName = "equipment_arrow_up";
        else
            m_sprCompareArrow.spriteName = "equipment_arrow_down";
    }

	public void SetCompareArrow( int _nTargetValue )
	{
        m_sprCompareArrow.gameObject.SetActive(true);
        m_sprCompareArrow.alpha = 1.0f;

        // The arrow points up when this item scores higher than the target and down when it scores
        // lower; for example, 500 against 420 gives up. Equal scores show "icon_N".
        if( _nTargetValue < m_nItemScore )
			m_sprCompareArrow.spriteName = "equipment_arrow_up";
		else if( _nTargetValue > m_nItemScore )
			m_sprCompareArrow.spriteName = "equipment_arrow_down";
		else
			m_sprCompareArrow.spriteName = "icon_N";


	}// End Func SetCompareArrow( int _nTargetValue )

	public void SetEquipTeamInfo( InvenItemInfo _cInvenItemInfo )
	{
		
		// Only the text is cleared; if no deck holds the item, the label keeps its earlier alpha.
		m_lblEquipTeamInfo.text	= string.Empty;

		bool	bFirst			= true;
		// Checks decks 1 to 3 for the item's m_nDeckIdx. In CHN the first hit writes the localized
		// string plus its number, and later hits append "・n". Elsewhere circled numerals are used,
		// so decks 1 and 3 give "①・③".
		for( int n = 1; n <= 3; n++ )
		{
			if( SingletonTemplate<DeckInfoMgr>.Instance.IsDeckItemByIdx( _cInvenItemInfo.m_nDeckIdx, n ) == false )
				continue;

			if( Settings.CLIENT_LANGUAGE == "CHN" )
			{

				if( bFirst )
					m_lblEquipTeamInfo.text = string.Format( "{0}{1}", MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("소지중"), n );
				else
					m_lblEquipTeamInfo.text += string.Format( "・{0}", n );

			}// if Chinese language
			else
			{

				switch( n )
				{
				case 1:		m_lblEquipTeamInfo.text += ((bFirst) ? "①" : "・①");	break;
				case 2:		m_lblEquipTeamInfo.text += ((bFirst) ? "②" : "・②");	break;
				case 3:		m_lblEquipTeamInfo.text += ((bFirst) ? "③" : "・③");	break;
				}

			}// output language 분할.
			
			bFirst = false;


			if( m_lblEquipTeamInfo.alpha <= 0.0f )
				m_lblEquipTeamInfo.alpha = 1.0f;

		}// for

	}// End Func SetEquipTeamInfo( InvenItemInfo _cInvenItemInfo )

	public void ShowClassBonusImg( bool _bShow )
	{
		// Hiding never creates the sprite.
		if( _bShow == false && m_sprClassBonusImg == null )
			return;

		if( m_sprClassBonusImg == null )
		{
            // The sprite is built as a child at the slot's origin with the same layer and unit
            // scale so it renders with the slot, then given depth 107.
            GameObject tempObj = new GameObject();
            tempObj.transform.parent = transform;
            tempObj.layer = gameObject.layer;
            tempObj.transform.localScale = Vector3.one;
            tempObj.transform.localPosition = Vector3.zero;
            m_sprClassBonusImg = tempObj.AddComponent<UISprite>();

			Common.Util.SetAtlasImg( ref m_sprClassBonusImg, "atlas_icon", "icon_pouring", true );
			m_sprClassBonusImg.depth	= 107;
		}


		m_sprClassBonusImg.alpha	= ((_bShow) ? 1.0f : 0.0f);

	}// End Function ShowClassBonusImg( bShow )

	public void OnDestroy()
	{
		// Each reference is passed by ref to Common.Util.Del when Unity destroys this component.
		Common.Util.Del<UILabel>( ref m_lblEnchantNum );
		Common.Util.Del<UISprite>( ref m_sprImpossibleEquip );
		
		Common.Util.Del<UISprite>( ref m_sprCompareArrow );
		Common.Util.Del<UISprite>( ref m_sprObtainPlace );
		Common.Util.Del<UISprite>( ref m_sprAttribute );
		
		Common.Util.Del<UILabel>( ref m_lblEquipTeamInfo );
		Common.Util.Del<UISprite>( ref m_sprClassBonusImg );
	}

}// End Class UIEquipmentType
