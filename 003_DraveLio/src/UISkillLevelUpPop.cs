/*
 * Drives the skill level-up popup and its material slots. SetSkillInfo fills the current and next
 * level texts. When the skill is below its max, it also fills the material slots and the cost
 * button from the skill's SkillLevelUpInfo. RequestSkillLevelUP sends the packet.
 * SuccessSkillLevelUP then refreshes the hero screen, raises the local skill level, runs
 * SetSkillInfo again, and starts an effect chain. That chain is a bright-sprite fade driven by
 * Invoke, which then hands off to an arrow pulse driven by Update through fElapseTime. OnClose
 * resets the skill toggle on one of two info popups, chosen by m_bOpenRight.
 */
using UnityEngine;

/// <summary>
/// A single material cell in the popup: item icon, owned/needed count, and a tap that opens an item
/// info popup.
/// </summary>
public class UISkillLevelUpMaterialSlot : MonoBehaviour 
{
	public UISprite		m_sprMaterial;
	public UISprite		m_sprCountBg;
	public UISprite		m_sprMaterialNotExist;

	public UILabel		m_lblCount;

	ItemBase			m_cItemBase;



	/// <summary>
	/// Returns the cell to its empty look: count background hidden, "no material" marker shown,
	/// icon and count text cleared.
	/// </summary>
	public void Init()
	{
		m_sprCountBg.gameObject.SetActive( false );
		m_sprMaterialNotExist.gameObject.SetActive( true );

		m_sprMaterial.spriteName = string.Empty;
		m_lblCount.text = string.Empty;
	}

	/// <summary>
	/// Resets the cell first, then fills it for _cItem, so reusing a cell never keeps old state.
	/// </summary>
	public void SetMaterial( ItemBase _cItem, int _nNeedAmount )
	{
		Init();

		m_cItemBase = _cItem;

		m_sprCountBg.gameObject.SetActive( true );
		m_sprMaterialNotExist.gameObject.SetActive( false );

		// Counts owned items by the item's UID in the inventory manager.
		int nItemCnt = BaseListManager< InvenItemManager, InvenItemInfo, long >.getInstance().GetItemCountWithUID( _cItem.m_nUID );

		// Green when the owned count covers the need, otherwise red. For example, 3 owned and 5
		// needed shows a red "3/5".
		m_lblCount.color = ( nItemCnt >= _nNeedAmount ) ? Color.green : Color.red;
		m_lblCount.text = string.Format( "{0}/{1}", nItemCnt.ToString(), _nNeedAmount.ToString() );

		Common.Util.SetAtlasImg( ref m_sprMaterial, _cItem.getResPath( 9 ), _cItem.getResPath( 10 ) );		
	}



	/// <summary>
	/// Ignores taps until SetMaterial has stored an item. Then it plays a sound and shows the
	/// common item-slot popup with the lock button set.
	/// </summary>
	void OnClick()
	{
		if( null == m_cItemBase )
			return;

		sAudioManager.getInstance().EffectSoundPlay( "SND_ITEM_INFOR", true );

		UI_Manager.Instance.OpenView( eUI_InstanceType.EUI_POPUP_COMMON );

		UIPopup_Common cScript = UI_Manager.Instance.GetUI_Script<UIPopup_Common>( eUI_InstanceType.EUI_POPUP_COMMON );
		
		if( null != cScript )
		{			
			UIPopup_ItemSlot_1 cItemPop = ( UIPopup_ItemSlot_1 )cScript.ShowPopup( UIPopup_Common.ePopupType.PT_ITEMSLOT_1 );

			if( null != cItemPop )
			{
				cItemPop.SetInfo( m_cItemBase );
				cItemPop.SetLockButton();
			}
		}
	}
}

/// <summary>
/// Popup that shows one skill's current and next level and handles the level-up request and its
/// effects.
/// </summary>
public class UISkillLevelUpPop : MonoBehaviour 
{	
	public UISprite				m_sprSkillImg;
	public UISprite				m_sprCost;
	public UISprite				m_sprLevelUpBtnBg;

	public UISprite				m_sprLevelUpBright;
	public UISprite				m_sprLevelUpArrow;

	public UILabel 				m_lblSkillLv;
	public UILabel 				m_lblSkillName;

	public UILabel				m_lblCurrentLevel;
	public UILabel				m_lblCurrentLevel_Desc;
	public UILabel				m_lblNextLevel;
	public UILabel				m_lblNextLevel_Desc;
	public UILabel				m_lblCost;
	public UILabel				m_lblLevelUp;

	public BoxCollider			m_coLevelUpBtn;

	public GameObject			m_gObjMaterial;
	public UISkillLevelUpMaterialSlot[]	m_cMaterialArr;

	SkillInfo					m_cSkillInfo;
	InvenItemInfo				m_cItemInfo;

	/// <summary>
	/// Cost type and amount are kept from the last SetSkillInfo, so the analytics event after a
	/// level-up can report them.
	/// </summary>
	COMMONTYPE.eCOSTTYPE		m_eCostType;
	int							m_nCost;
	/// <summary>
	/// A value of zero means the arrow pulse in Update is idle; BrightSlot sets it to 0.01 to start
	/// the pulse.
	/// </summary>
	float						fElapseTime;
	/// <summary>
	/// Counts how many times fElapseTime has gone past 1 during one arrow pulse.
	/// </summary>
	int							m_nCount;

	/// <summary>
	/// Selects which hero-manage info popup is refreshed on success and reset on close.
	/// </summary>
	[HideInInspector]
	public bool					m_bOpenRight;


	/// <summary>
	/// Hides the material row, empties every slot and the level texts, and hides the level-up
	/// button, bright sprite and arrow. If the skill is at max level, they stay hidden.
	/// </summary>
	void Init()
	{		
		m_gObjMaterial.SetActive( false );

		for( int i=0; i<m_cMaterialArr.Length; ++i )
			m_cMaterialArr[ i ].Init();

		m_lblCurrentLevel_Desc.text = string.Empty;
		m_lblNextLevel.text = string.Empty;
		m_lblNextLevel_Desc.text = string.Empty;
		m_lblLevelUp.transform.parent.gameObject.SetActive( false );
		m_sprLevelUpBright.enabled = false;
		m_sprLevelUpArrow.gameObject.SetActive( false );
	}

	///////////////////////////////////////
	// public
	// 팝업을 출력한다.
	///////////////////////////////////////
	public void OnOpen()
	{
		gameObject.SetActive( true );

		// Log Analytics
		SingletonTemplate<GoogleAnalyticsManager>.Instance.LogScreen( "업그레이드_팝업" );
	}

	public void SetSkillInfo( SkillInfo _cSkillInfo, InvenItemInfo _cItemInfo )
	{
		Init();

		m_cSkillInfo = _cSkillInfo;		
		m_cItemInfo = _cItemInfo;
		
		// Active skills take their max level from the item's ItemBase and fall back to 0 if it is
		// missing; passive skills use the skill's own max level.
		int nMaxSkllLevel = 0;
		if( m_cSkillInfo.isActiveSkill() )
		{
			ItemBase cItemBase = ItemManager.getInstance().getItem<ItemBase>( m_cItemInfo.m_nUID );

			if( null != cItemBase )
				nMaxSkllLevel = cItemBase.m_nSkillMaxLevel;
		}
		else
		{			
			nMaxSkllLevel = m_cSkillInfo.m_shMaxLevel;
		}

		m_lblSkillLv.text =	string.Format( "Lv.{0}", m_cSkillInfo.m_shLevel );		
		m_lblSkillName.text = _cSkillInfo.m_strName;
		m_lblCurrentLevel.text = string.Format( "Lv.{0}", m_cSkillInfo.m_shLevel );
		m_lblCurrentLevel_Desc.text = m_cSkillInfo.GetSkillDescription( m_cSkillInfo.m_shLevel );	
		Common.Util.SetAtlasImg( ref m_sprSkillImg, _cSkillInfo.getResPath( 8 ), _cSkillInfo.getResPath( 9 ) );
		
		// At or above max level, the next-level text shows the SKILL_LEVEL_UP string instead, and
		// no cost or materials are shown.
		if( m_cSkillInfo.m_shLevel >= nMaxSkllLevel )
		{
			m_lblNextLevel_Desc.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("SKILL_LEVEL_UP");
		}
		else
		{
			m_lblNextLevel.text = string.Format( "Lv.{0}", m_cSkillInfo.m_shLevel + 1 );
			m_lblNextLevel_Desc.text = _cSkillInfo.GetSkillDescription( (short)( m_cSkillInfo.m_shLevel + 1 ) );

			SkillLevelUpInfo cLevelUpInfo = _cSkillInfo.GetSkillLevelUpInfo();

			if( null != cLevelUpInfo )
			{
				if( null != cLevelUpInfo.m_nMaterialUIDList )
				{
					m_gObjMaterial.SetActive( true );					
					// Material i goes into slot i, so m_cMaterialArr needs at least as many slots
					// as the UID list. Missing items leave their slot empty.
					for( int i=0; i<cLevelUpInfo.m_nMaterialUIDList.Length; ++i )
					{
						ItemBase cItemBase = ItemManager.getInstance().getItem<ItemBase>( cLevelUpInfo.m_nMaterialUIDList[ i ] );

						if( null != cItemBase )
							m_cMaterialArr[ i ].SetMaterial( cItemBase, cLevelUpInfo.getMaterialAmount( i ) );
					}
				}

				// The cost check sets the button sprite, the cost and label colours, and whether
				// the button's collider is enabled, so the button cannot be clicked while the
				// player cannot pay.
				bool bCostEnough = Common.Util.IsCostEnough( cLevelUpInfo.m_eCostType, cLevelUpInfo.m_nCost );

				m_lblLevelUp.transform.parent.gameObject.SetActive( true );

				m_nCost = cLevelUpInfo.m_nCost;
				m_eCostType = cLevelUpInfo.m_eCostType;

				Common.Util.SetCostTypeAtlasImg( ref m_sprCost, cLevelUpInfo.m_eCostType );
				m_lblCost.text = string.Format( "x{0}", cLevelUpInfo.m_nCost.ToString() );				
				m_sprLevelUpBtnBg.spriteName = bCostEnough ? "menu_tx-nbt48_ok" : "nbt48_close_spot";				
				m_lblCost.color = bCostEnough ? Color.white : Color.red;
				m_lblLevelUp.color = bCostEnough ? new Color( 0.992156862745098f, 0.9254902f, 0.741176470588235f, 1f ) : new Color( 0.443137254902f, 0.27843137254902f, 0.176470588235f, 1f );				
				m_coLevelUpBtn.enabled = bCostEnough;
			}			
		}				
	}

	void OnLevelUp( GameObject _gObjsender )
	{
		RequestSkillLevelUP();
	}

	/// <summary>
	/// Registers the success callback before sending, so the reply for this packet type goes to
	/// SuccessSkillLevelUP.
	/// </summary>
	public void RequestSkillLevelUP()
	{
		NetworkInstance.Instance.setSuccessDelegate( NetWorkType.PACKET_STYPE.ITEMSERVICE.ITEM_SKILL_ABILITY_UP_REQ, SuccessSkillLevelUP );
		NetworkInstance.Instance.sendPacket( NetWorkType.PACKET_STYPE.ITEMSERVICE.ITEM_SKILL_ABILITY_UP_REQ, m_cItemInfo.m_lSequence, m_cSkillInfo.m_nUID );
	}

	/// <summary>
	/// Stops when the first argument is missing or is not an InvenItemInfo.
	/// </summary>
	void SuccessSkillLevelUP( params object[] _arglist )
	{
		if( null == _arglist[ 0 ] )
			return;

		InvenItemInfo cItem = _arglist[ 0 ] as InvenItemInfo;

		if( null == cItem )
			return;

		// Stops if the hero-manage UI is not available. Otherwise, for an equipped item, a passive
		// skill recomputes the hero's equip abilities and battle power, and an active skill
		// refreshes the parts view's active-skill info.
		InvenHeroInfo cHeroInfo = InvenHeroManager.getInstance().getValueWithKey( cItem.cItem.characterCode );
		UIHeroManage cUIHeroManage = UI_Manager.Instance.GetUI_Script< UIHeroManage >( eUI_InstanceType.EUI_HERO_MANAGE );

		if( null == cUIHeroManage )
			return;

		if( null != cHeroInfo )
		{
			if( cItem.m_bIsEquip )
			{
				if( m_cSkillInfo.isPassiveSkill() )
				{
					bool bRet = cHeroInfo.calcEquipItemAbillity();

					if( null != cUIHeroManage.m_cPartsView )
						cUIHeroManage.m_cPartsView.RefreshBattlePower();
				}
				else
				{
					if( null != cUIHeroManage.m_cPartsView )
						cUIHeroManage.m_cPartsView.SetActiveSkillInfo( cItem );
				}
			}
		}

		// Reopens the item info as an inventory item or an equipped item, depending on
		// m_bOpenRight.
		if( m_bOpenRight )
		{
			cUIHeroManage.ShowItemInfo( m_cItemInfo.m_lSequence, UIEquipmentInfoPop.eItemInfoPopType.IIPT_INVEN_ITEM, true );
		}
		else
		{
			cUIHeroManage.ShowItemInfo( m_cItemInfo.m_lSequence, UIEquipmentInfoPop.eItemInfoPopType.IIPT_EQUIP_ITEM, true );
		}		

		// The level is raised here, on the local skill, before SetSkillInfo runs again, so the
		// popup shows the new level and the next cost.
		++m_cSkillInfo.m_shLevel;

		SetSkillInfo( m_cSkillInfo, m_cItemInfo );
		cUIHeroManage.m_cEquipmentInfoPop_Equip.m_cAvatarSkill_Info.SkillLevelUpBright();

		/* 광고 측정. */
		SingletonTemplate<GoogleAnalyticsManager>.Instance.LogEvent(
			"레벨업",															// 대분류.
			string.Format ("레벨업_{0}",m_eCostType),						// 소분류
			string.Empty,
			m_nCost,																// 가격 (액수)
			true 																// 유료 / 무료 여부.
		);

		// Cancels any running fade first, so repeated level-ups don't stack fades. Each BrightSlot
		// call lowers alpha by 0.01, so a full fade from 1 takes 100 calls.
		CancelInvoke( "BrightSlot" );
		InvokeRepeating( "BrightSlot", 0.5f, 0.005f );
		Invoke( "LevelUpSound", 1.0f );
		m_sprLevelUpBright.enabled = true;
		m_sprLevelUpBright.alpha = 1.0f;		
	}

	/// <summary>
	/// Once the bright sprite has faded out, it hides the sprite and resets the arrow to full alpha
	/// and unit scale. It also sets fElapseTime to 0.01 and m_nCount to 0, which starts the pulse
	/// in Update.
	/// </summary>
	void BrightSlot()
	{
		m_sprLevelUpBright.alpha -= 0.01f;

		if( m_sprLevelUpBright.alpha <= 0 )
		{
			m_sprLevelUpBright.enabled = false;
			CancelInvoke( "BrightSlot" );			
			m_sprLevelUpArrow.gameObject.SetActive( true );
			m_sprLevelUpArrow.alpha = 1.0f;		
			fElapseTime = 0.01f;
			m_sprLevelUpArrow.transform.localScale = Vector3.one;
			m_nCount = 0;
		}
	}

	void LevelUpSound()
	{
		sAudioManager.getInstance().EffectSoundPlay( "SND_PLAYER_HP_UP", true );		
	}

	/// <summary>
	/// While fElapseTime is nonzero, it advances by 1.3 per second and scales the arrow with
	/// Ease.easeOutElastic. The first pass beyond 1 resets the time to 0.01, for a second bounce.
	/// On the second pass, alpha becomes 2 − fElapseTime and fades to 0 in about 0.77 s. Then
	/// fElapseTime is set to 0 and the arrow is hidden.
	/// </summary>
	void Update()
	{
		if( fElapseTime != 0 )
		{
			fElapseTime += Time.deltaTime * 1.3f;

			if( fElapseTime > 1.0f )
			{
				++m_nCount;

				if( 1 < m_nCount )
				{
					m_sprLevelUpArrow.alpha = 2.0f - fElapseTime;

					if( m_sprLevelUpArrow.alpha <= 0 )
					{
						fElapseTime = 0;
						m_sprLevelUpArrow.gameObject.SetActive( false );
					}
				}
				else
				{
					fElapseTime = 0.01f;
				}
			}

			float fX = Ease.easeOutElastic( 1.0f, 1.3f, fElapseTime );
			float fY = Ease.easeOutElastic( 1.0f, 1.3f, fElapseTime );
			
			m_sprLevelUpArrow.transform.localScale = new Vector3( fX, fY, 1.0f );
		}
	}

	/// <summary>
	/// Hides the popup. If the hero-manage UI exists, it resets the skill toggle on the equip popup
	/// when m_bOpenRight is set, and on the possessed popup otherwise.
	/// </summary>
	public void OnClose()
	{
		gameObject.SetActive( false );

		UIHeroManage cScript = UI_Manager.Instance.GetUI_Script< UIHeroManage >( eUI_InstanceType.EUI_HERO_MANAGE );

		if( null == cScript )
			return;

		if( m_bOpenRight )
		{
			cScript.m_cEquipmentInfoPop_Equip.m_cAvatarSkill_Info.InitSkillToggle();
		}
		else
		{
			cScript.m_cEquipmentInfoPop_Possessed.m_cAvatarSkill_Info.InitSkillToggle();
		}
	}
}
