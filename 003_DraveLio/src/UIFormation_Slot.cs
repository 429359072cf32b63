using UnityEngine;

public class UIFormation_Slot : MonoBehaviour {

	/// <summary>
	/// 영웅 이름 텍스트(변경 전)
	/// </summary>
	public UILabel			m_lblHero_Name;

	public GameObject		m_gObjEmpty;
	
	/// <summary>
	/// 영웅 레벨 텍스트(변경 전)
	/// </summary>
	public UILabel			m_lblHero_Lv;					// 영웅 레벨 텍스트

	/// <summary>
	/// 슬롯에 표시될 영웅 캐릭터 오브젝트를 뿌릴 부모 오브젝트
	/// </summary>
	public GameObject	   	m_gObjCharacterRoot;	
	
	/// <summary>
	/// 속성 이미지(덱 배치 화면)
	/// </summary>
	public UISprite 		m_sprElement = null;
	// -------------------------------------------------------------------------------------------
	// Non-Public Field
	private bool   			m_bIsEmpty; 				// 캐릭터가 들어갈 격자가 비어있는 상태
	private int    			m_nCharUID = -1;
	public int				m_nSlotNum;						// 슬롯 번호(몇 번째 슬롯인지.)

	/// <summary>
	/// 다른 사람 캐릭터 정보를 볼 때에 쓰기 위해 사용
	/// 보통은 m_nCharUID를 참조해서 보여주지만, m_nCharUID가 캐릭터를 배치하지 않는 덱(방어덱)에서는 -1로 설정되기 때문
	/// </summary>
	[HideInInspector]
	public int   			m_nOtherCharUID = -1;
	[HideInInspector]
	public int  			m_nBattlePower = 0;				// 캐릭터 들어간 슬롯의 전투력
	[HideInInspector]
	public GameObject		m_gObjCharacter = null;			// Slot 에 표시될 3D 캐릭터 혹은 MoCap

	// -------------------------------------------------------------------------------------------
	/// <summary>
	/// 전투 슬롯 애님 이펙트
	/// </summary>
	public UISprite			m_sprEffect;						// 격자 Effect
	private TweenScale		m_TweenScaleEffect = null;			// 격자 Effect Tween

	public bool				IsEmpty { get{ return m_bIsEmpty; } }
	private bool			m_bStartGame;

	/// <summary>
	/// 슬롯에 들어가는 캐릭터의 유니크 값
	/// </summary>
	/// <value>-1 이면 캐릭터의 정보를 볼 수 없는 슬롯이다.</value>
	public int				CharUID { get { return m_nCharUID;	} }

	/// <summary>
	/// 영웅 유니크 번호
	/// </summary>
	[HideInInspector]
	public int				m_nHeroUID = -1;

	/// <summary>
	/// 슬롯의 인스턴스가 로딩되면 실행
	/// </summary>
	void Awake()
	{
		// Set Slot Num
		try
		{
			// The slot number is the digits after the first 15 characters of the object's name; if
			// they don't parse, m_nSlotNum keeps its inspector value.
			m_nSlotNum = int.Parse(gameObject.name.Substring(15));
		}
		catch (System.FormatException exp)
		{
			Debug.Log("Slot Awake Error : Not Find Slot Num. " + exp.Message);
		}

		if (m_sprEffect)
		{
			// The tween is cached only when an effect sprite is assigned, and Init and
			// SetFormationInfo touch it only under the same check.
			if (m_TweenScaleEffect == null)
			{
				m_TweenScaleEffect = m_sprEffect.GetComponent<TweenScale>();
			}
		}
	}

	/// <summary>
	/// 슬롯을 Clear 한다.
	/// </summary>
	public void Init()
	{
		// clear empty
		m_gObjEmpty.SetActive(true);

		DeleteCharacter();
		
		// 이름 표시 텍스트
		m_lblHero_Name.enabled = false;

		// 레벨 표시 텍스트
		m_lblHero_Lv.enabled = false;

		m_bIsEmpty = true;

		m_nBattlePower = 0;
		m_nCharUID = -1;
		m_nHeroUID = -1;
		m_bStartGame = false;

		if (m_sprEffect)
		{
			m_sprEffect.spriteName = "PLC_Base_04";

			m_TweenScaleEffect.enabled = false;
			m_TweenScaleEffect.ResetToBeginning();
		}
	}

	/// <summary>
	/// 캐릭터 배치
	/// </summary>
	public void SetFormationInfo(int _nCharUID, bool _bIsMine = true, int _nCharLevel = 0
		, string _AccoutName = "", int _nBattlePower = 0, int _nEnableAttribute = 0)
	{
		// A UID of zero or less clears the slot. Init runs only if the slot is filled, so repeated
		// clears do nothing.
		if (_nCharUID <= 0)
		{
			if (m_bIsEmpty == false)
			{
				Init();
			}
			return;
		}


		HeroInfo tHeroInfo = new HeroInfo();
		tHeroInfo = ManagerBase<HeroManager>.getInstance().getItem<HeroInfo>(_nCharUID);
		if (tHeroInfo != null)
			tHeroInfo = tHeroInfo.Clone() as HeroInfo;
		if (tHeroInfo == null)
		{
			if (m_bIsEmpty == false)
			{
				Init();
			}
			return;
		}

		m_nHeroUID = _nCharUID;

		tHeroInfo.setResPathFromItem();

		m_gObjEmpty.SetActive(false);
		
		// Set Effect
		if(m_sprEffect)
		{
			m_sprEffect.spriteName = "PLC_Base_05";
			m_TweenScaleEffect.PlayForward();
		}
		
		// Without the team-manage UI, the slot stops here: battle power, model, labels and the
		// empty flag stay as they were.
		UITeamManage ui_team_manage = UI_Manager.Instance.GetUI_Script<UITeamManage>(eUI_InstanceType.EUI_TEAM_MANAGE);
		if(ui_team_manage == null)
			return;
		
		InvenHeroInfo tCharInfo = null;
		// 캐릭터 UID가 있는지 체크해서 자신의 캐릭터인지, 다른 사람의 캐릭터인지 체크한다.
		if(_bIsMine)
		{
			// Only the player's own heroes get a CharUID, which the detail view needs. Other
			// players' heroes keep theirs in m_nOtherCharUID.
			m_nCharUID = _nCharUID;
			m_nOtherCharUID = -1;
			{
				// A nonzero battle power passed in wins over the lookup. If the lookup finds
				// nothing, the previous m_nBattlePower stays.
				if (_nBattlePower != 0)
				{
					m_nBattlePower = _nBattlePower;
				}
				else
				{
					tCharInfo = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey(_nCharUID);
					if(tCharInfo!=null)
						m_nBattlePower = tCharInfo.GetBattlePower(true);		// 전투력을 구한다.
				}
			}
		}
		else
		{
			m_nCharUID = -1;
			m_nOtherCharUID = _nCharUID;
			{
				if (_nBattlePower != 0)
				{
					m_nBattlePower = _nBattlePower;
				}
				else
				{
					tCharInfo = BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey(_nCharUID);
					if(tCharInfo!=null)
						m_nBattlePower = tCharInfo.GetBattlePower(false);		// 전투력을 구한다.
				}
			}
		}
		tHeroInfo.m_bIsAnotherHero = !_bIsMine;

		// SetCharacter looks the UID up in the player's own inventory, or for other players'
		// heroes (m_nOtherCharUID, set above) in OtherHeroManager.
		SetCharacter(tHeroInfo.getResPath(0), tHeroInfo.m_eClassType, _nCharUID);
		
		// The element icon is set only when the battle power was looked up here, not passed in.
		if(tCharInfo != null)
		{
			m_sprElement.enabled = true;
			m_sprElement.spriteName = UI_Manager.Instance.GetAttributeImageName(tCharInfo.getEquipAvatarAttr());
		}
		
		// 이름 표시
		m_lblHero_Name.enabled = true;
		m_lblHero_Name.text = tHeroInfo.m_strName;

		// 레벨 표시
		m_lblHero_Lv.enabled = true;
		// The level comes from the argument, so the default shows "0".
		m_lblHero_Lv.text = _nCharLevel.ToString();				// 캐릭터 레벨

		// Set last, so every early return above leaves the previous empty state.
		m_bIsEmpty = false;
	}

	/// <summary>
	/// 캐릭터 설정
	/// </summary>
	private void SetCharacter(string _strResPath, COMMONTYPE.eCLASS _eType, int _nCharUID)
	{
		// This only re-shows the root and hides the element icon.
		DeleteCharacter();

		InvenHeroInfo pHeroInfo = (m_nOtherCharUID == _nCharUID)
			? BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey(_nCharUID)
			: BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey(_nCharUID);
		if(pHeroInfo == null)
			return;
		
		m_gObjCharacter = SingletonTemplate<GlobalGameObject>.Instance.GetMyCharacter(pHeroInfo, m_gObjCharacterRoot, Global.PC_IdleAnim);

		if(m_gObjCharacter == null)
		{
			Init();
			return;
		}
		m_gObjCharacter.SetActive(true);
		m_gObjCharacter.name = "UILayer";

		// 로테이션 설정
		m_gObjCharacter.transform.localRotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);

		// 사이즈 조정
		m_gObjCharacter.transform.localScale = new Vector3(280.0f, 280.0f, 280.0f);
		// Runs after the model exists under the root, so the model gets the "2DViewFrustum" layer
		// too.
		Common.Util.setLayerRecursively(m_gObjCharacterRoot, LayerMask.NameToLayer("2DViewFrustum"), true);

		m_gObjCharacter.AddComponent<UILayerSet>();
	}

	public void StartGame()
	{
		// Runs once per fill, since Init clears m_bStartGame. It needs the element icon, which is
		// shown only when inventory data was found.
		if (m_gObjCharacter != null && m_bStartGame == false && m_sprElement.enabled)
		{
			m_gObjCharacter = Instantiate(m_gObjCharacter) as GameObject;
			// Scale is saved before reparenting, because changing the parent keeps world scale and
			// would alter the local 280 scale.
			Vector3 scale = m_gObjCharacter.transform.localScale;
			m_gObjCharacter.transform.parent = m_gObjCharacterRoot.transform;
			m_gObjCharacter.transform.localScale = scale;
			m_gObjCharacter.transform.localPosition = Vector3.zero;
			// Idle_001 plays only when Idle_002 cannot.
			if (!Common.Util.playAnimation(m_gObjCharacter, eANIMATIONCLIP.Idle_002, 0.0f))
				Common.Util.playAnimation(m_gObjCharacter, eANIMATIONCLIP.Idle_001, 0.0f);
			m_bStartGame = true;
		}

	}

	/// <summary>
	/// 캐릭터 삭제
	/// </summary>
	private void DeleteCharacter()
	{
		m_gObjCharacterRoot.SetActive(true);

		m_sprElement.enabled = false;
	}

	/// <summary>
	/// 캐릭터 Visiple
	/// </summary>
	public void ActiveCharacter(bool _bShow)
	{
		m_gObjCharacterRoot.SetActive(_bShow);
	}
	

	/// <summary>
	/// 리더 레이어 설정
	/// </summary>
	public void SetLeaderLayer()
	{
		UITeamManage ui_team_manage = UI_Manager.Instance.GetUI_Script<UITeamManage>(eUI_InstanceType.EUI_TEAM_MANAGE);
		if(ui_team_manage == null)
			return;

		HeroInfo pHeroInfo = null;
		// Clears every other filled slot whose hero HeroManager no longer returns. This slot is
		// skipped.
		foreach(UIFormation_Slot slot in ui_team_manage.m_cFormationSlotList)
		{
			// 자기 자신은 건너뛴다.
			if(slot == this)
				continue;

			if(!slot.IsEmpty)
			{
				if (slot.CharUID > 0)
				{
					pHeroInfo = ManagerBase<HeroManager>.getInstance().getItem<HeroInfo>(slot.CharUID);
				}
				else
				{
					pHeroInfo = ManagerBase<HeroManager>.getInstance().getItem<HeroInfo>(slot.m_nOtherCharUID);
				}
				if (pHeroInfo != null)
					continue;

				slot.Init();
			}
		}
	}

	/// <summary>
	/// 진형에서 내보내기.
	/// </summary>
	private void OnFormationOut(GameObject _gObjsender)
	{
		UITeamManage ui_team_manage = UI_Manager.Instance.GetUI_Script<UITeamManage>(eUI_InstanceType.EUI_TEAM_MANAGE);
		if(ui_team_manage == null)
			return;
	
		ui_team_manage.OutFormationHero(m_nSlotNum, m_nHeroUID);
	}

	/// <summary>
	/// 클릭시 영웅 상세보기 화면 표시 UI 띄운다.
	/// </summary>
	private void OnClick()
	{
		if(m_bIsEmpty)
			return;

		// Play sound
		sAudioManager.getInstance().EffectSoundPlay("UI_Button_Select_1", true);

		UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_HERO_MANAGE, false);
		UIHeroManage kHeroManage = UI_Manager.Instance.GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE);
		// The selection is set only if the hero view's script exists after opening.
		if (kHeroManage != null)
			kHeroManage.SetSelectedCharUID(m_nHeroUID);
	}
	
	/// <summary>
	/// 객체가 해제 될때 실행
	/// </summary>
	public virtual void OnDestroy()
	{
		Common.Util.Del<UILabel>(ref m_lblHero_Name);
		Common.Util.Del<GameObject>(ref m_gObjEmpty);
		Common.Util.Del<UILabel>(ref m_lblHero_Lv);
		Common.Util.Del<GameObject>(ref m_gObjCharacter);
		Common.Util.Del<GameObject>(ref m_gObjCharacterRoot);
	}
}
