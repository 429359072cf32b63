/*
 * Shows a soul armor item in a popup. ChangeInfo looks up the item by UID and clears the previous
 * texts and model. It then fills the 3D model, name, grade, attribute, element percent, item
 * score, fixed options, description and the active and passive skill slots. ShowPopup plays an
 * effect sound, calls ChangeInfo and then opens the popup, so the content is ready when it
 * appears. The spawned model lives in m_gObjSoulArmor until the next ResetInfo destroys it.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
/// <summary>
/// 영혼무기 관리 팝업
/// </summary>
public class UISoulArmorPopup : UIPopupBase
{
	/// <summary>
	/// ResetInfo sets this to -1, and a successful ChangeInfo sets it to the shown item's UID.
	/// </summary>
	int			m_nUID						= 0;
	public UILabel			m_lblItemName;
	public UISprite 		m_sprGrade;
	public UISprite 		m_sprAttribute;
	public UILabel			m_lblBattlePowerValue;
	public List<UILabel>		m_lOptionValue;										// 고정 옵션 3개
	public UILabel			m_lblDescriptionValue;								// 설명
	public GameObject		m_gObjSkillInfo;										// 사용 가능한 스킬 정보를 볼 수 있는 버튼 
	public GameObject		m_gObjClose;											// 닫기 버튼 X키

	//3d 관련 UI
	public GameObject 		m_gObjSoulArmorRoot;									// 장비 아바타 붙을곳 
	[HideInInspector] public GameObject	m_gObjSoulArmor			= null;	

	//Side탭
	public GameObject		m_gObjArrowPrev;										// 버튼 < - 
	public GameObject		m_gObjArrowNext;										// 버튼 - >

	public UICollection_SkillSlot[] m_arrActiveSkill;								// 액티브 스킬
	public UICollection_SkillSlot[] m_arrPassiveSkill;								// 패시브 스킬.

	public UILabel		m_lbElementValue;

	ItemBase m_cItemBase	= null;

	public override void Awake()
	{
		base.Awake();
	}
	void Start()
	{
	}

	// 기본레벨로 보여주는 팝업
	public void ShowPopup(int _nUID)
	{
		ShowPopup(_nUID ,1);

	}
	public void ShowPopup(int _nUID , int _nLevel)
	{
		AudioSource source = sAudioManager.getInstance().EffectSoundPlay(StringsManager.GetString(167058),true);
		ChangeInfo(_nUID , _nLevel);
		base.OpenPopup();
	}
	public void ChangeInfo(int _nUID ,int _nLevel)
	{
		// Resetting first removes the old model and texts, so a failed lookup leaves the popup
		// blank rather than showing the previous item.
		ResetInfo();
		//GetItemInfo
		ItemBase kItem = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(_nUID);
		
		if (kItem == null)
		{
			Debug.LogError("Invalid Item!!! UID : " + _nUID + " pos : UIEquipInfo_System.ChangeInfo");
			return;
		}
		m_nUID = _nUID;
		SetMainView(kItem , _nLevel);

		SetInfoView(kItem ,_nLevel);
		SetSkillInfo(kItem);
		
		m_cItemBase = kItem;	
	}
	public void EnableArrows( bool _bEnable)
	{
	}

	public override void ClosePopup()
	{
		base.ClosePopup();
	}
	
	private void ResetInfo()
	{
		m_nUID = -1;

		//Model
		if(m_gObjSoulArmor != null)
			UnityEngine.GameObject.DestroyImmediate(m_gObjSoulArmor);

		m_lblItemName.text = string.Empty;
		m_lblBattlePowerValue.text = string.Empty;
		m_lblDescriptionValue.text = string.Empty;
	}
	
	private void SetMainView(ItemBase _cItemBase , int _nLevel = 1)
	{
		m_gObjSoulArmor = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT , m_gObjSoulArmorRoot ,_cItemBase.getResPath(0),"",true);		
		
		// Sets the layer on the root and all its children, including the model just loaded.
		Common.Util.setLayerRecursively(m_gObjSoulArmorRoot , UnityEngine.LayerMask.NameToLayer(StringsManager.GetString(176176)), true);

		//무기 착용하고 있는 모습으로 보여주기
		COMMONTYPE.eCLASS nClass = _cItemBase.m_eLimitClass;
		// Items with a class limit are shown worn. A dummy hero gets this item in the AVATAR slot
		// and the class's basic weapon in the EPIC_SWORD slot.
		if(nClass != COMMONTYPE.eCLASS.Invalid)
		{
			InvenHeroInfo HeroEquipInfo = new InvenHeroInfo(); 

			HeroEquipInfo.setEquipDummyItem(EQUIPMENTTYPE.eEQUIP.AVATAR, _cItemBase.m_nUID, true);
			
			// The class value is cast to eBasicWeaponForAvatar by number, and that enum's string
			// value is parsed as the weapon ID.
			int nEpicID = int.Parse(StringEnum.GetStringValue((eBasicWeaponForAvatar)nClass));
			HeroEquipInfo.code = (int)nClass;
			HeroEquipInfo.setEquipDummyItem(EQUIPMENTTYPE.eEQUIP.EPIC_SWORD, nEpicID, true);
			
			if(HeroEquipInfo != null)
			{
				
				ChangeItemLook.changeWeapon(ref m_gObjSoulArmor , nClass , HeroEquipInfo);

				string animation = StringsManager.GetAnimationString(eANIMATIONCLIP.Idle_002);

				// Idle_002 becomes the default clip when the model has it, otherwise Idle_001.
				// Playback below uses the same fallback.
				AnimationClip kClip = m_gObjSoulArmor.animation.GetClip(animation);
				
				if (kClip == null)
				{
					animation = StringsManager.GetAnimationString(eANIMATIONCLIP.Idle_001);						
				}
				
				m_gObjSoulArmor.animation.clip = m_gObjSoulArmor.animation.GetClip(animation);

				if(!Common.Util.playAnimation(m_gObjSoulArmor , eANIMATIONCLIP.Idle_002,0.0f))
				{
					bool t = Common.Util.playAnimation(m_gObjSoulArmor , eANIMATIONCLIP.Idle_001,0.0f);
				}
			}
		}
		
		//BasicInfo
		m_lblItemName.text			= _cItemBase.m_strName;

		EquipmentInfo kInfo = _cItemBase as EquipmentInfo;

		kInfo.SetGradeImg(ref m_sprGrade);
		m_sprGrade.MakePixelPerfect();
		
		m_sprAttribute.spriteName	= UI_Manager.Instance.GetAttributeImageName(kInfo.m_eAttr);
		
		// For example, a counter percent of 15 is shown as "15%".
		m_lbElementValue.text		= string.Format("{0}%",_cItemBase.GetElementCounterPercent());
	}

	private void SetInfoView(ItemBase _cItemBase, int _nLevel = 1)
	{
		SetBasicInfo(_cItemBase , _nLevel);
		SetOptionInfo(_cItemBase, _nLevel);
		SetDesction(_cItemBase);
	}

	private void SetSkillInfo(ItemBase _cItemBase)
	{
		//액티브스킬과 패시브스킬 그룹을 가지고 있음
		List<int> lSkillGroupUIDs = new List<int>();
		// Scans skill group slots 0 to 5; a UID of 0 marks an empty slot.
		for(int i = 0 ; i < 6 ; i++)
		{
			int nGroupSkillUID = _cItemBase.getSkillGroupUID(i);
			if(nGroupSkillUID == 0)
				continue;
			lSkillGroupUIDs.Add(nGroupSkillUID);
		}

		//스킬 그룹의 UID로 스킬정보 가져오기
		
		List<int> iActiveUIds = new List<int>();
		iActiveUIds.Clear();
		List<int> iPassiveUIds = new List<int>();
		iPassiveUIds.Clear();
		
		//리스트에서 리스트 UID를 가지고 옴
		for(int i = 0 ; i < lSkillGroupUIDs.Count ; i++)
		{
			SkillGroupInfo kGroupInfo = ManagerBase<SkillManager>.getInstance().getItem<SkillGroupInfo>(SkillManager.TYPE_SKILL_GROUP ,lSkillGroupUIDs[i]);
			
			// Group type 1 lists active skills and type 2 passive ones; a null list adds nothing.
			List<int> ActiveSkillIDs = kGroupInfo.getSkillGroup(1);
			List<int> PassiveSkillIDs = kGroupInfo.getSkillGroup(2);

			if(ActiveSkillIDs != null)
			{
				for(int j = 0 ; j < ActiveSkillIDs.Count ; j++)
				{
					int SkillID = ActiveSkillIDs[j];
					iActiveUIds.Add(SkillID);
				}
			}

			if(PassiveSkillIDs != null)
			{
				for(int j = 0 ; j < PassiveSkillIDs.Count ; j++)
				{
					int SkillID = PassiveSkillIDs[j];
					iPassiveUIds.Add(SkillID);
				}
			}
		}
		
		//스킬 UID로 스킬 정보를 보여줌
		Dictionary<int , SkillInfo> dicActive = ManagerBase<SkillManager>.getInstance().getItems(iActiveUIds);
		Dictionary<int , SkillInfo>.Enumerator iter = dicActive.GetEnumerator();

		List<SkillInfo> lActiveSkillInfo = new List<SkillInfo>();
		
		while(iter.MoveNext())
		{
			KeyValuePair<int , SkillInfo> ksetPair = iter.Current;
			SkillInfo kSkillInfo = ksetPair.Value;
			
			// Each SkillInfo the manager returns gets the item's skill max level written onto it
			// before it is displayed.
			kSkillInfo.m_shMaxLevel = (short)_cItemBase.m_nSkillMaxLevel;
			
			lActiveSkillInfo.Add(kSkillInfo);						
		}

		// Slots are filled in the dictionary's enumeration order, and slots past the skill count
		// are locked. With 2 active skills and 4 slots, slots 0 and 1 are filled and slots 2 and 3
		// are locked.
		for(int i = 0 ; i < m_arrActiveSkill.Length; ++i)
		{						
			if(i >= lActiveSkillInfo.Count)
			{
				m_arrActiveSkill[i].OnLock();
			}
			else
			{
				if(lActiveSkillInfo[i] != null)
					m_arrActiveSkill[i].SetSkillInfo(lActiveSkillInfo[i]);
			}
		}
		
		dicActive.Clear();
		
		dicActive = ManagerBase<SkillManager>.getInstance().getItems(iPassiveUIds);
		
		iter = dicActive.GetEnumerator();
		
		// The same list is cleared and reused for the passive skills.
		lActiveSkillInfo.Clear();
		
		while(iter.MoveNext())
		{
			KeyValuePair<int , SkillInfo> kSetPair = iter.Current;
			SkillInfo kSkillInfo = kSetPair.Value;
			
			kSkillInfo.m_shMaxLevel = (short)_cItemBase.m_nSkillMaxLevel;
			
			lActiveSkillInfo.Add(kSkillInfo);						
		}
		
		for(int i = 0 ; i < m_arrPassiveSkill.Length; ++i)
		{					
			if(i >= lActiveSkillInfo.Count)
			{
				m_arrPassiveSkill[i].OnLock();
			}
			else
			{
				if(lActiveSkillInfo[i] != null)
					m_arrPassiveSkill[i].SetSkillInfo(lActiveSkillInfo[i]);
			}
		}
		
		
	}

	//확장전투력 값 표시
	private void SetBasicInfo(ItemBase _cItemBase, int _nLevel = 1)
	{
		m_lblBattlePowerValue.text	= Common.Util.GetCommaString(_cItemBase.m_nItemScore);
	
	}

	//옵션정보 표시
	private void SetOptionInfo(ItemBase _cItemBase, int _nLevel = 1)
	{
		// With 3 labels and 2 fixed options, labels 0 and 1 get option text and label 2 stays
		// empty.
		int nChildIndex = 0;
		int nFixedOptionCount = _cItemBase.getFixedOptionCount();
		
		// Clearing every label first keeps the previous item's text out of labels this item does
		// not fill.
		for(int i = 0 ; i < m_lOptionValue.Count ; i++)
			m_lOptionValue[i].text = string.Empty;

		// Labels at or past the fixed option count stay empty, and nChildIndex always
		// equals i.
		for(int i = 0 ; i < m_lOptionValue.Count ; i++)
		{
			if(i < nFixedOptionCount)
			{
				// Indexes the fixed option list by i, so the list must hold at least
				// getFixedOptionCount entries.
				ItemOptionInfo optionInfo = _cItemBase.getFixedOptionInfoList()[i];
				
				if(optionInfo == null)
				{
					Debug.LogError("Invalid Background texture - UIEquipInfo_System.SetOptionInfo");
					// A null option stops filling, so the remaining labels stay empty.
					return;
				}
				
				m_lOptionValue[nChildIndex].text = optionInfo.getOptionInfo(false);
			}
			nChildIndex++;
		}
	}
	
	private void SetDesction(ItemBase _cItemBase)
	{
		m_lblDescriptionValue.text	= _cItemBase.getDescription() ?? string.Empty;
	}	

	public void OnClickBattleInfo(GameObject _gObjSender)
	{
		if (m_cItemBase == null)
			return;				

		// Shows an ExpeditionRankUp tooltip anchored at the sender's transform. Nothing is shown
		// before an item has been loaded.
		int eToolTecType = (int)eTooltipType.ExpeditionRankUp;
		GameTooltip.Show((eTooltipType)eToolTecType, m_cItemBase, _gObjSender.transform);

	}
	
	public override void OnDestroy()
	{
		// Passes each serialized reference and the spawned model to Common.Util.Del by ref.
		Common.Util.Del<UILabel>(ref m_lblItemName);
		Common.Util.Del<UISprite>(ref m_sprGrade);
		Common.Util.Del<UISprite>(ref m_sprAttribute);
		Common.Util.Del<UILabel>(ref m_lblBattlePowerValue);
		Common.Util.Del<UILabel>(ref m_lOptionValue);
		Common.Util.Del<UILabel>(ref m_lblDescriptionValue);
		Common.Util.Del<GameObject>(ref m_gObjSkillInfo);
		Common.Util.Del<GameObject>(ref m_gObjClose);
		Common.Util.Del<GameObject>(ref m_gObjSoulArmorRoot);
		Common.Util.Del<GameObject>(ref m_gObjSoulArmor);
	}
	
}
