/*
 * Acts as a persistent singleton that holds shared scene objects: one effect object per element
 * type, one cached character per class slot, the avatars of other network players, and per-mode
 * flags for optional in-game elements. Init loads the effect objects and starts the TCP
 * singletons. SetInGameElements fills the static flags that IsUse reads. The MY_CHARACTER slots
 * are loaded on demand by GetMyCharacter and returned to this object by the Reset methods. They
 * can be replaced through SetMyCharacter. LIST_TCP_USER entries are created by addTCP_User and
 * removed by RemoveTCP_User or ClearTCP_User, which also update TCPInstance's ready table.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;


public class GlobalGameObject : SingletonTemplate<GlobalGameObject>
{
	/// <summary>
	/// Sizes ELEMENT_EFFECT and must equal the entry count of STR_ELEMENT_EFFECT (seven), because
	/// Init indexes both arrays with the same loop.
	/// </summary>
	private static int ELEMENT_MAX = 7;
	/// <summary>
	/// Sizes MY_CHARACTER. Slots are indexed by a cast class enum, so every class value passed in
	/// without a range check must lie in 0 to 5.
	/// </summary>
	private static int CLASS_MAX = 6;

	/// <summary>
	/// Slot 0 is an empty path. The other six paths are looked up in ResourceManager when this
	/// component is constructed, so that manager must already be usable at that point.
	/// </summary>
	private readonly string[] STR_ELEMENT_EFFECT =
	{
		string.Empty,
		Common.Path.RESOURCE + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(1, 120412),
		Common.Path.RESOURCE + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(1, 120465),
		Common.Path.RESOURCE + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(1, 120520),
		Common.Path.RESOURCE + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(1, 120573),
		Common.Path.RESOURCE + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(1, 120626),
		Common.Path.RESOURCE + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(1, 120681),
	};
		
	/// <summary>
	/// Indexed by (int)eELEMENTTYPE. Filled once by Init and handed out by GetElementEffect.
	/// </summary>
	private GameObject[] ELEMENT_EFFECT = new GameObject[ELEMENT_MAX];
	/// <summary>
	/// One character object per class, indexed by (int)eCLASS. A destroyed entry compares equal to
	/// null under Unity's equality, which lets GetMyCharacter reload it later.
	/// </summary>
	private GameObject[] MY_CHARACTER = new GameObject[CLASS_MAX];

	/// <summary>
	/// Each entry's m_gObj is the avatar built by TCP_AddCharacter. It can be null if that load
	/// failed.
	/// </summary>
	public List<TCP_UserInfo> LIST_TCP_USER = new List<TCP_UserInfo>();
	public GameObject DIALOG_BOSS;

	// 인게임 터치 시스템을 관리하는 컨트롤러
	TouchController m_cTouchController = new TouchController();
	public TouchController TouchController
	{
		get
		{
			return m_cTouchController;
		}
	}

	/// <summary>
	/// Static, so all instances share it. Every flag reads false until SetInGameElements runs.
	/// </summary>
	public static bool[] INGAME_ELEMENTS = new bool[(int)eINGAME_ELEMENTS.MAX];

	/// <summary>
	/// Can be called more than once: only slots that are still empty get loaded. TCPRecver is
	/// initialised before TCPInstance.
	/// </summary>
	public void Init()
	{
		// 속성 이펙트들 로드
		
		for(int i = 0; i < ELEMENT_MAX; i++)
		{
			if(ELEMENT_EFFECT[i] == null)
			{
				ELEMENT_EFFECT[i] = Common.Util.LoadGameObjectNotInit(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, this.gameObject, STR_ELEMENT_EFFECT[i], Common.Path.RESOURCE_FX);

				if(ELEMENT_EFFECT[i] != null)
				{
					// Effects are stored inactive, so callers get them switched off.
					ELEMENT_EFFECT[i].SetActive(false);
				}
			}
		}
		// 스킬 액션을 위한 데이터 초기화
		MultiTypeBaseListManager<StringsManager>.getInstance().InitAnimationString();

		// TCP 세팅
		SingletonTemplate<TCPRecver>.Instance.Init();
		SingletonTemplate<TCPInstance>.Instance.Init();
	}

	// 컨텐츠별로 일부 게임오브젝트가 사라질 수 있는 옵션 처리
	public void SetInGameElements()
	{
		// Worked example, in DEFENCE mode: this flag is true, while THREAT_EFFECT and CONDITION
		// are false because both require NORMAL mode.
		INGAME_ELEMENTS[(int)eINGAME_ELEMENTS.NORMAL_ELEMENT_EFFECT] = GlobalVariables.g_eGameMode == eGAMEMODE.DEFENCE ||
																		GlobalVariables.g_eGameMode == eGAMEMODE.INFINITY_TOWER ||
																		GlobalVariables.g_eGameMode == eGAMEMODE.ORDEAL_SEA;
		INGAME_ELEMENTS[(int)eINGAME_ELEMENTS.ELITE_ELEMENT_EFFECT] = true;
		// Every mode's battle shows its heroes' icons (the modes' updates read the list).
		INGAME_ELEMENTS[(int)eINGAME_ELEMENTS.HERO_ICON_LIST_UI] = true;
		// REWIND_ELEMENT_EFFECT and THREAT_GAUGE are exact opposites. Ranking PVP shows the rewind
		// effect and hides the threat gauge; every other case does the reverse.
		INGAME_ELEMENTS[(int)eINGAME_ELEMENTS.REWIND_ELEMENT_EFFECT] = GlobalVariables.g_eGameMode == eGAMEMODE.PVP && GlobalVariables.g_eArenaMode == UIArena.eMode.RANKING;
		INGAME_ELEMENTS[(int)eINGAME_ELEMENTS.HEALTH_GAUGE] = GlobalVariables.g_eGameMode != eGAMEMODE.BATTLE_STORY;
		INGAME_ELEMENTS[(int)eINGAME_ELEMENTS.THREAT_GAUGE] = !(GlobalVariables.g_eGameMode == eGAMEMODE.PVP && GlobalVariables.g_eArenaMode == UIArena.eMode.RANKING);
		INGAME_ELEMENTS[(int)eINGAME_ELEMENTS.THREAT_EFFECT] = GlobalVariables.g_eGameMode == eGAMEMODE.NORMAL;
		INGAME_ELEMENTS[(int)eINGAME_ELEMENTS.HEALTH_REGEN_EFFECT] = true;
		INGAME_ELEMENTS[(int)eINGAME_ELEMENTS.CONDITION] = GlobalVariables.g_eGameMode == eGAMEMODE.NORMAL;
	}
	/// <summary>
	/// Returns whatever SetInGameElements last wrote. The flags are stale until it is called again
	/// after the game mode changes.
	/// </summary>
	public bool IsUse(eINGAME_ELEMENTS _eElement)
	{
		return INGAME_ELEMENTS[(int)_eElement];
	}

	/// <summary>
	/// The touch controller ticks only while g_eGameMode is GAMEMODE_UNKNOWN. In any set game mode
	/// this returns early.
	/// </summary>
	void Update()
	{
		if(m_cTouchController == null)
			return;
		
		if(GlobalVariables.g_eGameMode != eGAMEMODE.GAMEMODE_UNKNOWN)
		{
			return;
		}
		
		m_cTouchController.Update();

	}

	public void SetForceTouchBegin()
	{
		m_cTouchController.ForceTouchPress();
	}

	public void SetForceTouchEnd()
	{
		Debug.Log("End Touch");
		m_cTouchController.ForceTouchEnd();
	}

	public GameObject GetElementEffect(eELEMENTTYPE _eType)
	{
		// Rejects UNKNOWN and below as well as MAX and above, so the array index stays in range.
		// An in-range slot can still be null if its load failed.
		if(_eType <= eELEMENTTYPE.UNKNOWN || _eType >= eELEMENTTYPE.MAX)
		{
			return null;
		}

		return ELEMENT_EFFECT[(int)_eType];
	}

	/// <summary>
	/// The first call for a class loads the prefab, applies the weapon, turns it 180 degrees about
	/// Y and keeps it across scene loads. Later calls reuse the cached object, so equipment from a
	/// different InvenHeroInfo of the same class is not applied again.
	/// </summary>
	public GameObject GetMyCharacter(InvenHeroInfo _cInvenHeroInfo, GameObject _gObjParent, string _strLayerName)
	{
		if(_cInvenHeroInfo == null)
		{
			return null;
		}
		HeroInfo pheroInfo = _cInvenHeroInfo.getHeroInfo();

		if (pheroInfo == null)
		{
			return null;
		}

		if(MY_CHARACTER[(int)pheroInfo.m_eClassType] == null)
		{
			// Must run before getResPath(0) so the path reflects the hero's items.
			pheroInfo.setResPathFromItem();

			MY_CHARACTER[(int)pheroInfo.m_eClassType] = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, _gObjParent, pheroInfo.getResPath(0), Common.Path.RESOURCE_PREFAB, true);
			
			if(MY_CHARACTER[(int)pheroInfo.m_eClassType] == null)
			{
				Debug.LogError("Cannot use character Other Players");
				return null;
			}

			// Passed by ref so changeWeapon can replace the stored object.
			ChangeItemLook.changeWeapon(ref MY_CHARACTER[(int)pheroInfo.m_eClassType], pheroInfo.m_eClassType, _cInvenHeroInfo);
			
			MY_CHARACTER[(int)pheroInfo.m_eClassType].transform.localRotation = Quaternion.Euler(0,180,0);
			
			DontDestroyOnLoad(MY_CHARACTER[(int)pheroInfo.m_eClassType]);
		}
		else
		{
			// The cached path only reparents the object. Rotation is not reset here, unlike
			// ResetCharacter.
			MY_CHARACTER[(int)pheroInfo.m_eClassType].transform.parent = _gObjParent.transform;
		}			
		MY_CHARACTER[(int)pheroInfo.m_eClassType].transform.localPosition = Vector3.zero;
		MY_CHARACTER[(int)pheroInfo.m_eClassType].transform.localScale = Vector3.one;

		// The layer is applied to the whole parent hierarchy, which includes the character once it
		// sits under that parent.
		Common.Util.setLayerRecursively(_gObjParent, LayerMask.NameToLayer(_strLayerName));


		UILayerSet cUILayerSet = MY_CHARACTER[(int)pheroInfo.m_eClassType].AddComponent<UILayerSet>();

		MY_CHARACTER[(int)pheroInfo.m_eClassType].SetActive(true);

		// Falls back to Idle_001 when Idle_002 cannot be played.
		if(!Common.Util.playAnimation(MY_CHARACTER[(int)pheroInfo.m_eClassType], eANIMATIONCLIP.Idle_002))
		{
			Common.Util.playAnimation(MY_CHARACTER[(int)pheroInfo.m_eClassType], eANIMATIONCLIP.Idle_001);
		}

		// Forces alpha to 1 on every material that has _Color, undoing any fade. Reading .material
		// gives each renderer its own material instance.
		Renderer[] array_renderer = MY_CHARACTER[(int)pheroInfo.m_eClassType].GetComponentsInChildren<Renderer>();
		if (array_renderer != null)
		{
			for (int j = 0; j < array_renderer.Length; j++)
			{
				if (array_renderer[j].material.HasProperty("_Color"))
				{
					array_renderer[j].material.color = new Color(array_renderer[j].material.color.r, array_renderer[j].material.color.g, array_renderer[j].material.color.b, 1.0f);
				}
			}
		}

		// Adds ObjectChangeFacial if it is missing, so CheckPlayingAnimation always has a
		// component to run on.
		ObjectChangeFacial pObjChangeFacial = MY_CHARACTER[(int)pheroInfo.m_eClassType].GetComponent<ObjectChangeFacial>();
		if(pObjChangeFacial == null)
		{
			pObjChangeFacial = MY_CHARACTER[(int)pheroInfo.m_eClassType].AddComponent<ObjectChangeFacial>();
		}
		pObjChangeFacial.CheckPlayingAnimation();
		
		return MY_CHARACTER[(int)pheroInfo.m_eClassType];
	}

	/// <summary>
	/// Only returns an already loaded slot. It returns null when the index is out of range or the
	/// slot was never loaded.
	/// </summary>
	public GameObject GetMyCharacter(int _nUID)
	{
		if(_nUID < 0 || _nUID >= MY_CHARACTER.Length)
		{
			return null;
		}

		if(MY_CHARACTER[_nUID] == null)
		{
			return null;
		}

		return MY_CHARACTER[_nUID];
	}

	public void DestroyMyCharacter(COMMONTYPE.eCLASS _eClass)
	{
		if(_eClass < 0 || _eClass >= (COMMONTYPE.eCLASS)MY_CHARACTER.Length)
		{
			return;
		}

		if(MY_CHARACTER[(int)_eClass] != null)
		{
			// The slot is not cleared, but after DestroyImmediate it compares equal to null, so
			// GetMyCharacter will reload it.
			DestroyImmediate(MY_CHARACTER[(int)_eClass]);
		}
	}

	/// <summary>
	/// Replaces a slot only when it is already occupied. If the slot is empty, _gObj is not stored
	/// at all.
	/// </summary>
	public void SetMyCharacter(COMMONTYPE.eCLASS _eClass, GameObject _gObj)
	{
		if(_eClass < 0 || _eClass >= (COMMONTYPE.eCLASS)MY_CHARACTER.Length)
		{
			return;
		}

		if(MY_CHARACTER[(int)_eClass] != null)
		{
			DestroyImmediate(MY_CHARACTER[(int)_eClass]);
			StartCoroutine(SetDelayCharacter(_eClass, _gObj));
		}
	}

	public void RestartGameObject()
	{
		for(int i = 0; i < MY_CHARACTER.Length; ++i)
		{
			if(MY_CHARACTER[i] == null)
			{
				continue;
			}
			// Destroy is deferred to the end of the frame. The slots read as null only after that.
			Destroy (MY_CHARACTER[i]);
		}
	}

	/// <summary>
	/// Waits frame by frame until the old object compares equal to null, then stores the new one.
	/// After DestroyImmediate in SetMyCharacter the first check already passes.
	/// </summary>
	IEnumerator SetDelayCharacter(COMMONTYPE.eCLASS _eClass, GameObject _gObj)
	{
		while(MY_CHARACTER[(int)_eClass] != null)
		{
			yield return null;
		}
		MY_CHARACTER[(int)_eClass] = _gObj;
	}

	/// <summary>
	/// Changes only the scale, and only when the slot is loaded.
	/// </summary>
	public void SetCharacterInfo(COMMONTYPE.eCLASS _eClass, Vector3 _vScale)
	{
		if(_eClass < 0 || _eClass >= (COMMONTYPE.eCLASS)MY_CHARACTER.Length)
		{
			return;
		}

		if(MY_CHARACTER[(int)_eClass] != null)
		{
			MY_CHARACTER[(int)_eClass].transform.localScale = _vScale;			
		}
	}

	/// <summary>
	/// UNKNOWN, the default, resets every loaded slot. Any other value resets one slot without a
	/// range check. A reset puts the object back under this object with a neutral transform, stops
	/// UICharacterMoveSelf, restores alpha and deactivates it.
	/// </summary>
	public void ResetCharacter(COMMONTYPE.eCLASS _eClass = COMMONTYPE.eCLASS.UNKNOWN)
	{
		if(_eClass == COMMONTYPE.eCLASS.UNKNOWN)		
		{
			for(int i = 0; i < MY_CHARACTER.Length; i++)
			{
				if(MY_CHARACTER[i] == null)
				{
					continue;
				}

				MY_CHARACTER[i].transform.parent = this.gameObject.transform;
				MY_CHARACTER[i].transform.localRotation = Quaternion.Euler(0,180,0);
				MY_CHARACTER[i].transform.localPosition = Vector3.zero;
				MY_CHARACTER[i].transform.localScale = Vector3.one;
				
				UICharacterMoveSelf pUICharacterMoveSelf = MY_CHARACTER[i].GetComponent<UICharacterMoveSelf>();
				if(pUICharacterMoveSelf != null)
				{
					pUICharacterMoveSelf.enabled = false;
				}
				
				Renderer[] renderer = MY_CHARACTER[i].GetComponentsInChildren<Renderer>();
				if(renderer != null)
				{
					for(int j = 0; j < renderer.Length; j++)
					{
						if(renderer[j].material.HasProperty("_Color"))
						{
							renderer[j].material.color = new Color(renderer[j].material.color.r, renderer[j].material.color.g, renderer[j].material.color.b, 1.0f);
						}
					}
				}
				MY_CHARACTER[i].SetActive(false);
			}
		}
		else
		{
			int nIdx = (int)_eClass;
			if(MY_CHARACTER[nIdx] == null)
			{
				return;
			}
			MY_CHARACTER[nIdx].transform.parent = this.gameObject.transform;
			MY_CHARACTER[nIdx].transform.localRotation = Quaternion.Euler(0,180,0);
			MY_CHARACTER[nIdx].transform.localPosition = Vector3.zero;
			MY_CHARACTER[nIdx].transform.localScale = Vector3.one;
			
			UICharacterMoveSelf pUICharacterMoveSelf = MY_CHARACTER[nIdx].GetComponent<UICharacterMoveSelf>();
			if(pUICharacterMoveSelf != null)
			{
				pUICharacterMoveSelf.enabled = false;
			}
			
			Renderer[] renderer = MY_CHARACTER[nIdx].GetComponentsInChildren<Renderer>();
			if(renderer != null)
			{
				for(int i = 0; i < renderer.Length; i++)
				{
					if(renderer[i].material.HasProperty("_Color"))
					{
						renderer[i].material.color = new Color(renderer[i].material.color.r, renderer[i].material.color.g, renderer[i].material.color.b, 1.0f);
					}
				}
			}
			MY_CHARACTER[nIdx].SetActive(false);
		}
	}

	/// <summary>
	/// Prepares a character for reuse after a battle. Note that the component sweep below covers
	/// this object's whole hierarchy, not only _gObj.
	/// </summary>
	public void ResetInGameCharacterObject(GameObject _gObj)
	{
		_gObj.SetActive(true);
		_gObj.transform.parent = this.gameObject.transform;
		_gObj.transform.localRotation = Quaternion.Euler(0,180,0);
		_gObj.transform.localPosition = Vector3.zero;
		_gObj.transform.localScale = Vector3.one;

		// The true argument includes inactive children, so hidden parts also get their alpha
		// restored.
		Renderer[] renderer = _gObj.GetComponentsInChildren<Renderer>(true);
		if(renderer != null)
		{
			for(int i = 0; i < renderer.Length; i++)
			{
				if(renderer[i].material.HasProperty("_Color"))
				{
					renderer[i].material.color = new Color(renderer[i].material.color.r, renderer[i].material.color.g, renderer[i].material.color.b, 1.0f);
				}
			}
		}

		// Destroy is deferred, so the array can be walked safely while objects and components are
		// removed. The else-if order matters: any component on an object whose name contains
		// "Target for Effect" is handled by that first branch, whatever its type.
		Component[] components = this.gameObject.GetComponentsInChildren<Component>(true);
		for(int j = 0; j < components.Length; ++j)
		{
			if((components[j].name).Contains("Target for Effect"))
			{
				Destroy (components[j].gameObject);
			}
			else if(components[j] is HP_Plane)
			{
				Destroy (components[j].gameObject);
			}
			else if(components[j] is SphereCollider)
			{
				SphereCollider pCollider = components[j] as SphereCollider;
				if(pCollider != null)
				{
					pCollider.enabled = true;
				}
			}
			else if(components[j] is ObjectActor)
			{
				ObjectActor pObjectActor = components[j] as ObjectActor;
				if(pObjectActor != null)
				{
					// Removes everything under effectBody except effectBody itself, then removes
					// the ObjectActor component.
					Transform[] pEffectBodyTransform = pObjectActor.effectBody.gameObject.GetComponentsInChildren<Transform>(true);
					for(int k = 0; k < pEffectBodyTransform.Length; ++k)
					{
						if(pObjectActor.effectBody.gameObject.Equals(pEffectBodyTransform[k].gameObject))
						{
							continue;
						}
						Destroy (pEffectBodyTransform[k].gameObject);
					}
				}
				Destroy (components[j]);
			}
			else if(components[j] is SkillBuffDeBuffPassive)
			{
				Destroy (components[j]);
			}
			else if(components[j] is SpecialPassive)
			{
				Destroy (components[j]);
			}
			else if(components[j] is ConditionProgress_Plane)
			{
				Destroy (components[j].gameObject);
			}
			else if(components[j] is iTween)
			{
				Destroy (components[j]);
			}
		}

		ObjectChangeFacial pChangeFacial = _gObj.GetComponent<ObjectChangeFacial>();
		if(pChangeFacial != null)
		{
			pChangeFacial.PlayingAnimationStop();
		}
		// The object was activated at the start, and after cleanup it is left inactive.
		_gObj.SetActive(false);
	}

	public void ResetInGameCharacter()
	{
		for(int i = 0; i < MY_CHARACTER.Length; ++i)
		{
			if(MY_CHARACTER[i] == null)
			{
				continue;
			}
			ResetInGameCharacterObject(MY_CHARACTER[i]);
		}

		// The DIALOG_BOSS field is not cleared, but it compares equal to null once the destroy has
		// taken effect.
		if(SingletonTemplate<GlobalGameObject>.Instance.DIALOG_BOSS != null)
		{
			Destroy (SingletonTemplate<GlobalGameObject>.Instance.DIALOG_BOSS);
		}
	}

	public void SetShowCharacter(bool _bShow)
	{
		for(int i = 0; i < MY_CHARACTER.Length; i++)
		{
			if(MY_CHARACTER[i] == null)
			{
				continue;
			}
			MY_CHARACTER[i].SetActive(_bShow);
		}
	}

	/// <summary>
	/// Returns null for a bad index, an unloaded slot, or a character with no ObjectChangeFacial.
	/// </summary>
	public ObjectChangeFacial ChangeMyCharacterFacial(int _nUID)
	{
		if(_nUID < 0 || _nUID >= MY_CHARACTER.Length)
		{
			return null;
		}

		if(MY_CHARACTER[_nUID] == null)
		{
			return null;
		}

		return MY_CHARACTER[_nUID].GetComponent<ObjectChangeFacial>();			
	}

	public void ResetPlayingAnimation()
	{
		for(int i = 0; i < MY_CHARACTER.Length; i++)
		{
			if(MY_CHARACTER[i] == null)
			{
				continue;
			}
			ObjectChangeFacial pChangeReset = MY_CHARACTER[i].GetComponent<ObjectChangeFacial>();
			if(pChangeReset != null)
			{
				pChangeReset.PlayingAnimationStop();
			}
		}
	}

	/// <summary>
	/// Unlike GetMyCharacter, this always loads a fresh instance, named after the user's nickname
	/// and kept across scene loads. With a null _tmParent the object stays where LoadGameObject put
	/// it.
	/// </summary>
	public GameObject TCP_AddCharacter(InvenHeroInfo _cInvenHeroInfo, Transform _tmParent)
	{
		if(_cInvenHeroInfo == null)
		{
			return null;
		}
		HeroInfo pheroInfo = _cInvenHeroInfo.getHeroInfo();
		
		if (pheroInfo == null)
		{
			return null;
		}
		pheroInfo.setResPathFromItem();
		GameObject gObj = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, this.gameObject, pheroInfo.getResPath(0), Common.Path.RESOURCE_PREFAB, true);
		
		if(gObj == null)
		{
			Debug.LogError("Cannot use character Other Players");
			return null;
		}

		ChangeItemLook.changeWeapon(ref gObj, pheroInfo.m_eClassType, _cInvenHeroInfo);

		gObj.name = _cInvenHeroInfo.m_strUserNickName;

		if(_tmParent != null)
		{
			gObj.transform.parent = _tmParent;
		}
		gObj.transform.localRotation = Quaternion.Euler(0,180,0);
		
		DontDestroyOnLoad(gObj);
		return gObj;
	}

	public void ResetTCP_GameObject()
	{
		for (int i = 0; i < LIST_TCP_USER.Count; i++)
		{
			// Moves every avatar back under this object at its local origin.
			LIST_TCP_USER[i].m_gObj.transform.parent = this.transform;
			LIST_TCP_USER[i].m_gObj.transform.localPosition = Vector3.zero;
		}
	}

	public TCP_UserInfo getTCP_Account(long _nSeq)
	{
		// List.Find returns the first match, or null when no user has that sequence.
		return LIST_TCP_USER.Find(user => user.m_cAck_Account.sequence.Equals(_nSeq));
	}

	public TCP_UserInfo getTCP_Account(string _strNickname)
	{
		return LIST_TCP_USER.Find(user => user.m_cAck_Account.nickname.Equals(_strNickname));
	}

	/// <summary>
	/// The user is appended even if loading the avatar failed. The account is not checked for
	/// duplicates. The ready flag starts true only for the room owner, and an existing ready entry
	/// is left untouched.
	/// </summary>
	public TCP_UserInfo addTCP_User(packet.ack_account _acc, InvenHeroInfo _cInfo, Transform _tmParent)
	{
		TCP_UserInfo cAddTCP_User = new TCP_UserInfo();
		
		cAddTCP_User.m_cAck_Account = _acc;
		cAddTCP_User.m_gObj = TCP_AddCharacter(_cInfo, _tmParent);
		cAddTCP_User.m_cRepresentCharInven = _cInfo;
		cAddTCP_User.m_nIdx = 0;
		
		LIST_TCP_USER.Add(cAddTCP_User);
		
		if(!SingletonTemplate<TCPInstance>.Instance.m_dicUserReady.ContainsKey(_acc.sequence))
		{
			SingletonTemplate<TCPInstance>.Instance.m_dicUserReady.Add(_acc.sequence, (SingletonTemplate<TCPInstance>.Instance.m_cRoomState.m_nRoomOwnerSeq == _acc.sequence));
		}
		return cAddTCP_User;
	}

	/// <summary>
	/// Records the parent, scale and position before the destroy, because the coroutine rebuilds
	/// the avatar after the old object is gone.
	/// </summary>
	public void RefreshEquipAvatar(TCP_UserInfo _cUserInfo)
	{
		object[] Args = new object[3];
		
		Args[0] = _cUserInfo.m_gObj.transform.parent;
		Args[1] = _cUserInfo.m_gObj.transform.localScale;
		Args[2] = _cUserInfo.m_gObj.transform.localPosition;
		
		Destroy(_cUserInfo.m_gObj);
		StartCoroutine(RefreshAvatar(_cUserInfo, Args));
	}

	IEnumerator RefreshAvatar(TCP_UserInfo _cUserInfo, params object[] _arglist)
	{
		// Waits one frame so the deferred Destroy has completed and m_gObj compares equal to null.
		// If something assigned a new avatar in the meantime, no rebuild happens.
		yield return null;
		
		if(_cUserInfo.m_gObj != null)
			yield break;
		
		_cUserInfo.m_gObj = TCP_AddCharacter(_cUserInfo.m_cRepresentCharInven, null);
		_cUserInfo.m_gObj.transform.parent =  _arglist[0] as Transform;
		_cUserInfo.m_gObj.transform.localScale = (Vector3)_arglist[1];
		_cUserInfo.m_gObj.transform.localPosition = (Vector3)_arglist[2];
		
		// Copies the new parent's layer onto the rebuilt avatar, which requires that parent to be
		// non-null.
		Common.Util.setLayerRecursively(_cUserInfo.m_gObj, _cUserInfo.m_gObj.transform.parent.gameObject.layer);
		yield break;
	}

	/// <summary>
	/// Besides destroying the avatars and emptying the list, this clears both the play list and the
	/// values held by OtherHeroManager.
	/// </summary>
	public void ClearTCP_User()
	{
		for (int i = 0; i < LIST_TCP_USER.Count; i++)
		{
			Destroy(LIST_TCP_USER[i].m_gObj);
		}

		LIST_TCP_USER.Clear();
		BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().m_dicPlayOtherHeroList.Clear();
		BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().clearValues();
	}
	
	
	/// <summary>
	/// Unknown sequences are ignored. The order is: ready flag, OtherHeroManager entry, avatar,
	/// list entry, then the world boss room UI row, but only while that UI is current.
	/// </summary>
	public void RemoveTCP_User(long _nSeq)
	{
		TCP_UserInfo pRemoveUser = getTCP_Account(_nSeq);
		if(pRemoveUser == null)
		{
			return;
		}
		
		if(SingletonTemplate<TCPInstance>.Instance != null)
		{
			if(SingletonTemplate<TCPInstance>.Instance.m_dicUserReady.ContainsKey(pRemoveUser.m_cAck_Account.sequence))
			{
				SingletonTemplate<TCPInstance>.Instance.m_dicUserReady.Remove(pRemoveUser.m_cAck_Account.sequence);
			}
		}
		BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().RemoveOtherHero(pRemoveUser.m_cAck_Account.nickname);
		
		DestroyImmediate(pRemoveUser.m_gObj);
		LIST_TCP_USER.Remove(pRemoveUser);
		
		if(UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_WORLD_BOSS_ROOM)
		{
			if(SingletonTemplate<TCPRecver>.Instance != null)
			{
				UIWorldBossRoom p = SingletonTemplate<TCPRecver>.Instance.GetWorldBossContents<UIWorldBossRoom>(eWORLD_BOSS_CONTENTS.WORLDBOSS_ROOM);
				
				if(p != null)
				{
					p.RemoveUserUI(pRemoveUser.m_cAck_Account.nickname);
				}
			}
		}

	}

	/// <summary>
	/// Destroys every object this singleton holds, including the TCP avatars through ClearTCP_User,
	/// before the base class cleanup.
	/// </summary>
	public override void OnDestroy()
	{
		for(int i = 0; i < ELEMENT_EFFECT.Length; i++)
		{
			if(ELEMENT_EFFECT[i] != null)
			{
				Destroy(ELEMENT_EFFECT[i]);
			}
		}
		
		for(int i = 0; i < MY_CHARACTER.Length; i++)
		{
			if(MY_CHARACTER[i] != null)
			{
				Destroy(MY_CHARACTER[i]);
			}
		}

		if(DIALOG_BOSS != null)
		{
			Destroy (DIALOG_BOSS);
		}
		
		ClearTCP_User();
		
		base.OnDestroy();
	}
}
