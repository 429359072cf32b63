/*
 * Fills a hero stat panel from inventory hero data, switches between that panel and an arena
 * record panel, and handles closing and hiding. SetHeroInfo looks up an inventory hero, stores its
 * HeroInfo in m_cHeroInfo and calls Refresh. Refresh reads the basic and final value of each stat
 * and turns each pair into NGUI color-coded text through GetUIText. The detail toggle decides
 * whether GetUIText adds the bonus in parentheses, so OnShowDetail reruns Refresh when the toggle
 * flips. Refresh and ShowBasicInfo both depend on m_cHeroInfo, which stays null until a
 * SetHeroInfo call succeeds.
 */
using UnityEngine;

public class UIHeroInfoPop : MonoBehaviour
{
	/// <summary>
	/// Chooses the color of a value in GetUIText: TOP and MID rows draw white, and BOT rows draw
	/// m_colInfoValue_Detail.
	/// </summary>
	public enum eInfoPosType
	{
		TOP	= 0,
		MID	= 1,
		BOT	= 2
	}

    /// <summary>
    /// Its value is read on every GetUIText call, so flipping it changes text only after Refresh
    /// runs again. Show(true) resets it to false.
    /// </summary>
    public UIToggle				m_tgBtnDetail;
	
	public UILabel				m_lblCharLevel;						// 레벨
	public UILabel 				m_lblCharName;						// 이름
	
	public UILabel				m_lblHealth_Value;					// 생명력
	
	public UILabel				m_lblP_Attack_Value;				// 물리 공격력
	public UILabel				m_lblP_Defense_Value;				// 물리 방어력
	
	public UILabel				m_lblM_Attack_Value;				// 마법 공격력
	public UILabel				m_lblM_Defense_Value;				// 마법 방어력
	
	public UILabel				m_lblStrength_Value;				// 힘
	public UILabel				m_lblIntelligence_Value;			// 지능
	public UILabel				m_lblDexterity_Value;				// 민첩
	public UILabel				m_lblConstitution_Value;			// 체력
	
	public UILabel				m_lblMoveSpd_Value;					// 이동속도
	public UILabel 				m_lblAttackSpd_Value;				// 공격속도
	public UILabel				m_lblCriticalRate_Value;			// 치명타 확률
	public UILabel				m_lblCriticalDamage_Value;			// 치명타 데미지
	public UILabel				m_lblEvade_Value;					// 회피
	public UILabel				m_lblShieldRate_Value;				// 실드 블록 확률
	public UILabel				m_lbl_P_DefIgnore_Value;			// 물리 방어 무시
	public UILabel				m_lbl_M_DefIgnore_Value;			// 마법 방어 무시
	public UILabel				m_lblHealthSteal_Value;				// 생명력 흡수
	/// <summary>
	/// The scroll view and grid are re-laid-out at the end of Refresh, because label widths change
	/// with the text.
	/// </summary>
	public UIScrollView			m_scHeroOptionInfos;
	public UIGrid				m_grHeroOptionInfos;


	//
	// Fields
	//
	Color m_colInfoValue_Detail	= new Color (255f/255f, 220f/255f, 149f/255f);		// UIText 옵션 수치 색깔 (방어구 티어 버전)
	/// <summary>
	/// Color of the bonus number that sits inside parentheses. It is used only when the detail
	/// toggle is on.
	/// </summary>
	Color m_colAddValue			= new Color (0f/255f, 255f/255f, 85f/255f);			// UIText 옵션 추가 수치 색깔 (초록색)

	/// <summary>
	/// Set only by SetHeroInfo(InvenHeroInfo, bool). Refresh dereferences it without a null check,
	/// and ShowBasicInfo returns early while it is null.
	/// </summary>
	HeroInfo m_cHeroInfo = null;													// 히어로 정보

	/// <summary>
	/// Assigned by SetHeroInfo(int, bool) as the inverse of _bIsMine, then passed on to the
	/// overload.
	/// </summary>
	bool m_bIsAnotherHero = false;

	/// <summary>
	/// Shown or hidden in OnEnable, depending on which UI instance is current.
	/// </summary>
	public GameObject 	m_gObjCloseButton;

	/// <summary>
	/// m_gObjDetailInfo and m_gObjArenaInfo are always toggled as a pair, so exactly one of the two
	/// is shown after SetArenaInfo or OnClose.
	/// </summary>
	public GameObject	m_gObjDetailInfo;
	public GameObject 	m_gObjArenaInfo;
	public UILabel		m_lblArena_Rank_Value;
	public UILabel		m_lblArena_Record_Value;
	public UILabel		m_lblArena_Rate_Value;
	public UILabel		m_lblArena_BestRecord_Value;
	
	
	/// <summary>
	/// Deactivates the object at load, so the popup starts hidden until Show(true) activates it.
	/// </summary>
	void Awake ()
	{
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Runs on every activation. While the other-hero instance is current the close button is
	/// hidden; in every other case it is shown.
	/// </summary>
	void OnEnable()
	{
		if(UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_ANOTHER_HEROINFO)
		{
			m_gObjCloseButton.gameObject.SetActive(false);
		}else
		{
			m_gObjCloseButton.gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Blanks the name, the level and every stat label. It leaves the arena labels and m_cHeroInfo
	/// untouched.
	/// </summary>
	public void Init()
	{
		m_lblCharName.text			= string.Empty;
		m_lblCharLevel.text			= string.Empty;
		
		m_lblHealth_Value.text		= string.Empty;
		
		m_lblP_Attack_Value.text	= string.Empty;
		m_lblP_Defense_Value.text 	= string.Empty;
		
		m_lblM_Attack_Value.text	= string.Empty;
		m_lblM_Defense_Value.text	= string.Empty;
		
		m_lblStrength_Value.text	= string.Empty;
		m_lblIntelligence_Value.text 	= string.Empty;
		m_lblDexterity_Value.text	= string.Empty;
		m_lblConstitution_Value.text	= string.Empty;
		
		m_lblMoveSpd_Value.text		= string.Empty;
		m_lblAttackSpd_Value.text	= string.Empty;
		m_lblCriticalRate_Value.text	= string.Empty;
		m_lblCriticalDamage_Value.text	= string.Empty;
		m_lblEvade_Value.text		= string.Empty;
		m_lblShieldRate_Value.text	= string.Empty;
		m_lbl_P_DefIgnore_Value.text	= string.Empty;
		m_lbl_M_DefIgnore_Value.text	= string.Empty;
		m_lblHealthSteal_Value.text	= string.Empty;
	}

	//<아레나 정보 > ---------------------------------
	public void SetArenaInfo( ArenaInfo _info, int _nArenaScore)
	{
		// A null arena info means there is no arena data, so the stat panel is shown in its place
		// and no arena label is written.
		if (_info == null) 
		{
			m_gObjArenaInfo.SetActive( false );
			m_gObjDetailInfo.SetActive( true );
			return;
		}
		// 아레나 정보
		m_gObjArenaInfo.SetActive( true );
		// The stat panel is hidden while arena data is shown.
		m_gObjDetailInfo.SetActive( false );
		
		// The win and loss counts are cast to float before the division. For example, 3 wins and 1
		// loss gives 3 / 4 * 100 = 75.
		float rate = (float)_info.rateWin / (float)(_info.rateWin + _info.rateLose) * 100.0f;
		// With no games played the result is 0 / 0, which is NaN in float math, so it is shown as
		// 0 instead.
		if (float.IsNaN (rate)) {
			rate = 0;		
		}
		
		// 레이팅 점수 : _nArenaScore
		m_lblArena_Rank_Value.text			= string.Format( "점수 : {0}", _nArenaScore);
		// 전적 : _info.rateWin / _info.rateLose
		m_lblArena_Record_Value.text		= string.Format( "승리 : {0} / 패배 : {1}", _info.rateWin, _info.rateLose);
		// 승률 : (rand)%
		m_lblArena_Rate_Value.text			= string.Format( "승률 : {0}%", rate);
		// 최대 연승 : _info.successive(int)
		m_lblArena_BestRecord_Value.text	= string.Format( "점수 : {0}", _info.successive);
	}
	//< 아레나 정보 >
	
	public void SetHeroInfo(int _nUID, bool _bIsMine = true)
	{
		// Looks the hero up by UID in one of two lists: the player's own heroes or another
		// player's heroes, chosen by _bIsMine.
		InvenHeroInfo cInvenHeroInfo;
		
		if(_bIsMine)
		{
			cInvenHeroInfo = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey ((long)_nUID);
		}else
		{
			cInvenHeroInfo = BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey ((long)_nUID);			
		}
		
		// Returns silently, with no label changed, when the UID is not found or the entry has a
		// code of 0 or less.
		if(cInvenHeroInfo == null) return;
		if(cInvenHeroInfo.code <= 0) return;
		
		HeroInfo cHeroInfo = cInvenHeroInfo.getHeroInfo();

		if( cHeroInfo != null )
		{
			// The hero counts as "another" hero exactly when it was not looked up in the player's
			// own list.
			m_bIsAnotherHero = !_bIsMine;
			SetHeroInfo( cInvenHeroInfo, m_bIsAnotherHero );
		}
	}
	
	/// <summary>
	/// Builds NGUI markup for one stat. [rrggbb] tags set colors, [454545] draws the percent sign
	/// in gray, and [ffffff] draws the parentheses in white. _bInteger truncates by an int cast,
	/// and _bViewPercent multiplies by 100 and appends the percent sign.
	/// </summary>
	public string GetUIText( float _fOriginValue , float _fAddedValue, eInfoPosType _eInfoPosType, bool _bInteger = true, bool _bViewPercent = false )
	{
		string strTextString = string.Empty;
		Color colInfoValue = Color.white;
		// The switch covers all three enum values. White is also the initial value, so an unlisted
		// value would fall back to white.
		switch(_eInfoPosType)
		{
			case eInfoPosType.TOP:
			case eInfoPosType.MID:
				colInfoValue = Color.white;
				break;
			case eInfoPosType.BOT:
				colInfoValue = m_colInfoValue_Detail;
				break;
		}
		
		// Integer mode truncates toward zero, not rounds. For example, a total of 12.9 prints as
		// 12, and a percent of 0.153 prints as (int)15.3 = 15.
		if(_bInteger)
		{
			if(_bViewPercent)
			{
				// With the toggle on, the bonus follows the total as "(+bonus)" or "(-bonus)",
				// chosen by the sign of _fAddedValue.
				if(m_tgBtnDetail.value)
				{
					// A bonus of exactly zero takes the "+" branch.
					if( _fAddedValue >= 0f )
					{
					    strTextString = string.Format( "[{0}]{1}[454545]℅ [ffffff](+[{2}]{3}℅[ffffff])[454545]",
					                     NGUIText.EncodeColor(colInfoValue), ( int )( _fOriginValue * 100f ),
					                     NGUIText.EncodeColor(m_colAddValue), ( int )( _fAddedValue * 100f ));
					}else
					{
					    strTextString = string.Format( "[{0}]{1}[454545]℅ [ffffff](-[{2}]{3}℅[ffffff])[454545]",
					                     NGUIText.EncodeColor(colInfoValue), ( int )( _fOriginValue * 100f ),
					                     NGUIText.EncodeColor(m_colAddValue), ( int )( _fAddedValue * 100f ));
					}	
				}else
				{
					// With the toggle off, only the total is shown; both sign branches build the
					// same string.
					if( _fAddedValue >= 0f )
					{
					    strTextString = string.Format("[{0}]{1}[454545]℅",
					                    NGUIText.EncodeColor(colInfoValue), ( int )( _fOriginValue * 100f ) );
					}else
					{
					    strTextString = string.Format("[{0}]{1}[454545]℅",
					                    NGUIText.EncodeColor(colInfoValue), ( int )( _fOriginValue * 100f ) );
					}
				}
			}else
			{
				// Whole-number form without a percent sign, used by the TOP and MID rows and by
				// attack speed.
				if(m_tgBtnDetail.value)
				{	
					if( _fAddedValue >= 0f )
					{
					    strTextString = string.Format( "[{0}]{1}[ffffff](+[{2}]{3}[ffffff])",
				                         NGUIText.EncodeColor(colInfoValue), ( int )_fOriginValue, 
					                     NGUIText.EncodeColor(m_colAddValue), ( int )_fAddedValue );
					}else
					{
					    strTextString = string.Format( "[{0}]{1}[ffffff](-[{2}]{3}[ffffff])",
				                         NGUIText.EncodeColor(colInfoValue), ( int )_fOriginValue, 
					                     NGUIText.EncodeColor(m_colAddValue), ( int )_fAddedValue );
					}
				}else
				{
					if( _fAddedValue >= 0f )
					{
					    strTextString = string.Format( "[{0}]{1}",
				                          NGUIText.EncodeColor(colInfoValue), ( int )_fOriginValue );
					}else
					{
					    strTextString = string.Format( "[{0}]{1}",
				                          NGUIText.EncodeColor(colInfoValue), ( int )_fOriginValue );
					}
				}
			}
		}else
		{
			// Float mode writes the value through the default float formatting of string.Format.
			// Refresh always pairs it with ConvertPercentValueCut, so a value of 0.123 shows as
			// 12.3.
			if(_bViewPercent)
			{
				if(m_tgBtnDetail.value)
				{
					if( _fAddedValue >= 0f )
					{
					    strTextString = string.Format( "[{0}]{1}[454545]℅ [ffffff](+[{2}]{3}℅[ffffff])[454545]",
					                     NGUIText.EncodeColor(colInfoValue), ( _fOriginValue * 100f ),
					                     NGUIText.EncodeColor(m_colAddValue), ( _fAddedValue * 100f ));
					}else
					{
					    strTextString = string.Format( "[{0}]{1}[454545]℅ [ffffff](-[{2}]{3}℅[ffffff])[454545]",
					                     NGUIText.EncodeColor(colInfoValue), ( _fOriginValue * 100f ),
					                     NGUIText.EncodeColor(m_colAddValue), ( _fAddedValue * 100f ));
					}	
				}else
				{
					if( _fAddedValue >= 0f )
					{
					    strTextString = string.Format("[{0}]{1}[454545]℅",
					                    NGUIText.EncodeColor(colInfoValue), ( _fOriginValue * 100f ) );
					}else
					{
					    strTextString = string.Format("[{0}]{1}[454545]℅",
					                    NGUIText.EncodeColor(colInfoValue), ( _fOriginValue * 100f ) );
					}
				}
			}else
			{
				// Float mode without a percent sign. No call in Refresh reaches this branch.
				if(m_tgBtnDetail.value)
				{	
					if( _fAddedValue >= 0f )
					{
					    strTextString = string.Format( "[{0}]{1}[ffffff](+[{2}]{3}[ffffff])",
				                         NGUIText.EncodeColor(colInfoValue), _fOriginValue, 
					                     NGUIText.EncodeColor(m_colAddValue), _fAddedValue );
					}else
					{
					    strTextString = string.Format( "[{0}]{1}[ffffff](-[{2}]{3}[ffffff])",
				                         NGUIText.EncodeColor(colInfoValue), _fOriginValue, 
					                     NGUIText.EncodeColor(m_colAddValue), _fAddedValue );
					}
				}else
				{
					if( _fAddedValue >= 0f )
					{
					    strTextString = string.Format( "[{0}]{1}",
				                          NGUIText.EncodeColor(colInfoValue), _fOriginValue );
					}else
					{
					    strTextString = string.Format( "[{0}]{1}",
				                          NGUIText.EncodeColor(colInfoValue), _fOriginValue );
					}
				}
			}
		}
		
		return strTextString;
	}
	/// <summary>
	/// Stores the hero, writes the name and level, and then fills every stat label through Refresh.
	/// A null inventory hero or a null HeroInfo leaves the previous state in place.
	/// </summary>
	public void SetHeroInfo( InvenHeroInfo cInvenHeroInfo, bool _bAnother = false )
	{
		if(cInvenHeroInfo == null)
		{
			return;
		}
		
		m_cHeroInfo = cInvenHeroInfo.getHeroInfo();
		
		if(m_cHeroInfo == null ) return;
		
		// The HeroInfo flag is only ever set to true here, never cleared.
		if( _bAnother ) m_cHeroInfo.m_bIsAnotherHero = true;
		
		m_lblCharName.text = m_cHeroInfo.m_strName;
		m_lblCharLevel.text = cInvenHeroInfo.level.ToString();
		
		// Refresh runs last because it reads m_cHeroInfo, which the lines above have just
		// assigned.
		Refresh();
	}
	
	/// <summary>
	/// For each stat, the bonus is computed as the final stat from the inventory hero minus the
	/// basic stat of the hero, and GetUIText is called with the final value as the total. Call this
	/// only after SetHeroInfo has set m_cHeroInfo.
	/// </summary>
	public void Refresh()
	{	
		// Only this variable is used to read the attack type; it refers to the same object as
		// m_cHeroInfo.
		CharacterBase cCharacterInfo = m_cHeroInfo;
		
		// 생명력
		float fBaseValue = m_cHeroInfo.getBasicStat(ITEMTYPE.eOPTION.HEALTH_POINT);
		float fFinalValue = m_cHeroInfo.getInvenHeroInfo().getFinalStat(ITEMTYPE.eOPTION.HEALTH_POINT);
		// For example, a basic health of 500 and a final health of 620 give a bonus of 120; with
		// the detail toggle on, the label reads 620 (+120).
		float fAddValue = fFinalValue - fBaseValue;
		m_lblHealth_Value.text = GetUIText( fFinalValue, fAddValue, eInfoPosType.TOP );
		// 물리 공격력 ---------------------------------------------------------------------------------------------------------------------------
		float fBaseMinPhyValue = m_cHeroInfo.getInvenHeroInfo().getFinalStat( ITEMTYPE.eOPTION.PHYSICAL_POWER_MIN ) - m_cHeroInfo.getBasicStat( ITEMTYPE.eOPTION.PHYSICAL_POWER_MIN );
		// Despite its name, fBaseMinPhyValue / fBaseMaxPhyValue hold the bonus (final minus
		// basic). Weapon scaling is added to them below.
		float fBaseMaxPhyValue = m_cHeroInfo.getInvenHeroInfo().getFinalStat( ITEMTYPE.eOPTION.PHYSICAL_POWER_MAX ) - m_cHeroInfo.getBasicStat( ITEMTYPE.eOPTION.PHYSICAL_POWER_MAX );
		
		// The same per-weapon percentage is applied to both the min and the max of the range.
		float fOption_WeaponPhysicalPowerPer = m_cHeroInfo.getInvenHeroInfo().getFinalStat( ITEMTYPE.eOPTION.WEAPON_PHYSICAL_POWER_PER );		
		float fOption_WeaponPhysicalPowerPer_Min = fOption_WeaponPhysicalPowerPer;
		float fOption_WeaponPhysicalPowerPer_Max = fOption_WeaponPhysicalPowerPer;
		
		float fRightWeaponMinValue = 0f;
		float fRightWeaponMaxValue = 0f;
		float fLeftWeaponMinValue = 0f;
		float fLeftWeaponMaxValue = 0f;
		
		// A missing right-hand or left-hand item leaves its min and max at 0, so that hand adds
		// nothing to the weapon scaling.
		InvenItemInfo cItemInfo = m_cHeroInfo.getInvenHeroInfo().getEquipItemInfo( EQUIPMENTTYPE.eEQUIP.RIGHT_HAND );
		
		if( cItemInfo != null )
		{
			fRightWeaponMinValue = cItemInfo.m_cTotalOptionAbillity.getStatValue( ITEMTYPE.eOPTION.PHYSICAL_POWER_MIN );
			fRightWeaponMaxValue = cItemInfo.m_cTotalOptionAbillity.getStatValue( ITEMTYPE.eOPTION.PHYSICAL_POWER_MAX );
		}
		
		cItemInfo = m_cHeroInfo.getInvenHeroInfo().getEquipItemInfo( EQUIPMENTTYPE.eEQUIP.LEFT_HAND );	
		
		if( cItemInfo != null )
		{
			fLeftWeaponMinValue = cItemInfo.m_cTotalOptionAbillity.getStatValue( ITEMTYPE.eOPTION.PHYSICAL_POWER_MIN );
			fLeftWeaponMaxValue = cItemInfo.m_cTotalOptionAbillity.getStatValue( ITEMTYPE.eOPTION.PHYSICAL_POWER_MAX );
		}
		
		// The option is in tenths of a percent. For example, weapons with 50 + 30 minimum power
		// and an option of 100 add 80 * 100 / 1000 = 8 to the minimum bonus.
		fBaseMinPhyValue += ( fRightWeaponMinValue + fLeftWeaponMinValue ) * ( fOption_WeaponPhysicalPowerPer_Min / 1000f );
		fBaseMaxPhyValue += ( fRightWeaponMaxValue + fLeftWeaponMaxValue ) * ( fOption_WeaponPhysicalPowerPer_Max / 1000f );
		
		// The shown total is the basic stat plus the full bonus, weapon scaling included, so it
		// can exceed getFinalStat for that stat.
		m_lblP_Attack_Value.text = string.Format("{0} ~ {1}",
		                                         GetUIText( m_cHeroInfo.getBasicStat( ITEMTYPE.eOPTION.PHYSICAL_POWER_MIN ) + fBaseMinPhyValue,
	                                         									 fBaseMinPhyValue, eInfoPosType.TOP ),
		                                         GetUIText( m_cHeroInfo.getBasicStat( ITEMTYPE.eOPTION.PHYSICAL_POWER_MAX ) + fBaseMaxPhyValue,
	                                         									 fBaseMaxPhyValue, eInfoPosType.TOP));
		// 물리 방어력 -------------------------------------------------------------------------------------------------------------------------
		fBaseValue = m_cHeroInfo.getBasicStat( ITEMTYPE.eOPTION.PHYSICAL_DEFENSE );
		fFinalValue = m_cHeroInfo.getInvenHeroInfo().getFinalStat( ITEMTYPE.eOPTION.PHYSICAL_DEFENSE );
		fAddValue = fFinalValue - fBaseValue;
		m_lblP_Defense_Value.text = GetUIText( fFinalValue, fAddValue, eInfoPosType.TOP );
		// 마법 공격력 --------------------------------------------------------------------------------------------------------------------------
		fBaseMinPhyValue = m_cHeroInfo.getInvenHeroInfo().getFinalStat( ITEMTYPE.eOPTION.MAGIC_POWER_MIN ) - m_cHeroInfo.getBasicStat( ITEMTYPE.eOPTION.MAGIC_POWER_MIN );
		// Magic attack reuses the physical bonus variables. It has no weapon scaling step; its
		// bonus is just final minus basic.
		fBaseMaxPhyValue = m_cHeroInfo.getInvenHeroInfo().getFinalStat( ITEMTYPE.eOPTION.MAGIC_POWER_MAX ) - m_cHeroInfo.getBasicStat( ITEMTYPE.eOPTION.MAGIC_POWER_MAX );
		
		m_lblM_Attack_Value.text = string.Format("{0} ~ {1}",
		                                         GetUIText( m_cHeroInfo.getBasicStat( ITEMTYPE.eOPTION.MAGIC_POWER_MIN ) + fBaseMinPhyValue,
	                                         									 fBaseMinPhyValue, eInfoPosType.TOP ),
		                                         GetUIText( m_cHeroInfo.getBasicStat( ITEMTYPE.eOPTION.MAGIC_POWER_MAX ) + fBaseMaxPhyValue,
	                                         									 fBaseMaxPhyValue, eInfoPosType.TOP));
		// 마법 방어력 ----------------------------------------------------------------------------------------------------------------
		fBaseValue = m_cHeroInfo.getBasicStat( ITEMTYPE.eOPTION.MAGIC_DEFENSE );
		fFinalValue = m_cHeroInfo.getInvenHeroInfo().getFinalStat( ITEMTYPE.eOPTION.MAGIC_DEFENSE );
		fAddValue = fFinalValue - fBaseValue;
		m_lblM_Defense_Value.text = GetUIText( fFinalValue, fAddValue, eInfoPosType.TOP );
		// 힘 -----------------------------------------------------------------------------------------------------------------------------------------------------
		fBaseValue = m_cHeroInfo.getBasicStat( ITEMTYPE.eOPTION.STRENGTH );
		fFinalValue = m_cHeroInfo.getInvenHeroInfo().getFinalStat( ITEMTYPE.eOPTION.STRENGTH );
		fAddValue = fFinalValue - fBaseValue;
		m_lblStrength_Value.text = GetUIText( fFinalValue, fAddValue, eInfoPosType.MID );
		// 지능 --------------------------------------------------------------------------------------------------------------------------------
		fBaseValue = m_cHeroInfo.getBasicStat( ITEMTYPE.eOPTION.INTELLIGENCE );
		fFinalValue = m_cHeroInfo.getInvenHeroInfo().getFinalStat( ITEMTYPE.eOPTION.INTELLIGENCE );
		fAddValue = fFinalValue - fBaseValue;
		m_lblIntelligence_Value.text = GetUIText( fFinalValue, fAddValue, eInfoPosType.MID );
		// 민첩 -------------------------------------------------------------------------------------------------------------------------------------
		fBaseValue = m_cHeroInfo.getBasicStat( ITEMTYPE.eOPTION.DEXTERITY );
		fFinalValue = m_cHeroInfo.getInvenHeroInfo().getFinalStat( ITEMTYPE.eOPTION.DEXTERITY );
		fAddValue = fFinalValue - fBaseValue;
		m_lblDexterity_Value.text = GetUIText( fFinalValue, fAddValue, eInfoPosType.MID );
		// 체력 -----------------------------------------------------------------------------------------------------------------------------------
		fBaseValue = m_cHeroInfo.getBasicStat( ITEMTYPE.eOPTION.CONSTITUTION );
		fFinalValue = m_cHeroInfo.getInvenHeroInfo().getFinalStat( ITEMTYPE.eOPTION.CONSTITUTION );
		fAddValue = fFinalValue - fBaseValue;
		m_lblConstitution_Value.text = GetUIText( fFinalValue, fAddValue, eInfoPosType.MID );
		// 이동 속도 ------------------------------------------------------------------------------------------------------------
		fBaseValue = m_cHeroInfo.getBasicStat( ITEMTYPE.eOPTION.MOVE_SPEED );
		fFinalValue = m_cHeroInfo.getInvenHeroInfo().getFinalStat( ITEMTYPE.eOPTION.MOVE_SPEED );
		fAddValue = fFinalValue - fBaseValue;
		m_lblMoveSpd_Value.text = GetUIText( fFinalValue, fAddValue, eInfoPosType.BOT );
		// 공격 속도 --------------------------------------------------------------------------------------------------------------------
		if( cCharacterInfo.m_eAttackType == COMMONTYPE.eATTACK.MELEED )
		{
			// For MELEED heroes, the attack speed label takes the move speed final and basic
			// values read just above, divided by 4.
			m_lblAttackSpd_Value.text = GetUIText( fFinalValue / 4f ,
			                                      ( fFinalValue - fBaseValue )/ 4f, eInfoPosType.BOT, true);
		}else
		{
			// For every other attack type, the label takes the ATTACK_SPEED stat unchanged.
			fBaseValue = m_cHeroInfo.getBasicStat( ITEMTYPE.eOPTION.ATTACK_SPEED );
			fFinalValue = m_cHeroInfo.getInvenHeroInfo().getFinalStat( ITEMTYPE.eOPTION.ATTACK_SPEED );
			fAddValue = fFinalValue - fBaseValue;
			m_lblAttackSpd_Value.text = GetUIText( fFinalValue , fAddValue, eInfoPosType.BOT, true);
		}
		
		// 크리티컬 확률 -------------------------------------------------------------------------------------------
		fBaseValue = m_cHeroInfo.getBasicStat( ITEMTYPE.eOPTION.CRITICAL_PER );
		// Each percent stat has both its basic and final values floored to three decimals before
		// they are subtracted, so the bonus is the difference of the cut values.
		fBaseValue = ConvertPercentValueCut( fBaseValue );
		fFinalValue = m_cHeroInfo.getInvenHeroInfo().getFinalStat( ITEMTYPE.eOPTION.CRITICAL_PER );
		fFinalValue = ConvertPercentValueCut( fFinalValue );
		fAddValue = fFinalValue - fBaseValue;
		
		// These percent rows pass _bInteger false and _bViewPercent true, so a value of 0.123 is
		// shown as 12.3 followed by the percent sign.
		m_lblCriticalRate_Value.text = GetUIText( fFinalValue, fAddValue, eInfoPosType.BOT, false, true );
		// 크리티컬 데미지 -------------------------------------------------------------------------------------
		fBaseValue = m_cHeroInfo.getBasicStat( ITEMTYPE.eOPTION.CRITICAL_DAMAGE_PER );
		fBaseValue = ConvertPercentValueCut( fBaseValue );
		fFinalValue = m_cHeroInfo.getInvenHeroInfo().getFinalStat( ITEMTYPE.eOPTION.CRITICAL_DAMAGE_PER );
		fFinalValue = ConvertPercentValueCut( fFinalValue );
		fAddValue = fFinalValue - fBaseValue;
		
		m_lblCriticalDamage_Value.text = GetUIText( fFinalValue, fAddValue, eInfoPosType.BOT, false, true );
		// 회피--------------------------------------------------------------------------------------
		fBaseValue = m_cHeroInfo.getBasicStat( ITEMTYPE.eOPTION.EVADE_PER );
		fBaseValue = ConvertPercentValueCut( fBaseValue );
		fFinalValue = m_cHeroInfo.getInvenHeroInfo().getFinalStat( ITEMTYPE.eOPTION.EVADE_PER );
		fFinalValue = ConvertPercentValueCut( fFinalValue );
		fAddValue = fFinalValue - fBaseValue;
		
		m_lblEvade_Value.text = GetUIText( fFinalValue, fAddValue, eInfoPosType.BOT, false, true );
		// 실드 블록 확률 -----------------------------------------------------------------------------------
		fBaseValue = m_cHeroInfo.getBasicStat( ITEMTYPE.eOPTION.SHIELD_RATE_PER );
		fBaseValue = ConvertPercentValueCut( fBaseValue );
		fFinalValue = m_cHeroInfo.getInvenHeroInfo().getFinalStat( ITEMTYPE.eOPTION.SHIELD_RATE_PER );
		fFinalValue = ConvertPercentValueCut( fFinalValue );
		fAddValue = fFinalValue - fBaseValue;
		
		m_lblShieldRate_Value.text = GetUIText( fFinalValue, fAddValue, eInfoPosType.BOT, false, true );
		// 물리 방어 무시 -------------------------------------------------------------------------------------
		fBaseValue = m_cHeroInfo.getBasicStat( ITEMTYPE.eOPTION.IGNORE_DEFENSE_PER );
		fBaseValue = ConvertPercentValueCut( fBaseValue );
		fFinalValue = m_cHeroInfo.getInvenHeroInfo().getFinalStat( ITEMTYPE.eOPTION.IGNORE_DEFENSE_PER );
		fFinalValue = ConvertPercentValueCut( fFinalValue );
		fAddValue = fFinalValue - fBaseValue;
		
		m_lbl_P_DefIgnore_Value.text = GetUIText( fFinalValue, fAddValue, eInfoPosType.BOT, false, true );
		// 마법 방어 무시 ------------------------------------------------------------------------------------
		fBaseValue = m_cHeroInfo.getBasicStat( ITEMTYPE.eOPTION.IGNORE_MAGIC_DEFENSE_PER );
		fBaseValue = ConvertPercentValueCut( fBaseValue );
		fFinalValue = m_cHeroInfo.getInvenHeroInfo().getFinalStat( ITEMTYPE.eOPTION.IGNORE_MAGIC_DEFENSE_PER );
		fFinalValue = ConvertPercentValueCut( fFinalValue );
		fAddValue = fFinalValue - fBaseValue;
		
		m_lbl_M_DefIgnore_Value.text = GetUIText( fFinalValue, fAddValue, eInfoPosType.BOT, false, true );
		// 생명력 흡수 -----------------------------------------------------------------------------------------------
		fBaseValue = m_cHeroInfo.getBasicStat( ITEMTYPE.eOPTION.HEALTH_POINT_STEAL_PER );
		fBaseValue = ConvertPercentValueCut( fBaseValue );
		fFinalValue = m_cHeroInfo.getInvenHeroInfo().getFinalStat( ITEMTYPE.eOPTION.HEALTH_POINT_STEAL_PER );
		fFinalValue = ConvertPercentValueCut( fFinalValue );
		fAddValue = fFinalValue - fBaseValue;
		
		m_lblHealthSteal_Value.text = GetUIText( fFinalValue, fAddValue, eInfoPosType.BOT, false, true );
		
		// Re-lays out the option grid and then resets the scroll view, after every label's width
		// may have changed.
		m_grHeroOptionInfos.Reposition();
		m_scHeroOptionInfos.ResetPosition();
	}
	
	public float ConvertPercentValueCut( float _fValue )
	{
		// Floors to three decimals, rounding toward negative infinity. For example, 0.12345
		// becomes floor(123.45) / 1000 = 0.123, and -0.0015 becomes -0.002.
		return Mathf.Floor( _fValue * 1000f ) / 1000f;
	}
	
	/// <summary>
	/// Redraws every stat so the current detail toggle value takes effect.
	/// </summary>
	public void OnShowDetail()
	{
		Refresh();	
	}
	
	/// <summary>
	/// Acts only in the two instance types below; while any other instance is current it does
	/// nothing.
	/// </summary>
	void OnClose(GameObject _gObjsender)
	{
		switch(UI_Manager.Instance.UI_CurInstanceType)
		{
		case eUI_InstanceType.EUI_ANOTHER_HEROINFO:
			// Returns to the previous UI, then resets this popup to the stat panel so the next
			// open does not start on arena data.
			UIAnotherHeroInfo cUIAnotherHeroInfo = UI_Manager.Instance.GetUI_Script<UIAnotherHeroInfo>(eUI_InstanceType.EUI_ANOTHER_HEROINFO);
			if( null != cUIAnotherHeroInfo )
			{
				cUIAnotherHeroInfo.OpenPreUI();
				// 아레나 정보 가리기
				// 상세정보 보이기
				m_gObjArenaInfo.SetActive( false );
				m_gObjDetailInfo.SetActive( true );
			}
			break;
		case eUI_InstanceType.EUI_HERO_MANAGE:
			// In the hero management screen, closing hides the hero info through the manager.
			UIHeroManage cUIHeroManage = UI_Manager.Instance.GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE);
			if( null != cUIHeroManage )
			{
				cUIHeroManage.ShowHeroInfo(false);
			}
			break;
		}
	}
	
	/// <summary>
	/// Opening always resets the detail toggle to false first, so each open starts without bonus
	/// text. Hiding leaves the toggle as it is.
	/// </summary>
	public void Show(bool _bShow)
	{
		if(_bShow == true)
		{
			m_tgBtnDetail.value = false;
		}
		
	    this.gameObject.SetActive(_bShow);
	}
	
	/// <summary>
	/// 기본 용사 상세 정보 팝업 호출.
	/// </summary>
	public void ShowBasicInfo()
	{
		// Does nothing until SetHeroInfo has stored a hero.
		if( null == m_cHeroInfo ) return;
		
		// The common popup view is opened first, so that its script can then be fetched and asked
		// for the basic hero popup.
		UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_POPUP_COMMON, false);
		UIPopup_Common cUIPopup_Common = UI_Manager.Instance.GetUI_Script<UIPopup_Common>(eUI_InstanceType.EUI_POPUP_COMMON);
		
		if(cUIPopup_Common != null)
		{
			// ShowPopup's result is cast to UIBasicHeroPopup, and the stored hero is handed to it
			// only when the cast result is not null.
			UIBasicHeroPopup cUIBasicHeroPopup = (UIBasicHeroPopup)cUIPopup_Common.ShowPopup(UIPopup_Common.ePopupType.PT_BASIC_HERO);
			
			if(cUIBasicHeroPopup != null)
			{
				cUIBasicHeroPopup.SetInfo(m_cHeroInfo);
			}
		}
	}
	
	/// <summary>
	/// Hands the name and level labels, the stat labels, the stored hero info and the close button
	/// to Common.Util.Del by reference.
	/// </summary>
	public void OnDestroy()
	{	
		Common.Util.Del(ref m_lblCharLevel);
		Common.Util.Del(ref m_lblCharName);
        Common.Util.Del(ref m_lblHealth_Value);
        Common.Util.Del(ref m_lblP_Attack_Value);
        Common.Util.Del(ref m_lblP_Defense_Value);

        Common.Util.Del(ref m_lblM_Attack_Value);
        Common.Util.Del(ref m_lblM_Defense_Value);

        Common.Util.Del(ref m_lblStrength_Value);
        Common.Util.Del(ref m_lblIntelligence_Value);
        Common.Util.Del(ref m_lblDexterity_Value);
        Common.Util.Del(ref m_lblConstitution_Value);

        Common.Util.Del(ref m_lblMoveSpd_Value);
        Common.Util.Del(ref m_lblAttackSpd_Value);
        Common.Util.Del(ref m_lblCriticalRate_Value);
        Common.Util.Del(ref m_lblCriticalDamage_Value);
        Common.Util.Del(ref m_lblEvade_Value);
        Common.Util.Del(ref m_lblShieldRate_Value);
        Common.Util.Del(ref m_lbl_P_DefIgnore_Value);
        Common.Util.Del(ref m_lbl_M_DefIgnore_Value);
        Common.Util.Del(ref m_lblHealthSteal_Value);

        Common.Util.Del(ref m_cHeroInfo);
	    Common.Util.Del(ref m_gObjCloseButton);
	}
} // end class UIHeroInfoPop
