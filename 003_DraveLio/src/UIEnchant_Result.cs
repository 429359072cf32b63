/*
 * Shows the result screen after an equipment enchant or an item upgrade finishes. It reads the
 * state held by UIEnchantMgr (process type, target item, success flags) and the effect objects
 * owned by its process panel. ShowResult is the entry point: it picks panels for the process type,
 * sets the circle effect, then fills either the stat comparison (SetEquipmentEnchant) or the
 * upgrade success or failure view (SetItemUpgrade). Buttons stay hidden while coroutines play
 * timed animations, and EndDirection reveals them after a delay that depends on process and item
 * type. SetBeforeTargetInfo must capture stats before the enchant changes them, and Init clears
 * the previous result.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UIEnchant_Result : MonoBehaviour
{
	/// <summary>
	/// Shared enchant state for this panel: process type, target item, inventory entry and the
	/// process, equipment and upgrade sub-panels. Nearly every method reads it without a null
	/// check, so it must be assigned before Awake's later calls such as Update or ShowResult run.
	/// </summary>
	[HideInInspector]
	public UIEnchantMgr m_cEnchantMgr;

	// Buttons
	public Transform m_trBtnOk;
	/// <summary>
	/// Shown by EndDirection only after a successful item upgrade on a non-legend item, and hidden
	/// again by Init, ShowResult and SetItemUpgrade.
	/// </summary>
	public Transform m_trBtnEnchant;
	/// <summary>
	/// Revealed by EndDirection when a non-epic-sword item reaches its enchant cap without being
	/// legend; OnUpgrade then reopens the screen in upgrade mode.
	/// </summary>
	public GameObject m_gBtnUpgrade;
	public GameObject m_gBtnUpgrade_EpicSword;

	// 돋보기 정보
	public GameObject m_gObjInfoView;

	// Equipment
	public GameObject m_gObjEquipmentEnchant;
	/// <summary>
	/// Experience bar for regular equipment; SetEquipmentEnchant passes 1 of 1 to show it full at
	/// the cap, otherwise the item's current and needed exp.
	/// </summary>
	public UIEnchant_ExpInfo m_cEnchantExp;

	// EpicSword
	public GameObject m_gObjEpicSwordEnchant;
	/// <summary>
	/// Epic sword counterpart of m_cEnchantExp, filled by the same rules but with its own cap test.
	/// </summary>
	public UIEnchant_ExpInfo m_cEnchantExp_EpicSword;

	// Perfect Result
	public TweenScale m_cTween_EnchantGrade_Scale;
	/// <summary>
	/// Shown only when the equipment enchant reports an epic success; its scale tween plays only
	/// for items that are not epic swords.
	/// </summary>
	public UISprite	m_sprPerfectEnchantGrade;

	// Equipment Result
	public GameObject m_gObjEquipmentResult;
	/// <summary>
	/// Every tweener under m_gObjEquipmentResult, collected once in Awake, disabled there, and
	/// replayed from the start by SetEquipmentEnchant each time a result is shown.
	/// </summary>
	private UITweener[] m_arrTwEquipmentResult;
	// 정수수치 표기
	public UILabel m_lblEnchantValue;
	// 스탯 표기.
	public UILabel	m_lblFirstStatName;
	/// <summary>
	/// The first stat row holds physical attack, physical defence or battle power, and the second
	/// holds magic attack, magic defence or element counter, depending on the equipment type.
	/// </summary>
	public UILabel	m_lblSecondStatName;
	public UILabel 	m_lblFirstStatValue;
	public UILabel	m_lblSecondStatValue;
	/// <summary>
	/// Compare labels show the size of the change from the values stored by SetBeforeTargetInfo,
	/// and are hidden when nothing changed.
	/// </summary>
	public UILabel	m_lblFirstStat_Compare;
	public UILabel	m_lblSecondStat_Compare;
	// Before Stat
	private int m_nBeforeAttackValueP_From = 0;
	/// <summary>
	/// Snapshot of the target's stats taken by SetBeforeTargetInfo, truncated to int;
	/// SetEquipmentEnchant compares the new stats against these to fill the compare labels.
	/// </summary>
	private int m_nBeforeAttackValueP_To = 0;
	private int m_nBeforeDefenceValueP = 0;

	/// <summary>
	/// Magic counterparts of the physical snapshot above, taken by the same call.
	/// </summary>
	private int m_nBeforeAttackValueM_From = 0;
	private int m_nBeforeAttackValueM_To = 0;
	private int m_nBeforeDefenceValueM = 0;

	/// <summary>
	/// Holds the item score before the enchant, not an attack stat; the avatar branch of
	/// SetEquipmentEnchant compares it with the new m_nItemScore.
	/// </summary>
	private int m_nBeforeAttackValue = 0;
	/// <summary>
	/// Element counter percent before the enchant, compared without truncation in the avatar
	/// branch.
	/// </summary>
	private float m_fBeforeElementCounterValue = 0f;

	// ItemUpGrade
	public GameObject m_gObjItemUpGrade;
	/// <summary>
	/// Grade badge of an upgrade success; StartUpgradeDirection shows and replays it after its
	/// delay, and the failure path hides it.
	/// </summary>
	public TweenScale m_twResultGrade;
	public UISprite m_sprResultGrade;
	// 성공 시
	public UIOneButtonInstance m_cOneBtnRetry_Gold;
	/// <summary>
	/// The gold and cash retry rows appear only after a failed upgrade; their labels are filled in
	/// SetItemUpgrade and the buttons are shown by EndDirection.
	/// </summary>
	public UILabel m_lblUpGradeSuccessRate_Gold;
	public UILabel m_lblUpGradeCostValue_Gold;
	public UIOneButtonInstance m_OneBtnRetry_Cash;
	public UILabel m_lblUpGradeSuccessRate_Cash;
	public UILabel m_lblUpGradeCostValue_Cash;
	// New Skill Info
	public GameObject m_gObjNewSkillInfo;
	/// <summary>
	/// Skill slots filled in SetItemUpgrade for a successful avatar upgrade and shown later by
	/// StartUpgradeDirection, each only if a skill was found.
	/// </summary>
	public UIAvatarSkill_BaseSlot m_cActiveSkillSlot;
	public UIAvatarSkill_BaseSlot m_cPassiveSkillSlot;
	/// <summary>
	/// Tweens under the new skill info that play once per success, reset and played by
	/// StartUpgradeDirection.
	/// </summary>
	[HideInInspector]
	private List<UITweener> m_twSkillDirectionList = new List<UITweener>();
	/// <summary>
	/// Tweens named SP_Glow or SP_Direction; SoulArmorLightDirection starts them with PlayForward
	/// after the armor fade begins.
	/// </summary>
	[HideInInspector]
	private List<UITweener> m_twSkillDirectionLoopList = new List<UITweener>();
	/// <summary>
	/// Fade clock for the soul armor materials; Update advances it at twice real time, so the fade
	/// from 255 to 128 lasts half a second.
	/// </summary>
	private float				m_fElapseTime = 0f;
	/// <summary>
	/// Materials whose color Update fades; filled by SoulArmorLightDirection and cleared by Update
	/// once the fade ends, which also stops further updates.
	/// </summary>
	private List<Material> 		m_matSoulArmorList = new List<Material>( );

	/// <summary>
	/// Set in SetItemUpgrade when a skill record was found, read later by StartUpgradeDirection to
	/// decide which slot to show.
	/// </summary>
	private bool m_bSetActiveSkillSlot = false;
	private bool m_bSetPassiveSkillSlot = false;

	public GameObject m_gObjAngelObj;
	/// <summary>
	/// Confetti instance under m_gObjAngelObj, loaded for an enchant result or an upgrade success
	/// and destroyed by Init.
	/// </summary>
	private GameObject objEffectConfetti;
	// The effect table of the resource manager; its entries are keyed by effect name.
	private const int RES_TYPE_EFFECT = 1;
	/// <summary>
	/// Built by a field initializer, so the resource lookup runs when the component object is
	/// created, before Awake, and the resource table must already be available at that point.
	/// </summary>
	private string CONFETTI_EFFECT = GameDefine.GAME_EFFECT_PREFAB_PATH + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue( RES_TYPE_EFFECT, "CONFETTI" );


	/// <summary>
	/// Sorts the new-skill tweeners into one-shot and looping lists and disables every tween here,
	/// so nothing animates until a result coroutine restarts it.
	/// </summary>
	private void Awake()
	{
		m_cTween_EnchantGrade_Scale.enabled = false;

		// Passing true includes inactive children, so tweeners under hidden objects are collected
		// too.
		UITweener[] arrTw = m_gObjNewSkillInfo.GetComponentsInChildren<UITweener>(true);
		if( arrTw != null )
		{
			if( arrTw.Length > 0 )
			{
				if( m_twSkillDirectionList == null ) m_twSkillDirectionList = new List<UITweener>();
				
				for( int i=0; i<arrTw.Length; i++ )
				{
					arrTw[i].enabled = false;

					// Only the two tweens with these exact names loop; any other tween under the
					// skill info plays once.
					if( arrTw[i].name == "SP_Glow" ||
					   arrTw[i].name == "SP_Direction" )
					{
						// Loop 되는 거면.
						m_twSkillDirectionLoopList.Add( arrTw[i] );
					}
					else
					{
						m_twSkillDirectionList.Add( arrTw[i] );
					}
				}
			}
		}

		// 장비 효과 결과
		m_arrTwEquipmentResult = m_gObjEquipmentResult.GetComponentsInChildren<UITweener>(true);
		if( m_arrTwEquipmentResult != null )
		{
			for( int i=0; i<m_arrTwEquipmentResult.Length; i++ )
			{
				m_arrTwEquipmentResult[i].enabled = false;
			}
		}
	}

	/// <summary>
	/// Runs the soul armor fade only during an avatar upgrade and only while
	/// SoulArmorLightDirection has filled the material list.
	/// </summary>
	private void Update()
	{
		if( m_cEnchantMgr.m_eProcessType != UIEnchantMgr.eEnchantProcessType.PT_ITEM_UPGRADE ) return;
		if( m_cEnchantMgr.m_cTargetItemBase == null || m_cEnchantMgr.m_cTargetItemBase.m_eBaseType != ITEMTYPE.eBASE.AVATAR ) return;
		if( m_matSoulArmorList == null || m_matSoulArmorList.Count <= 0 ) return;
		
		m_fElapseTime		+= Time.deltaTime * 2f;
		
		// SmoothStep eases from 255 toward 128 as the clock goes from 0 to 1; at m_fElapseTime 0.5
		// it gives 191.5, so the color channels are 191.5/255, about 0.75.
		float fValue = Mathf.SmoothStep( 255f, 128f, m_fElapseTime );
		
		// Once the clock reaches 1 (half a second of real time), the final grey is applied and the
		// list is emptied, which makes the guard above skip every later frame.
		if( m_fElapseTime >= 1f )
		{
			for( int i=0; i<m_matSoulArmorList.Count; i++ )
			{
				m_matSoulArmorList[i].SetColor( "_Color", new Color( 128f/255f, 128f/255f, 128f/255f ) );
			}
			
			m_matSoulArmorList.Clear();
		}
		else
		{
			for( int i=0; i<m_matSoulArmorList.Count; i++ )
			{
				m_matSoulArmorList[i].SetColor( "_Color", new Color( fValue/255f, fValue/255f, fValue/255f ));
			}
		}
	}

	/// <summary>
	/// Resets the panel to its hidden state before a new result: hides all panels and buttons,
	/// stops every skill tween, destroys the confetti and restarts the fade clock.
	/// </summary>
	public void Init()
	{
		m_trBtnOk.gameObject.SetActive( false );

		m_gObjInfoView.SetActive( false );

		m_gObjEquipmentEnchant.SetActive( false );
		m_gObjEpicSwordEnchant.SetActive( false );

		m_gObjItemUpGrade.SetActive( false );

		m_gObjAngelObj.SetActive( false );

		m_trBtnEnchant.gameObject.SetActive(false);


		m_cActiveSkillSlot.gameObject.SetActive( false );
		m_cPassiveSkillSlot.gameObject.SetActive( false );

		for( int i=0; i<m_twSkillDirectionList.Count; i++ )
		{
			m_twSkillDirectionList[i].enabled = false;
		}
		for( int i=0; i<m_twSkillDirectionLoopList.Count; i++ )
		{
			m_twSkillDirectionLoopList[i].enabled = false;
		}

		// DestroyImmediate removes the confetti at once, so a following ShowResult starts with no
		// leftover effect under m_gObjAngelObj.
		if( objEffectConfetti != null )
		{
			DestroyImmediate( objEffectConfetti );
		}

		m_fElapseTime = 0f;
	}

	/// <summary>
	/// Entry point for showing or hiding the result. With true it picks the panels for the process
	/// type, hides all buttons for the coroutines to reveal later, sets the circle effect, and runs
	/// the matching result setup.
	/// </summary>
	public void ShowResult( bool _bShow )
	{
		this.gameObject.SetActive( _bShow );

		if( _bShow )
		{
			// For an equipment enchant, exactly one of the two enchant panels is active: the epic
			// sword panel for epic swords and the equipment panel for everything else.
			if( m_cEnchantMgr.m_eProcessType == UIEnchantMgr.eEnchantProcessType.PT_ENCHANT_EQUIPMENT )
			{
				m_gObjEpicSwordEnchant.SetActive( m_cEnchantMgr.m_cTargetItemBase.m_eBaseType == ITEMTYPE.eBASE.EPIC_SWORD );
				m_gObjEquipmentEnchant.SetActive( m_cEnchantMgr.m_cTargetItemBase.m_eBaseType != ITEMTYPE.eBASE.EPIC_SWORD );
			}

			m_gObjItemUpGrade.SetActive( m_cEnchantMgr.m_eProcessType == UIEnchantMgr.eEnchantProcessType.PT_ITEM_UPGRADE );

			// Every button starts hidden; EndDirection, or the failure path of SetItemUpgrade,
			// turns the right ones on after the animations.
			m_trBtnOk.gameObject.SetActive( false );
			m_gBtnUpgrade.SetActive( false );
			m_gBtnUpgrade_EpicSword.SetActive( false );
			m_trBtnEnchant.gameObject.SetActive(false);

			// Called before the switch so that the circle effect and tint match the process type
			// (and, for upgrades, the success flag) before the result itself is built.
			SetCircleEffect();

			switch( m_cEnchantMgr.m_eProcessType )
			{
			case UIEnchantMgr.eEnchantProcessType.PT_ENCHANT_EQUIPMENT:
				SetEquipmentEnchant();
				// EndDirection waits 0.5 seconds for an enchant before showing the OK button and,
				// when eligible, the upgrade button.
				StartCoroutine( EndDirection() );

				sAudioManager.getInstance().EffectSoundPlay( "SE_enchant_result", true );

				m_gObjAngelObj.SetActive( true );

				// The confetti object is kept so Init can destroy it before the next result.
				objEffectConfetti = Common.Util.LoadGameObject(	AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT,
				                                             	m_gObjAngelObj,
				                                             	CONFETTI_EFFECT,
				                                             	"",
				                                             	true );
				
				// Moved onto the NGUI layer so the effect renders with the interface.
				Common.Util.setLayerRecursively( objEffectConfetti, LayerMask.NameToLayer( "NGUI" ), true );

				// Only one tutorial is checked: if the item upgrade tutorial exists, the attribute
				// tutorial is not considered even when the target is not equipment.
				if( TutorialManager.Instance.ExistTutorial( TutorialInfo.eIndex.UPGRADE_ITEM ) )
				{
					if( m_cEnchantMgr.m_cTargetItemBase.m_eBaseType == ITEMTYPE.eBASE.EQUIPMENT )
					{
						TutorialManager.Instance.OnProcess( (int)TutorialInfo.eIndex.UPGRADE_ITEM );				
					}
				}
				else if( TutorialManager.Instance.ExistTutorial( TutorialInfo.eIndex.APPLY_ATTRIBUTE_UPGRADE ) )
				{
					if( m_cEnchantMgr.m_cTargetItemBase.m_eBaseType == ITEMTYPE.eBASE.AVATAR )
					{				
						TutorialManager.Instance.OnProcess( (int)TutorialInfo.eIndex.APPLY_ATTRIBUTE_UPGRADE );
					}
				}
				break;
				
			case UIEnchantMgr.eEnchantProcessType.PT_ITEM_UPGRADE:
				// The upgrade result starts its own coroutines and plays its own sound and effects
				// inside SetItemUpgrade.
				SetItemUpgrade();
				break;
			}
		}
	}

	/// <summary>
	/// Snapshots the target's attack and defence ranges, item score and element counter before an
	/// equipment enchant, so SetEquipmentEnchant can show how much each changed. It does nothing
	/// for targets that are not EquipmentInfo or for an item upgrade, leaving the previous snapshot
	/// in place.
	/// </summary>
	public void SetBeforeTargetInfo()
	{
		EquipmentInfo cEquip = m_cEnchantMgr.m_cTargetItemBase as EquipmentInfo;
		if( cEquip == null ) return;

		switch( m_cEnchantMgr.m_eProcessType )
		{
		case UIEnchantMgr.eEnchantProcessType.PT_ENCHANT_EQUIPMENT:
			{
				// Each stat is truncated to int here, and SetEquipmentEnchant truncates the new
				// value the same way before testing for a change.
				m_nBeforeAttackValueP_From = (int)cEquip.getStatValue( ITEMTYPE.eOPTION.PHYSICAL_POWER_MIN );
				m_nBeforeAttackValueP_To = (int)cEquip.getStatValue( ITEMTYPE.eOPTION.PHYSICAL_POWER_MAX );
				m_nBeforeDefenceValueP = (int)cEquip.getStatValue( ITEMTYPE.eOPTION.PHYSICAL_DEFENSE );
				
				m_nBeforeAttackValueM_From = (int)cEquip.getStatValue( ITEMTYPE.eOPTION.MAGIC_POWER_MIN );
				m_nBeforeAttackValueM_To = (int)cEquip.getStatValue( ITEMTYPE.eOPTION.MAGIC_POWER_MAX );
				m_nBeforeDefenceValueM = (int)cEquip.getStatValue( ITEMTYPE.eOPTION.MAGIC_DEFENSE );
				
				m_nBeforeAttackValue = m_cEnchantMgr.m_cTargetItemBase.m_nItemScore;

				m_fBeforeElementCounterValue = m_cEnchantMgr.m_cTargetItemBase.GetElementCounterPercent();
			}
			break;
		case UIEnchantMgr.eEnchantProcessType.PT_ITEM_UPGRADE:
			{
			}
			break;
		}
	}

	// 장비
	private void SetEquipmentEnchant()
	{
		// Builds the enchant result: clears the process panel's effects, fills the stat rows and
		// compare labels by equipment type, plays the result tweens, moves the target display, and
		// sets the exp bar and OK button position by whether the item is at its cap.
		int i=0;
		// Destroys each effect object that earlier directions added to the process panel's list,
		// such as the orb from StartUpgradeDirection.
		for( i=0; i<m_cEnchantMgr.m_cEnchant_Process.m_gObjEffectList.Count; i++ )
		{
			DestroyImmediate( m_cEnchantMgr.m_cEnchant_Process.m_gObjEffectList[i] );
		}

		EquipmentInfo cEquip = m_cEnchantMgr.m_cTargetItemBase as EquipmentInfo;
		if( cEquip == null ) return;

		m_gObjEquipmentResult.SetActive(true);


		m_cEnchantMgr.m_cEnchant_Process.SetTargetItem( true );

		// The enchant grade label is hidden at grade 0 and shows the grade in brackets otherwise,
		// for example [ 3 ].
		m_lblEnchantValue.gameObject.SetActive( cEquip.m_nEnchantGrade > 0 );

		if( cEquip.m_nEnchantGrade > 0 )
		{
			m_lblEnchantValue.text = string.Format("[ {0} ]", cEquip.m_nEnchantGrade );
		}

		switch( cEquip.m_eEquipmentType )
		{
		case EQUIPMENTTYPE.eBASE.WEAPON:
			// value 설정
			float	fAttackValueP_min = cEquip.getStatValue( ITEMTYPE.eOPTION.PHYSICAL_POWER_MIN );
			float	fAttackValueP_max = cEquip.getStatValue( ITEMTYPE.eOPTION.PHYSICAL_POWER_MAX );
			float	fAttackValueM_min = cEquip.getStatValue( ITEMTYPE.eOPTION.MAGIC_POWER_MIN );
			float	fAttackValueM_max = cEquip.getStatValue( ITEMTYPE.eOPTION.MAGIC_POWER_MAX );
			
			// When both the minimum and maximum physical attack are zero or below, the name and
			// value are emptied so the row reads blank.
			m_lblFirstStatName.text	= fAttackValueP_min <= 0 && fAttackValueP_max <= 0 ? string.Empty : MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("ATTACK_PH");
			m_lblFirstStatValue.text	= fAttackValueP_min <= 0 && fAttackValueP_max <= 0 ? string.Empty : string.Format ("{0} ~ {1}", fAttackValueP_min, fAttackValueP_max);
			// The compare label shows the average change of the two ends, rounded up: before
			// 100~120 and after 110~125 gives |110-100| + |125-120| = 15, half is 7.5, shown as 8.
			// Mathf.Abs means a drop also shows as a positive number.
			if( m_nBeforeAttackValueP_From != (int)fAttackValueP_min ||
			    m_nBeforeAttackValueP_To != (int)fAttackValueP_max )
			{
				m_lblFirstStat_Compare.gameObject.SetActive( true );
				float fCompareValue = Mathf.Abs(fAttackValueP_min - m_nBeforeAttackValueP_From)
					+ Mathf.Abs(fAttackValueP_max - m_nBeforeAttackValueP_To);
				m_lblFirstStat_Compare.text = Mathf.CeilToInt( fCompareValue*0.5f ).ToString();
			}
			else
			{
				m_lblFirstStat_Compare.gameObject.SetActive( false );
			}
			
			m_lblSecondStatName.text	= fAttackValueM_min <= 0 && fAttackValueM_max <= 0 ? string.Empty : MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("ATTACK_MAGIC");
			m_lblSecondStatValue.text	= fAttackValueM_min <= 0 && fAttackValueM_max <= 0 ? string.Empty : string.Format ("{0} ~ {1}", fAttackValueM_min, fAttackValueM_max);
			if( m_nBeforeAttackValueM_From != (int)fAttackValueM_min ||
			    m_nBeforeAttackValueM_To != (int)fAttackValueM_max )
			{
				m_lblSecondStat_Compare.gameObject.SetActive( true );
				float fCompareValue = Mathf.Abs(fAttackValueM_min - m_nBeforeAttackValueM_From)
					+ Mathf.Abs(fAttackValueM_max - m_nBeforeAttackValueM_To);
				m_lblSecondStat_Compare.text = Mathf.CeilToInt( fCompareValue*0.5f ).ToString();
			}
			else
			{
				m_lblSecondStat_Compare.gameObject.SetActive( false );
			}
			break;
		// Armor always shows both defence rows and compares each against its snapshot; a change
		// from 40 to 43.6 shows 40 vs 43 as changed and the label reads 4 after rounding up 3.6.
		case EQUIPMENTTYPE.eBASE.ARMOR:
			// value 설정
			float	fDefenceValueP = cEquip.getStatValue( ITEMTYPE.eOPTION.PHYSICAL_DEFENSE );
			float 	fDefenceValueM = cEquip.getStatValue( ITEMTYPE.eOPTION.MAGIC_DEFENSE );
			
			m_lblFirstStatName.text	= MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("DEFENCE_PH");
			m_lblFirstStatValue.text	= ((int)fDefenceValueP).ToString();

			if( m_nBeforeDefenceValueP != (int)fDefenceValueP )
			{
				m_lblFirstStat_Compare.gameObject.SetActive( true );
				float fCompareValue = Mathf.Abs(fDefenceValueP - m_nBeforeDefenceValueP);
				m_lblFirstStat_Compare.text = Mathf.CeilToInt( fCompareValue ).ToString();
			}
			else
			{
				m_lblFirstStat_Compare.gameObject.SetActive( false );
			}
			

			m_lblSecondStatName.gameObject.SetActive( true );

			m_lblSecondStatName.text	= MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("DEFENCE_MAGIC");
			m_lblSecondStatValue.text	= ((int)fDefenceValueM).ToString();

			if( m_nBeforeDefenceValueM != (int)fDefenceValueM )
			{
				m_lblSecondStat_Compare.gameObject.SetActive( true );
				float fCompareValue = Mathf.Abs(fDefenceValueM - m_nBeforeDefenceValueM);
				m_lblSecondStat_Compare.text = Mathf.CeilToInt( fCompareValue ).ToString();
			}
			else
			{
				m_lblSecondStat_Compare.gameObject.SetActive( false );
			}
			
			break;

		// An avatar shows battle power from the item score with thousands separators, and the
		// element counter percent in the second row.
		case EQUIPMENTTYPE.eBASE.AVATAR:
			m_lblFirstStatName.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("BATLLE_POWER");
			m_lblFirstStatValue.text = Common.Util.GetCommaString(cEquip.m_nItemScore);

			if( m_nBeforeAttackValue != cEquip.m_nItemScore )
			{
				m_lblFirstStat_Compare.gameObject.SetActive( true );
				float fCompareValue = Mathf.Abs((float)cEquip.m_nItemScore - (float)m_nBeforeAttackValue);
				m_lblFirstStat_Compare.text = Mathf.CeilToInt( fCompareValue ).ToString();
			}
			else
			{
				m_lblFirstStat_Compare.gameObject.SetActive( false );
			}

			m_lblSecondStatName.gameObject.SetActive( true );
			m_lblSecondStatName.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("ELEMENT_COUNTER");
			m_lblSecondStatValue.text = string.Format( "{0}%", cEquip.GetElementCounterPercent() );
			// When the current element counter is zero, the compare label stays hidden even if the
			// snapshot held a different value.
			if( cEquip.GetElementCounterPercent() != 0f )
			{
				if( m_fBeforeElementCounterValue != cEquip.GetElementCounterPercent() )
				{
					m_lblSecondStat_Compare.gameObject.SetActive( true );
					float fCompareValue = Mathf.Abs(cEquip.GetElementCounterPercent() - m_fBeforeElementCounterValue);
					m_lblSecondStat_Compare.text = Mathf.CeilToInt( fCompareValue ).ToString();
				}
				else
				{
					m_lblSecondStat_Compare.gameObject.SetActive( false );
				}
			}
			else
			{
				m_lblSecondStat_Compare.gameObject.SetActive( false );
			}

			break;
		}

		// 결과 표시 Anim.
		if( m_arrTwEquipmentResult != null )
		{
			// Replays the result tweens from their start every time, since Awake left them
			// disabled.
			for( i=0; i<m_arrTwEquipmentResult.Length; i++ )
			{
				m_arrTwEquipmentResult[i].ResetToBeginning();
				m_arrTwEquipmentResult[i].Play(true);
			}
		}

		// Epic swords are centered at x 0, while other items sit at x -290 beside the stat panel.
		if( cEquip.m_eEquipmentType == EQUIPMENTTYPE.eBASE.EPIC_SWORD )
		{
			m_cEnchantMgr.m_cEnchant_Process.m_gObjTargetDirectionRoot.transform.localPosition = new Vector3( 0f, -278f, 0f );
		}
		else
		{
			m_cEnchantMgr.m_cEnchant_Process.m_gObjTargetDirectionRoot.transform.localPosition = new Vector3( -290f, -278f, 0f );
		}
		// 대상 위치 이동.
		if( cEquip.m_eDetail == EQUIPMENTTYPE.eDETAIL.ORB )
		{
			// Orb
			m_cEnchantMgr.m_cEnchant_Process.m_twTargetItem2D.from = new Vector3(-290, -83, 0);
			m_cEnchantMgr.m_cEnchant_Process.m_twTargetItem2D.to = new Vector3(-290, -123, 0);
			m_cEnchantMgr.m_cEnchant_Process.m_twTargetItem2D.ResetToBeginning();
			m_cEnchantMgr.m_cEnchant_Process.m_twTargetItem2D.Play(true);
		}
		else
		{
			switch( cEquip.m_eEquipmentType )
			{
			// Avatars are placed directly at their final position with the 3D tween disabled,
			// rather than animated.
			case EQUIPMENTTYPE.eBASE.AVATAR:
				m_cEnchantMgr.m_cEnchant_Process.m_twTargetItem3D.enabled = false;
				m_cEnchantMgr.m_cEnchant_Process.m_twTargetItem3D.transform.localPosition = new Vector3(-290, -38, 0);
				break;

			case EQUIPMENTTYPE.eBASE.WEAPON:
				m_cEnchantMgr.m_cEnchant_Process.m_twTargetItem3D.from = new Vector3(-290, -43, 0);
				m_cEnchantMgr.m_cEnchant_Process.m_twTargetItem3D.to = new Vector3(-290, -83, 0);
				m_cEnchantMgr.m_cEnchant_Process.m_twTargetItem3D.ResetToBeginning();
				m_cEnchantMgr.m_cEnchant_Process.m_twTargetItem3D.Play(true);
				break;
			case EQUIPMENTTYPE.eBASE.EPIC_SWORD:
				m_cEnchantMgr.m_cEnchant_Process.m_twTargetItem3D.from = new Vector3(0, -43, 0);
				m_cEnchantMgr.m_cEnchant_Process.m_twTargetItem3D.to = new Vector3(0, -83, 0);
				m_cEnchantMgr.m_cEnchant_Process.m_twTargetItem3D.ResetToBeginning();
				m_cEnchantMgr.m_cEnchant_Process.m_twTargetItem3D.Play(true);
				break;
			case EQUIPMENTTYPE.eBASE.ARMOR:
				m_cEnchantMgr.m_cEnchant_Process.m_twTargetItem2D.from = new Vector3(-290, -83, 0);
				m_cEnchantMgr.m_cEnchant_Process.m_twTargetItem2D.to = new Vector3(-290, -123, 0);
				m_cEnchantMgr.m_cEnchant_Process.m_twTargetItem2D.ResetToBeginning();
				m_cEnchantMgr.m_cEnchant_Process.m_twTargetItem2D.Play(true);
				break;
			}
		}

		// 굉장한 강화 사운드.
		if( m_cEnchantMgr.m_cEnchant_Equipment.m_bEpicSuccess ) 
			sAudioManager.getInstance().EffectSoundPlay( "se_powerup", true );

		// The perfect mark is shown for any epic success, but its scale tween plays only for
		// non-epic-sword items.
		m_sprPerfectEnchantGrade.gameObject.SetActive( m_cEnchantMgr.m_cEnchant_Equipment.m_bEpicSuccess );
		if( m_cEnchantMgr.m_cEnchant_Equipment.m_bEpicSuccess && cEquip.m_eEquipmentType != EQUIPMENTTYPE.eBASE.EPIC_SWORD )

		{
			// Perfect면.
			m_cTween_EnchantGrade_Scale.ResetToBeginning();
			m_cTween_EnchantGrade_Scale.Play(true);
		}

		// 강화수치.
		bool bIsMax = false;

		// An epic sword is at its cap when its current enchant exp meets the needed exp or it is
		// legend; other items are at their cap at enchant grade 5 or more, or at legend grade.
		if( cEquip.m_eBaseType == ITEMTYPE.eBASE.EPIC_SWORD )
		{
			bIsMax = ( cEquip.m_nNeedExp <= m_cEnchantMgr.m_cTargetInvenItemInfo.cItem.enchantExp || 
			          cEquip.m_eGrade == COMMONTYPE.eGRADE.LEGEND );
		}
		else
		{
			bIsMax = ((cEquip.m_nEnchantGrade >= 5) || (cEquip.m_eGrade == COMMONTYPE.eGRADE.LEGEND));
		}

		// At the cap the bar is given 1 of 1 so it shows full; otherwise it shows current exp
		// against the item's needed exp.
		if( bIsMax )
		{
			if( cEquip.m_eEquipmentType == EQUIPMENTTYPE.eBASE.EPIC_SWORD )
			{
				//최대 수치.
				m_cEnchantExp_EpicSword.SetExp( "[c6ac4ff]", 1, 1, cEquip.m_nEnchantGrade );
			}
			else
			{
				//최대 수치.
				m_cEnchantExp.SetExp( "[c6ac4ff]", 1, 1, cEquip.m_nEnchantGrade );
			}
		}
		else
		{
			if( cEquip.m_eEquipmentType == EQUIPMENTTYPE.eBASE.EPIC_SWORD )
			{
				m_cEnchantExp_EpicSword.SetExp( "[c6ac4ff]",
				                               m_cEnchantMgr.m_cTargetInvenItemInfo.cItem.enchantExp, 
				                               cEquip.m_nNeedExp, 
				                               cEquip.m_nEnchantGrade );
			}
			else
			{
				m_cEnchantExp.SetExp( "[c6ac4ff]",
				                     m_cEnchantMgr.m_cTargetInvenItemInfo.cItem.enchantExp, 
				                     cEquip.m_nNeedExp, 
				                     cEquip.m_nEnchantGrade );
			}
		}

		// 버튼 배치.
		if( bIsMax && cEquip.m_eGrade != COMMONTYPE.eGRADE.LEGEND )
		{
			// 강화 버튼 있으면.
			if( cEquip.m_eEquipmentType == EQUIPMENTTYPE.eBASE.EPIC_SWORD )
			{
				m_trBtnOk.localPosition = new Vector3(-130, -272, 0 );
			}
			else
			{
				m_trBtnOk.localPosition = new Vector3(140, -223, 0 );
			}
		}
		else
		{
			if( cEquip.m_eEquipmentType == EQUIPMENTTYPE.eBASE.EPIC_SWORD )
			{
				m_trBtnOk.localPosition = new Vector3(0, -272, 0 );
			}
			else
			{
				m_trBtnOk.localPosition = new Vector3(270, -223, 0 );
			}
		}
	}
	
	/// <summary>
	/// Builds the upgrade result: clears old effects, sets the success or failure title, positions
	/// buttons and the info view, then either starts the success direction with skills and confetti
	/// or fills the retry costs and rates for a failure.
	/// </summary>
	private void SetItemUpgrade()
	{
		int i = 0;

		// Destroys each leftover effect object in the process panel's list before the new
		// direction adds its own.
		for( i=0; i<m_cEnchantMgr.m_cEnchant_Process.m_gObjEffectList.Count; i++ )
		{
			DestroyImmediate( m_cEnchantMgr.m_cEnchant_Process.m_gObjEffectList[i] );
		}

		// Both title decorations use the same sprite, chosen only by the upgrade success flag.
		string sprName = "UPGREAD_SUCCESS";
		if(!m_cEnchantMgr.m_cEnchant_ItemUpGrade.m_bIsSuccessUpgrade )
			sprName = "UPGREAD_FAIL";

		string spriteName = sprName;

		m_cEnchantMgr.m_cEnchant_Process.m_sprTitleDeco_R.spriteName = spriteName;
		m_cEnchantMgr.m_cEnchant_Process.m_sprTitleDeco_L.spriteName = spriteName;

		// Retry buttons start hidden; EndDirection shows them only on failure.
		m_cOneBtnRetry_Gold.gameObject.SetActive( false );
		m_OneBtnRetry_Cash.gameObject.SetActive( false );

		m_trBtnEnchant.gameObject.SetActive(false);

		//버튼 포지션.
		m_trBtnOk.localPosition = m_cEnchantMgr.m_cEnchant_ItemUpGrade.m_bIsSuccessUpgrade ? new Vector3(112, -272, 0) : new Vector3(-320, -258, 0);

		// 성공 실패 애니 재생하기.
		if( m_cEnchantMgr.m_cEnchant_ItemUpGrade.m_bIsSuccessUpgrade )
		{
			// 돋보기 위치 변동
			EquipmentInfo equip = m_cEnchantMgr.m_cTargetItemBase as EquipmentInfo;

			// On success the OK button and info view are placed side by side for non-legend items,
			// leaving room for the enchant button EndDirection shows, and a legend item keeps the
			// OK position set just above.
			if( equip.m_eGrade != COMMONTYPE.eGRADE.LEGEND )
			{
				m_trBtnOk.localPosition = new Vector3( 229, -272, 0 );
				m_gObjInfoView.transform.localPosition = new Vector3(-229, -272, 0);
			}
			else
			{
				m_gObjInfoView.transform.localPosition  = new Vector3( -123, -272, 0 );
			}
		}

		// 아이템 이름.
		m_cEnchantMgr.m_cEnchant_Process.m_lblTargetItemName.text = string.Format(	"{0}{1}", 
		                                                                         	NGUIText.EncodeColor(UI_Manager.Instance.GetGradeColor(m_cEnchantMgr.m_cTargetItemBase.m_eGrade)),
		                                                                         	m_cEnchantMgr.m_cTargetItemBase.m_strName );
		// The name is colored by the item's grade and gets the matching outline color.
		m_cEnchantMgr.m_cEnchant_Process.m_lblTargetItemName.effectColor = UI_Manager.Instance.GetGradeOutLineColor(m_cEnchantMgr.m_cTargetItemBase.m_eGrade);

		if( m_cEnchantMgr.m_cEnchant_ItemUpGrade.m_bIsSuccessUpgrade )
		{
			m_gObjAngelObj.SetActive( true );
			// Unlike the enchant result, the last argument to LoadGameObject is false here.
			objEffectConfetti = Common.Util.LoadGameObject(	AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT,
			                                             	m_gObjAngelObj,
			                                             	CONFETTI_EFFECT,
			                                             	"",
			                                             	false );
			
			Common.Util.setLayerRecursively( objEffectConfetti, LayerMask.NameToLayer( "NGUI" ), true );

			sAudioManager.getInstance().EffectSoundPlay( "SE_enchant_result", true );
			m_cEnchantMgr.m_cEnchant_Process.SetTargetItem( true );

			// 성공일 때만 스킬 표시.
			if( m_cEnchantMgr.m_cTargetItemBase.m_eBaseType == ITEMTYPE.eBASE.AVATAR )
			{
				// The slot flags are cleared first so a previous avatar result cannot make
				// StartUpgradeDirection show a slot for this one.
				m_bSetActiveSkillSlot = false;
				m_bSetPassiveSkillSlot = false;

				// The skill group is looked up for the grade index minus one, using the item's new
				// grade after the upgrade.
				SkillGroupInfo group = ManagerBase<SkillManager>.getInstance().getItem<SkillGroupInfo>((int)SkillManager.eSKILLTABLETYPE.GROUP, m_cEnchantMgr.m_cTargetItemBase.getSkillGroupUID((int)m_cEnchantMgr.m_cTargetItemBase.m_eGrade - 1) );
				List<int> activeSkillGroup = group.getSkillGroup((int)SkillInfo.SKILL_SETTING_TYPE.ACTIVE);
				List<int> passiveSkillGroup = group.getSkillGroup((int)SkillInfo.SKILL_SETTING_TYPE.PASSIVE);

				// Only the first skill code of each group is shown; a missing group gives code 0,
				// which skips that slot.
				int activeSkillCode = activeSkillGroup != null ? activeSkillGroup[0] : 0;
				int passiveSkillCode = passiveSkillGroup != null ? passiveSkillGroup[0] : 0;		

				SkillInfo skillData = null;

				if( activeSkillCode != 0 )
				{
					skillData = ManagerBase<SkillManager>.getInstance().getItem<SkillInfo>( (int)SkillManager.eSKILLTABLETYPE.SKILL, activeSkillCode ) ;
					if( skillData != null )
					{
						m_bSetActiveSkillSlot = true;
						m_cActiveSkillSlot.SetSkillSlot( skillData );

						// The active slot also receives the item's maximum skill level, cast to
						// short.
						m_cActiveSkillSlot.m_shAvatarMaxSkillLv = (short)m_cEnchantMgr.m_cTargetItemBase.m_nSkillMaxLevel;
					}
				}
				
				if( passiveSkillCode != 0 )
				{
					skillData = ManagerBase<SkillManager>.getInstance().getItem<SkillInfo>( (int)SkillManager.eSKILLTABLETYPE.SKILL, passiveSkillCode ) ;
					if( skillData != null )
					{
						m_bSetPassiveSkillSlot = true;
						m_cPassiveSkillSlot.SetSkillSlot( skillData );
					}
				}
			}

			// StartUpgradeDirection reveals the grade badge and skills after its delays and then
			// runs EndDirection to show the buttons.
			StartCoroutine( StartUpgradeDirection() );

			// The chat notice is posted only when the upgraded item is found in the inventory by
			// the manager's sequence ID.
			InvenItemInfo invenItemInfo = BaseListManager<InvenItemManager, InvenItemInfo, Int64>.getInstance().getValueWithKey( m_cEnchantMgr.SeqID );
			if( invenItemInfo != null )
				SingletonTemplate<ChatManager>.Instance.NotifyObtainItem( invenItemInfo , "강화로 획득!" );
		}
		else
		{
			sAudioManager.getInstance().EffectSoundPlay( "SE_enchant_result_fail", true );

			// On failure the OK button appears at once instead of waiting for EndDirection, which
			// later shows it again along with the retry buttons.
			m_trBtnOk.gameObject.SetActive( true );
			m_trBtnEnchant.gameObject.SetActive( false );

			// The deco circle pulses in alpha from 150/255 to 230/255 on failure, replacing the
			// gold tint SetCircleEffect set.
			m_cEnchantMgr.m_cEnchant_Process.m_twDecoCircle.from = new Color( 1f, 1f, 1f, 150f/255f );
			m_cEnchantMgr.m_cEnchant_Process.m_twDecoCircle.to = new Color( 1f, 1f, 1f, 230f/255f );
			m_cEnchantMgr.m_cEnchant_Process.m_twDecoCircle.Play(true);
			
			m_twResultGrade.gameObject.SetActive( false );
		
			// Sums the cost percent of every DEC_COST entry among the upgrade event buffs; other
			// categories are ignored, and with no buffs the sum stays 0.
			int nCostPercent = 0;
			BaseListManager<EventBuffManager, EventBuffTableInfo, int>.getInstance().RefreshBuffValues( eEVENT_PACKETTYPE.EVENT_GAME );
			// 던젼 내부에서만 적용이 되는게 유효 → 로비 진입 시점에서는 CLIENT HP로 타입이 설정되므로, 인게임 이펙트는 초기화 해줘야 한다.

			List<BuffEffectValue> buffValues = BaseListManager<EventBuffManager, EventBuffTableInfo, int>.getInstance().GetInGameBuffValue( eEventBuffType.UPGRADE );
			if (buffValues != null)
			{
				for (i = 0; i < buffValues.Count; ++i)
				{
					eEventBuffCategory eCategory = buffValues[i].m_eCategory;
					
					switch (eCategory)
					{
					case eEventBuffCategory.DEC_COST:
						nCostPercent += buffValues[i].m_nBuffCost;
						break;
					}
				}
			}

			// The buff marker component is added on the first failure and reused on every later
			// one.
			UIAddedBuff isActive = m_lblUpGradeCostValue_Gold.gameObject.GetComponent<UIAddedBuff>();
			if (isActive == null) 
			{ 
				isActive = m_lblUpGradeCostValue_Gold.gameObject.AddComponent<UIAddedBuff>(); 
			}		
			// The gold cost is scaled by (100 + percent) / 100: an upgrade cost of 1000 with a
			// summed percent of 10 gives 1100, and with -10 gives 900. The int cast then truncates
			// any fraction.
			var ItemCost = (m_cEnchantMgr.m_cTargetItemBase.m_nUpgradeCost * ((100 + nCostPercent) * .01f));
			var needGold = (int)ItemCost;

			var buffObj = isActive.Init(nCostPercent);
			if(buffObj != null)
			{
				// A gold cost of zero or less hides the buff marker; otherwise it is moved to a
				// fixed spot next to the cost label.
				if(needGold <= 0)
					buffObj.SetActive(false);
				else
					buffObj.transform.localPosition = new Vector3(290, 29, buffObj.transform.localPosition.z);
			}

			// Each cost label turns red when the account holds less than that cost, and white
			// otherwise.
			m_lblUpGradeCostValue_Gold.color = UserInfo.getInstance().m_cAccountInfo.gold >= needGold ? Color.white : Color.red ; 
			m_lblUpGradeCostValue_Gold.text = string.Format(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("ALLOCATION_GOLD_GOLDCOST"), needGold);
			
			m_lblUpGradeCostValue_Cash.color = UserInfo.getInstance().m_cAccountInfo.cash >= m_cEnchantMgr.m_cTargetItemBase.m_nUpgradeCashCost ? Color.white : Color.red ; 
			m_lblUpGradeCostValue_Cash.text = string.Format(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("ALLOCATION_GOLD_GOLDCOST"), m_cEnchantMgr.m_cTargetItemBase.m_nUpgradeCashCost);
			
			// The stored rate is divided by 10 for display; the cash rate adds 30 and is capped at
			// 100, so a stored 800 shows 80% for gold and 100% for cash, since 110 is over the
			// cap.
			m_lblUpGradeSuccessRate_Gold.text = string.Format( "{0} [c3be10f]{1}%", MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("10015"), (m_cEnchantMgr.m_cTargetItemBase.m_nUpgradeProperty/10) );
			m_lblUpGradeSuccessRate_Cash.text = string.Format( "{0} [da5246]{1}%", MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("10015"), (m_cEnchantMgr.m_cTargetItemBase.m_nUpgradeProperty/10)+30 < 100 ? (m_cEnchantMgr.m_cTargetItemBase.m_nUpgradeProperty/10)+30 : 100 );
			
			//버튼 이벤트 활성 여부.
			m_cOneBtnRetry_Gold.EventActive = UserInfo.getInstance().IsEnoughCost( COMMONTYPE.eCOSTTYPE.GOLD, needGold );
			m_OneBtnRetry_Cash.EventActive = UserInfo.getInstance().IsEnoughCost( COMMONTYPE.eCOSTTYPE.CASH, m_cEnchantMgr.m_cTargetItemBase.m_nUpgradeCashCost );
			StartCoroutine( EndDirection() );

		}
	}

	/// <summary>
	/// Activates the deco circle and tints it by process type. It keeps only one of the two cached
	/// circle effects active: the first is shown for enchants and for no upgrade, the second only
	/// for an upgrade success.
	/// </summary>
	private void SetCircleEffect()
	{
		m_cEnchantMgr.m_cEnchant_Process.m_twDecoCircle.gameObject.SetActive( true );

		switch( m_cEnchantMgr.m_eProcessType )
		{
		case UIEnchantMgr.eEnchantProcessType.PT_ENCHANT_EQUIPMENT:
			{

				if( m_cEnchantMgr.m_cEnchant_Process.m_gObjCircleEffect_Y != null )
					m_cEnchantMgr.m_cEnchant_Process.m_gObjCircleEffect_Y.SetActive(false);

				// Each circle effect is loaded once into the process panel and cached there, so
				// later results only toggle it instead of loading it again.
				if( m_cEnchantMgr.m_cEnchant_Process.m_gObjCircleEffect_B == null )
				{
					m_cEnchantMgr.m_cEnchant_Process.m_gObjCircleEffect_B = Common.Util.LoadGameObject(	AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT,
					                                                                              		m_cEnchantMgr.m_cEnchant_Process.m_gObjTargetDirectionRoot,
					                                                                              		GameDefine.GAME_EFFECT_PREFAB_PATH + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue( RES_TYPE_EFFECT, "NEW_UI_ENCHANT_BEFORE_EFFECT" ),
					                                                                              		"",
					                                                                              		true );

					m_cEnchantMgr.m_cEnchant_Process.m_gObjCircleEffect_B.name = "CircleEffectB";
					Common.Util.setLayerRecursively( m_cEnchantMgr.m_cEnchant_Process.m_gObjCircleEffect_B, LayerMask.NameToLayer( "NGUI" ), true );
				}
				m_cEnchantMgr.m_cEnchant_Process.m_gObjCircleEffect_B.SetActive( true );
				// Enchants tint the circle between two light colors; upgrades use two warm opaque
				// colors instead.
				m_cEnchantMgr.m_cEnchant_Process.m_twDecoCircle.from = new Color( 141f/255f, 220f/255f, 255f/255f );
				m_cEnchantMgr.m_cEnchant_Process.m_twDecoCircle.to = new Color( 70f/255f, 190f/255f, 255f/255f );
				m_cEnchantMgr.m_cEnchant_Process.m_twDecoCircle.Play(true);
			}
			break;
		case UIEnchantMgr.eEnchantProcessType.PT_ITEM_UPGRADE:
			{
				m_cEnchantMgr.m_cEnchant_Process.m_twDecoCircle.from = new Color( 255f/255f, 240f/255f, 160f/255f, 255f/255f );
				m_cEnchantMgr.m_cEnchant_Process.m_twDecoCircle.to = new Color( 255f/255f, 220f/255f, 90f/255f, 255f/255f );
				m_cEnchantMgr.m_cEnchant_Process.m_twDecoCircle.Play(true);

				// A failed upgrade hides both circle effects; the failure path of SetItemUpgrade
				// later restyles the circle itself.
				if( !m_cEnchantMgr.m_cEnchant_ItemUpGrade.m_bIsSuccessUpgrade )
				{
					if( m_cEnchantMgr.m_cEnchant_Process.m_gObjCircleEffect_B != null )
					{
						m_cEnchantMgr.m_cEnchant_Process.m_gObjCircleEffect_B.SetActive(false);
					}
					
					if( m_cEnchantMgr.m_cEnchant_Process.m_gObjCircleEffect_Y != null )
					{
						m_cEnchantMgr.m_cEnchant_Process.m_gObjCircleEffect_Y.SetActive(false);
					}
				}
				else
				{
					// 승급 성공일 때.
					if( m_cEnchantMgr.m_cEnchant_Process.m_gObjCircleEffect_B != null )
					{
						m_cEnchantMgr.m_cEnchant_Process.m_gObjCircleEffect_B.SetActive(false);
					}

					if( m_cEnchantMgr.m_cEnchant_Process.m_gObjCircleEffect_Y == null )
					{
						m_cEnchantMgr.m_cEnchant_Process.m_gObjCircleEffect_Y = Common.Util.LoadGameObject(	AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT,
							m_cEnchantMgr.m_cEnchant_Process.m_gObjTargetDirectionRoot,
							GameDefine.GAME_EFFECT_PREFAB_PATH + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue( RES_TYPE_EFFECT, "UPGRADE_SUCCESS_ORANGE_EFFECT" ),
							"",
							true );
						
						m_cEnchantMgr.m_cEnchant_Process.m_gObjCircleEffect_Y.name = "CircleEffectRing";
						Common.Util.setLayerRecursively( m_cEnchantMgr.m_cEnchant_Process.m_gObjCircleEffect_Y, LayerMask.NameToLayer( "NGUI" ), true );
					}

					m_cEnchantMgr.m_cEnchant_Process.m_gObjCircleEffect_Y.SetActive(true);
				}
			}
			break;
		}
	}

	/// <summary>
	/// Success direction for an upgrade: waits 0.5 seconds, adds an orb effect for avatars and
	/// waits another 0.5, then reveals the grade badge and, for avatars, the skill tweens, slots
	/// and armor light. For a non-avatar, buttons appear at 1.0 + 0.5 seconds; for an avatar, at
	/// 1.0 + 1.5 seconds.
	/// </summary>
	IEnumerator StartUpgradeDirection()
	{
		m_twResultGrade.gameObject.SetActive(false);

		yield return new WaitForSeconds( 0.5f );

		if( m_cEnchantMgr.m_cTargetItemBase.m_eBaseType == ITEMTYPE.eBASE.AVATAR )
		{
			string strOrbName = GameDefine.GAME_EFFECT_PREFAB_PATH + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue( RES_TYPE_EFFECT, "ENCHANT_SUCCESS_AVATAR_EFFECT" );
			GameObject gObjOrb = Common.Util.LoadGameObject(	AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT,
			                                                m_cEnchantMgr.m_cEnchant_Process.m_gObjTargetDirectionRoot,
			                                                strOrbName,
			                                                "",
			                                                true );

			gObjOrb.name = "OrbUpGrade";
			Common.Util.setLayerRecursively( gObjOrb, LayerMask.NameToLayer( "NGUI" ), true );

			// The orb joins the process panel's effect list, so the next SetEquipmentEnchant or
			// SetItemUpgrade destroys it.
			m_cEnchantMgr.m_cEnchant_Process.m_gObjEffectList.Add( gObjOrb );

			yield return new WaitForSeconds( 0.5f );
		}

		m_twResultGrade.gameObject.SetActive(true);
		m_twResultGrade.ResetToBeginning();
		m_twResultGrade.Play(true);

		// The grade sprite is set from the item's current grade, which after a success is already
		// the new grade.
		UI_Manager.Instance.SetGradeTextImg( m_cEnchantMgr.m_cTargetItemBase.m_eGrade, ref m_sprResultGrade );

		if( m_cEnchantMgr.m_cTargetItemBase.m_eBaseType == ITEMTYPE.eBASE.AVATAR )
		{
			for( int i=0; i<m_twSkillDirectionList.Count; i++ )
			{
				m_twSkillDirectionList[i].ResetToBeginning();
				m_twSkillDirectionList[i].Play(true);
			}

			// Slots appear only if SetItemUpgrade found a skill record for them.
			m_cActiveSkillSlot.gameObject.SetActive( m_bSetActiveSkillSlot );
			m_cPassiveSkillSlot.gameObject.SetActive( m_bSetPassiveSkillSlot );

			// SoulArmorLightDirection runs alongside EndDirection: for an avatar its fade starts
			// about 1.8 seconds later and its loops start 1 second after that.
			StartCoroutine( SoulArmorLightDirection() );
		}
		else
		{
			m_cActiveSkillSlot.gameObject.SetActive( false );
			m_cPassiveSkillSlot.gameObject.SetActive( false );
		}
		
		StartCoroutine( EndDirection() );
	}

	/// <summary>
	/// Waits a delay chosen by process type and item type, then shows the buttons that fit the
	/// result. For an enchant it decides whether the upgrade button is offered; for an upgrade it
	/// shows the info view and enchant button on success, or the retry buttons on failure.
	/// </summary>
	IEnumerator EndDirection()
	{
		float fDelayTime = 0f;

		switch( m_cEnchantMgr.m_eProcessType )
		{
		case UIEnchantMgr.eEnchantProcessType.PT_ENCHANT_EQUIPMENT:
			fDelayTime = 0.5f;
			break;
			
		case UIEnchantMgr.eEnchantProcessType.PT_ITEM_UPGRADE:
			{
				// SOULARMOR
				if( m_cEnchantMgr.m_cTargetItemBase.m_eBaseType == ITEMTYPE.eBASE.AVATAR )
				{
					// Avatar upgrades wait 1.5 seconds, both after a success and after a failure,
					// since only the base type is checked here.
					fDelayTime = 1.5f;
				}
				else
				{
					fDelayTime = 0.5f;
				}
			}
			break;
		}

		yield return new WaitForSeconds( fDelayTime );

		switch( m_cEnchantMgr.m_eProcessType )
		{
		case UIEnchantMgr.eEnchantProcessType.PT_ENCHANT_EQUIPMENT:
			{
				m_trBtnOk.gameObject.SetActive(true);
				bool bUpgrade = false;

				EquipmentInfo equip = m_cEnchantMgr.m_cTargetItemBase as EquipmentInfo;
				// The upgrade rule matches the cap test in SetEquipmentEnchant: an epic sword
				// qualifies when its exp meets the needed exp, other items at enchant grade 5 or
				// more, and legend always counts.
				if( equip.m_eBaseType == ITEMTYPE.eBASE.EPIC_SWORD ) 
				{
					if( equip.m_eGrade != COMMONTYPE.eGRADE.LEGEND &&
					   ( equip.m_nNeedExp > m_cEnchantMgr.m_cTargetInvenItemInfo.cItem.enchantExp ) )
					{
						bUpgrade = false;
					}
					else
					{
						bUpgrade = true;
					}
				}
				else
				{
					if( equip.m_eGrade != COMMONTYPE.eGRADE.LEGEND &&
					   ( equip.m_nEnchantGrade < 5 ) )
					{
						bUpgrade = false;
					}
					else
					{
						bUpgrade = true;
					}
				}

				// Legend items already at the top grade never get an upgrade button, even though
				// bUpgrade is true for them.
				if( bUpgrade && equip.m_eGrade != COMMONTYPE.eGRADE.LEGEND )
				{
					if( m_cEnchantMgr.m_cTargetItemBase.m_eBaseType == ITEMTYPE.eBASE.EPIC_SWORD )
					{
						// 승급버튼.
						m_gBtnUpgrade_EpicSword.SetActive(true);
					}
					else
					{
						m_gBtnUpgrade.SetActive(true);
					}
				}
			}
			break;
			
		case UIEnchantMgr.eEnchantProcessType.PT_ITEM_UPGRADE:
			{
				m_trBtnOk.gameObject.SetActive(true);
				if( m_cEnchantMgr.m_cEnchant_ItemUpGrade.m_bIsSuccessUpgrade )
				{
					m_gObjInfoView.SetActive( true );

					// 강화 버튼
					EquipmentInfo equip = m_cEnchantMgr.m_cTargetItemBase as EquipmentInfo;
					if(  equip.m_eGrade != COMMONTYPE.eGRADE.LEGEND )
					{
						m_trBtnEnchant.gameObject.SetActive( true );
					}
				}
				// Retry buttons are shown exactly when the upgrade failed; they are hidden again
				// on success.
				m_cOneBtnRetry_Gold.gameObject.SetActive( !m_cEnchantMgr.m_cEnchant_ItemUpGrade.m_bIsSuccessUpgrade );
				m_OneBtnRetry_Cash.gameObject.SetActive( !m_cEnchantMgr.m_cEnchant_ItemUpGrade.m_bIsSuccessUpgrade  );
			}
			break;
		}
	}

	/// <summary>
	/// Prepares the soul armor fade: after 1.8 seconds it gathers every material of the loaded 3D
	/// object's mesh renderers and resets the fade clock so Update begins at 255. One second later
	/// it starts the looping skill tweens.
	/// </summary>
	IEnumerator SoulArmorLightDirection()
	{
		yield return new WaitForSeconds( 1.8f );

		if( m_matSoulArmorList == null ) m_matSoulArmorList = new List<Material>();
		m_matSoulArmorList.Clear();

		MeshRenderer[] arrMesh = m_cEnchantMgr.m_cEnchant_Process.m_gObj3DLoadObj.GetComponentsInChildren<MeshRenderer>(true);
		if( arrMesh != null )
		{
			for( int i=0; i<arrMesh.Length; i++ )
			{
				for( int j=0; j<arrMesh[i].materials.Length; j++ )
				{
					// Reading Renderer.materials yields per-renderer material instances, so the
					// color change affects only this displayed object.
					m_matSoulArmorList.Add( arrMesh[i].materials[j] );
				}
			}
		}
		else
		{
			yield break;
		}

		// Resetting the clock here, after the list is filled, makes Update's fade start at its
		// first step instead of jumping to the final grey.
		m_fElapseTime = 0f;

		yield return new WaitForSeconds( 1f );

		for( int i=0; i<m_twSkillDirectionLoopList.Count; i++ )
		{
			m_twSkillDirectionLoopList[i].ResetToBeginning();
			m_twSkillDirectionLoopList[i].PlayForward();
		}

	}

	/// <summary>
	/// Handles the OK and enchant buttons on the result. Button index 1 means going on to enchant;
	/// any other index closes the enchant screen. It then refreshes the hero management screen and,
	/// for rare avatar upgrades, recomputes hero elements and the combo skill.
	/// </summary>
	private void OnEnchantOk( GameObject _gObjsender )
	{
		UIHeroManage ui = UI_Manager.Instance.GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE);

		// Nothing happens when the hero management screen, the sender or its button component is
		// missing.
		if( ui == null ) return;
		if( _gObjsender == null ) return;

		UIOneButtonInstance oneBtn = _gObjsender.GetComponent<UIOneButtonInstance>();
		
		if( oneBtn == null ) return;

		int nIndex = oneBtn.m_nBtnIndex;

		switch( m_cEnchantMgr.m_eProcessType )
		{
		// For an enchant that has not reached the cap, the handler only hides the process panel,
		// refreshes the manager and returns, skipping the screen refreshes below.
		case UIEnchantMgr.eEnchantProcessType.PT_ENCHANT_EQUIPMENT:
			{
				// 강화/승급 가능 여부 판단.
				bool bIsNotLegend = m_cEnchantMgr.m_cTargetItemBase.m_eGrade != COMMONTYPE.eGRADE.LEGEND;
				bool bUpgrade = false;

				if( m_cEnchantMgr.m_cTargetItemBase.m_eBaseType == ITEMTYPE.eBASE.EPIC_SWORD )
				{
					// Same rule as EndDirection, written as a negation: an epic sword can be
					// upgraded unless it is non-legend and still short of the needed exp.
					bUpgrade = !( bIsNotLegend && m_cEnchantMgr.m_cTargetItemBase.m_nNeedExp > m_cEnchantMgr.m_cTargetInvenItemInfo.cItem.enchantExp );
				}
				else
				{
					bUpgrade = !bIsNotLegend || m_cEnchantMgr.m_cTargetItemBase.m_nEnchantGrade >= 5;
				}

				if( !bUpgrade )
				{
					m_cEnchantMgr.m_cEnchant_Process.gameObject.SetActive( false );
					m_cEnchantMgr.Update_Info();
					return;
				}
			}
			break;
		// On the epic sword tab, a finished epic sword upgrade rebuilds the epic sword list for
		// the selected hero's class, attaching the list first when it does not exist.
		case UIEnchantMgr.eEnchantProcessType.PT_ITEM_UPGRADE:
			// 에픽소드 승급 가능시
			if( ui.m_eHeroManageTabState==UIHeroManage.eHeroManageTabState.EHMTS_EPIC_SWORD && m_cEnchantMgr.m_cTargetItemBase.m_eBaseType == ITEMTYPE.eBASE.EPIC_SWORD )
			{
				InvenHeroInfo hero = BaseListManager<InvenHeroManager, InvenHeroInfo, Int64>.getInstance().getValueWithKey((Int64)ui.m_cCharTabList.GetSelectCharUID());
				if(hero != null)
				{
					if( ui.m_cEpicSword_List == null ) ui.AttachEpicSwordList();
					ui.m_cEpicSword_List.SetEpicSwordList(hero.getHeroInfo().m_eClassType);
				}
			}
			break;
		}

		bool bRefreshCharList = false;
		
		if( m_cEnchantMgr.m_eProcessType == UIEnchantMgr.eEnchantProcessType.PT_ITEM_UPGRADE )
		{
			EquipmentInfo equip = m_cEnchantMgr.m_cTargetItemBase as EquipmentInfo;

			// Epic swords skip the item info popup that other upgraded items reopen.
			if( m_cEnchantMgr.m_cTargetItemBase.m_eBaseType != ITEMTYPE.eBASE.EPIC_SWORD )
			{
				ui.ShowItemInfo(	m_cEnchantMgr.m_cTargetInvenItemInfo.m_lSequence,
				                m_cEnchantMgr.m_cTargetInvenItemInfo.m_bIsEquip ? UIEquipmentInfoPop.eItemInfoPopType.IIPT_EQUIP_ITEM : UIEquipmentInfoPop.eItemInfoPopType.IIPT_INVEN_ITEM,
				                true, ITEMTYPE.eBASE.UNKNOWN, EQUIPMENTTYPE.eEQUIP.UNKNOWN, true );
								
			}

			// 강화화면 이동.
			if( nIndex == 1 && equip.m_eGrade != COMMONTYPE.eGRADE.LEGEND )
			{
				ui.ShowEnchant( true, m_cEnchantMgr.m_cTargetInvenItemInfo.m_lSequence, UIEnchantMgr.eEnchantProcessType.PT_ENCHANT_EQUIPMENT );
				bRefreshCharList = true;
			}

			if( m_cEnchantMgr.m_cTargetItemBase.m_eBaseType == ITEMTYPE.eBASE.AVATAR )
			{
				// Rare and legend avatars reset the parts view's previous avatar item for the
				// selected hero.
				if( m_cEnchantMgr.m_cTargetItemBase.m_eGrade == COMMONTYPE.eGRADE.RARE || m_cEnchantMgr.m_cTargetItemBase.m_eGrade == COMMONTYPE.eGRADE.LEGEND )
				{
					ui.m_cPartsView.InitPrevEquipItem( ui.m_cCharTabList.GetSelectCharUID(), EQUIPMENTTYPE.eEQUIP.AVATAR );
				}

				// For a rare avatar, compares the heroes in the stage formation before and after
				// rebuilding the hero element list, and resets the combo skill when their element
				// makeup no longer matches.
				if( m_cEnchantMgr.m_cTargetItemBase.m_eGrade == COMMONTYPE.eGRADE.RARE )
				{
					// 소울 아머에 대해 검사.
					List<ElementTypeCheck> 	eElements = UserInfo.getInstance().m_eHeroElementList;			// 전체
					// Keeps the old entries of formation heroes with a real element; this must be
					// filled before the Clear below, because eElements is the same list object as
					// m_eHeroElementList.
					List<ElementTypeCheck>	eCheckList = new List<ElementTypeCheck>();						// 편성하고 있는 캐릭터.
					
					int nFormationCount = 0;																		// 전체 편성 수
					
					int[]	lFormations = UserInfo.getInstance().m_cStageFormation.lFormations;
					// A formation slot of 0 is empty; each filled slot counts once if its hero had
					// an element other than UNKNOWN or Normal.
					for (int i = 0; i < lFormations.Length; ++i)
					{
						// 편성되지 않았으면,
						if (lFormations[i] == 0) continue;
						
						for (int j = 0; j < eElements.Count; ++j)
						{
							if (eElements[j].m_element == eELEMENTTYPE.UNKNOWN) { continue; }
							if (eElements[j].m_element == eELEMENTTYPE.Normal) { continue; }
							
							if (lFormations[i] != eElements[j].m_nHeroCode) continue;
							
							nFormationCount++;
							eCheckList.Add( eElements[j] );
							break;
						}
					}
					
					
					Dictionary<int, HeroInfo>			mapAll	= ManagerBase<HeroManager>.getInstance().getItemsAll<Int32, HeroInfo>( (int)HEROTYPE.UNKNOWN );
					
					// Rebuilds the list from every hero in the hero table that the player owns,
					// using the attribute of the equipped soul armor, or UNKNOWN when there is
					// none.
					UserInfo.getInstance().m_eHeroElementList.Clear();
					
					foreach (KeyValuePair<Int32, HeroInfo> kvp in mapAll)
					{
						InvenHeroInfo	hero	= BaseListManager<InvenHeroManager, InvenHeroInfo, Int64>.getInstance().getValueWithKey( (Int64)kvp.Key );
						if ( hero == null)	{ continue; }
						
						// Soul Armor 가져온다.
						InvenItemInfo soulArmorItem = hero.getEquipItemInfo( EQUIPMENTTYPE.eEQUIP.AVATAR );
						if( soulArmorItem == null )
						{
							UserInfo.getInstance().m_eHeroElementList.Add( new ElementTypeCheck( eELEMENTTYPE.UNKNOWN, hero.code ) );
							continue;
						}
						
						ItemBase soulArmorBase = soulArmorItem.getItemInfo( ITEMTYPE.eBASE.AVATAR, false );
						if( soulArmorBase == null )
						{
							UserInfo.getInstance().m_eHeroElementList.Add( new ElementTypeCheck( eELEMENTTYPE.UNKNOWN, hero.code ) );
							continue;
						}
						
						UserInfo.getInstance().m_eHeroElementList.Add( new ElementTypeCheck( soulArmorBase.m_eAttr, hero.code ) );
					}
					
					// Active 캐릭터.
					InvenHeroInfo	invenHeroInfo		= BaseListManager<InvenHeroManager, InvenHeroInfo, Int64>.getInstance().getValueWithKey( (Int64)ui.m_cCharTabList.GetSelectCharUID() );
					Dictionary<int, UICharacter>		dicAll				= ui.m_cCharTabList.GetCharacters();
					dicAll[ invenHeroInfo.code ].SetSoulArmorInfo( invenHeroInfo );
					ui.UseComboSkillRefresh();
					
					// 전체 종류 Element 비교
					List<ElementTypeCheck> 	eElementsChecked = UserInfo.getInstance().m_eHeroElementList;			// 전체
					int nTotalHeroCount = 0;
					int nTotalElementCount = 0;
					for (int i = 0; i < eElementsChecked.Count; ++i)
					{
						eElementsChecked[i].Init();
					}
					
					lFormations = UserInfo.getInstance().m_cStageFormation.lFormations;
					// Per filled slot, eHeroElement starts at UNKNOWN, so nTotalElementCount grows
					// by one for each formation hero with a real element; nTotalHeroCount grows
					// when that element equals any element kept in eCheckList.
					for (int i = 0; i < lFormations.Length; ++i)
					{
						// 편성되지 않았으면,
						if (lFormations[i] == 0) continue;
						
						eELEMENTTYPE eHeroElement = eELEMENTTYPE.UNKNOWN;
						
						for (int j = 0; j < eElementsChecked.Count; ++j)
						{
							if (lFormations[i] != eElementsChecked[j].m_nHeroCode) continue;
							
							if (eElementsChecked[j].m_IsDone) continue;
							
							if (eElementsChecked[j].m_element == eELEMENTTYPE.UNKNOWN) { continue; }
							if (eElementsChecked[j].m_element == eELEMENTTYPE.Normal) { continue; }
							
							if (eHeroElement != eElementsChecked[j].m_element)
							{
								eHeroElement = eElementsChecked[j].m_element;
								nTotalElementCount++; 	// 종류
							}
							
							for (int k = 0; k < eCheckList.Count; ++k)
							{
								if (eElementsChecked[j].m_element == eCheckList[k].m_element)
								{
									
									nTotalHeroCount++; 			// 수
									eElementsChecked[j].m_IsDone = true;
									break;
								}
							}
						}
					}
					
					// Example: three formation heroes with real elements before give
					// nFormationCount 3; if the selected hero's new armor leaves it with Normal,
					// the element count drops to 2 and the combo skill is reset.
					if (nFormationCount != nTotalHeroCount || nFormationCount != nTotalElementCount)	// 수량 또는 타입이 조건만족 바뀌었으면,
					{
						SkillInfo targetSkill = null;
						
						List<SkillInfo>			lsComboSkillInfo			= BaseListManager<InvenHeroManager, InvenHeroInfo, Int64>.getInstance().GetPossibleComboSkills();
						if (lsComboSkillInfo != null)
						{
							if (lsComboSkillInfo.Count > 0)
							{
								// The combo skill is set to the first possible combo, or to null
								// when none is possible.
								targetSkill = lsComboSkillInfo[0];				// select Equipment's skill.
							}
						}
						BaseListManager<InvenHeroManager, InvenHeroInfo, Int64>.getInstance().SetSkillCombo( targetSkill );
					}
				}
			}
		}

		// The enchant screen is closed unless the handler has just reopened it in enchant mode
		// above.
		if( nIndex == 1 )
		{
			if( !bRefreshCharList )
			{
				ui.ShowEnchant( false, 0, UIEnchantMgr.eEnchantProcessType.PT_NONE );
			}
		}
		else
		{
			ui.ShowEnchant( false, 0, UIEnchantMgr.eEnchantProcessType.PT_NONE );
		}

		ui.m_cInventoryBag.SetSelectMaterialUI( false );
		ui.m_cPartsView.SetInfo( ui.m_cCharTabList.GetSelectCharUID(), true, true );        // Parts View 배틀파워만 갱신.
		ui.m_cInventoryBag.m_cItemList.Refresh();//특히, 인벤 선택한 장비 아이템의 배틀 파워 Diff값 표시시 Refresh를 해줘야 한다.

		ui.m_cInventoryBag.m_cItemList.CompareBattlePow( ui.m_cCharTabList.GetSelectCharUID() );

		// The manager refreshes last, after the hero management screen reflects the new item.
		m_cEnchantMgr.Update_Info();
	}

	/// <summary>
	/// Reopens the enchant screen in upgrade mode for the same inventory item.
	/// </summary>
	private void OnUpgrade( GameObject _gObjsender )
	{
		UIHeroManage ui = UI_Manager.Instance.GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE);

		if( ui != null )
		{
			ui.ShowEnchant( true, m_cEnchantMgr.m_cTargetInvenItemInfo.m_lSequence, UIEnchantMgr.eEnchantProcessType.PT_ITEM_UPGRADE );
		}
	}

	/// <summary>
	/// Retries a failed upgrade: button index 0 pays with gold and any other index with cash, then
	/// the manager runs the process again.
	/// </summary>
	private void OnUpgradeRetry( GameObject _gObjsender )
	{
		UIOneButtonInstance oneBtn = _gObjsender.GetComponent<UIOneButtonInstance>();

		if( oneBtn == null ) return;

		m_cEnchantMgr.m_cEnchant_ItemUpGrade.m_eCostType = oneBtn.m_nBtnIndex == 0 ? COMMONTYPE.eCOSTTYPE.GOLD : COMMONTYPE.eCOSTTYPE.CASH;

		m_cEnchantMgr.EnchantProcess(true);
	}

	/// <summary>
	/// Opens a detail popup for the result item, looked up by its inventory item code; a code
	/// missing from the item table logs an error and opens nothing.
	/// </summary>
	private void OnViewDetail()
	{
		int nItemCode = m_cEnchantMgr.m_cTargetInvenItemInfo.cItem.code;

		ItemBase Itembase = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>( nItemCode );

		if( Itembase == null )
		{
			Debug.LogError( "Result View Item Null! : " + nItemCode .ToString() + " check ItemInfoTable");
			return;
		}

		UI_Manager.Instance.OpenView( eUI_InstanceType.EUI_POPUP_COMMON, false );
		UIPopup_Common uiCommon = UI_Manager.Instance.GetUI_Script<UIPopup_Common>( eUI_InstanceType.EUI_POPUP_COMMON );

		// Jewelry uses the single item slot popup, avatars use the item info popup built from the
		// inventory entry, and everything else uses the table item with difference values hidden.
		if( Itembase.m_eBaseType == ITEMTYPE.eBASE.JEWELRY )
		{
			UIPopup_ItemSlot_1 slot = (UIPopup_ItemSlot_1)uiCommon.ShowPopup( UIPopup_Common.ePopupType.PT_ITEMSLOT_1 );

			if( slot != null )
				slot.SetInfo( Itembase );
		}
		else if( Itembase.m_eBaseType == ITEMTYPE.eBASE.AVATAR )
		{//강화 이후니까, 현재 강화된 스펙으로 보여준다.
			UIPopup_ItemInfo popup = (UIPopup_ItemInfo)uiCommon.ShowPopup( UIPopup_Common.ePopupType.PT_ITEM_INFO );
			if( popup != null )
			{
				popup.SetAvatarInfoWithSkill( m_cEnchantMgr.m_cTargetInvenItemInfo );
				popup.ShowCloseButton( false );
			}
		}
		else
		{
			UIPopup_ItemInfo popup = (UIPopup_ItemInfo)uiCommon.ShowPopup( UIPopup_Common.ePopupType.PT_ITEM_INFO );

			if( popup != null )
			{
				popup.SetInfo( UIPopup_ItemInfo.ePopupItemInfoType.DEFAULT_TYPE, Itembase );
				popup.m_cBasicInfo.ShowDifferValue( false );
				popup.ShowCloseButton( false );
			}
		}
	}

	/// <summary>
	/// Passes the manager reference and each inspector reference, tween array and list to
	/// Common.Util.Del by ref when the component is destroyed.
	/// </summary>
	public void OnDestroy()
	{
		Common.Util.Del( ref m_cEnchantMgr );
		
		Common.Util.Del( ref m_trBtnOk );
		Common.Util.Del( ref m_gBtnUpgrade );
		Common.Util.Del( ref m_gBtnUpgrade_EpicSword );
		Common.Util.Del( ref m_gObjEquipmentEnchant );
		Common.Util.Del( ref m_cEnchantExp );
		Common.Util.Del( ref m_gObjEpicSwordEnchant );
		Common.Util.Del( ref m_cEnchantExp_EpicSword );
		Common.Util.Del( ref m_cTween_EnchantGrade_Scale );
		Common.Util.Del( ref m_sprPerfectEnchantGrade );
		Common.Util.Del( ref m_gObjEquipmentResult );
		Common.Util.Del( ref m_arrTwEquipmentResult );
		Common.Util.Del( ref m_lblEnchantValue );
		Common.Util.Del( ref m_lblFirstStatName );
		Common.Util.Del( ref m_lblSecondStatName );
		Common.Util.Del( ref m_lblFirstStatValue );
		Common.Util.Del( ref m_lblSecondStatValue );
		Common.Util.Del( ref m_lblFirstStat_Compare );
		Common.Util.Del( ref m_lblSecondStat_Compare );
		Common.Util.Del( ref m_gObjItemUpGrade );
		Common.Util.Del( ref m_twResultGrade );
		Common.Util.Del( ref m_sprResultGrade );
		Common.Util.Del( ref m_cOneBtnRetry_Gold );
		Common.Util.Del( ref m_lblUpGradeSuccessRate_Gold );
		Common.Util.Del( ref m_lblUpGradeCostValue_Gold );
		Common.Util.Del( ref m_OneBtnRetry_Cash );
		Common.Util.Del( ref m_lblUpGradeSuccessRate_Cash );
		Common.Util.Del( ref m_lblUpGradeCostValue_Cash );
		Common.Util.Del( ref m_gObjNewSkillInfo );
		Common.Util.Del( ref m_twSkillDirectionList );
		Common.Util.Del( ref m_twSkillDirectionLoopList );
		Common.Util.Del( ref m_cActiveSkillSlot );
		Common.Util.Del( ref m_cPassiveSkillSlot );
		Common.Util.Del( ref m_matSoulArmorList );
	}


	// TW Callback
	public void SoundPlayGradeMark()
	{
		// Reveal sound played when a tween calls this method.
		sAudioManager.getInstance().EffectSoundPlay( "SE_important_result_item_reveal", true );

	}
}
