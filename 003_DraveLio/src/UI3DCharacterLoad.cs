/*
 * Builds a 3D model under this object for display inside a UI: either the account's representative
 * hero or, when m_bBoss is set, the monster whose UID is m_nBossUID. Awake caches a
 * UIChapterStageList found four levels up the hierarchy, and Init must be called afterwards to
 * load the model and choose its scale and facing. UpdateCharacterPos centres the model and draws
 * it just above the "ImgSplash" panel. For heroes, OnEnable compares the remembered representative
 * UID with the current one and rebuilds through UpdateCharacter when it has changed.
 */
using UnityEngine;
using System;
using System.Linq;

public class UI3DCharacterLoad : MonoBehaviour 
{
	public	GameObject	m_gObjCharacter;
	private readonly float	SCALE_CHARACTER = 117f;
	private readonly float	SCALE_BOSS_CHARACTER = 140f;
	public	UITexture	m_gTexture;
	public	Camera		m_cCamera;
	public	bool		m_bBoss;
	public	int			m_nBossUID;
	public	bool		m_bEnableObjCharacter;
	private int			m_nCurrentLeaderCharUID;

	private	UIChapterStageList	m_cParentClass;

	void Awake()
	{
		m_nCurrentLeaderCharUID = 0;
		m_bEnableObjCharacter	= true;

		// Init's boss branch reads m_cStageList from this component, so that branch depends on it
		// being found here.
		m_cParentClass = (UIChapterStageList)base.gameObject.transform.parent.parent.parent.parent.gameObject.GetComponent<UIChapterStageList>();
	}

	public void Init()
	{
		bool bFlip = true;

		if( !m_bBoss)
		{
			GameObject gObjParent = base.gameObject.transform.parent.parent.parent.parent.gameObject;
			// These are substring matches on the great-great-grandparent's name; any match selects
			// the mirrored hero pose.
			if( gObjParent.name.Contains("JuiceRisingChestPopup") ||
				gObjParent.name.Contains("ChestPopup")					||
				gObjParent.name.Contains("ADChestPopup")				||
				gObjParent.name.Contains("WingRandomOptionPopup")		||
				gObjParent.name.Contains("WingResultPopup")				||
				gObjParent.name.Contains("CashResultPopup"))			// 겟 아이템 팝업에서 캐릭터의 위치 수정
			{
				bFlip = false;
			}

			int nCurrentLeaderCharUID			= UserInfo.getInstance().m_cAccountInfo.representChar;
			// Remembered so OnEnable can detect a later change of representative hero; it stays 0
			// for boss instances, which makes OnEnable do nothing for them.
			m_nCurrentLeaderCharUID				= nCurrentLeaderCharUID;

			InvenHeroInfo pCharInfo				= BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey((long)UserInfo.getInstance().m_cAccountInfo.representChar);

			SingletonTemplate<GlobalGameObject>.Instance.ResetCharacter(COMMONTYPE.eCLASS.UNKNOWN);
			m_gObjCharacter						= SingletonTemplate<GlobalGameObject>.Instance.GetMyCharacter(pCharInfo, base.gameObject, "UI3DCharicterLayer");
			m_gObjCharacter.name				= "CharacterModel";

			// In chapter 0 the popup hero keeps the default pose even when a popup name matched.
			if(bFlip == false && GlobalVariables.g_nCurrentChapter != 0)
			{
				// Unity applies scale before rotation, so a point (x,y,z) ends up at (117x, 117y,
				// -117z) here and at (-117x, 117y, -117z) in the default branch; the two poses are
				// left-right mirror images.
				m_gObjCharacter.transform.localScale	= new Vector3(-SCALE_CHARACTER, -SCALE_CHARACTER, -SCALE_CHARACTER);
				m_gObjCharacter.transform.localRotation	= Quaternion.Euler(0, 0, 180);
			}
			else
			{
				m_gObjCharacter.transform.localScale	= new Vector3(SCALE_CHARACTER, SCALE_CHARACTER, SCALE_CHARACTER);
				m_gObjCharacter.transform.localRotation	= Quaternion.Euler(0, 180, 0);
			}

			bool bFind			= Common.Util.playAnimation(m_gObjCharacter, eANIMATIONCLIP.Move, 0f);
			UpdateCharacterPos();

		}
		else if( m_nBossUID > 0 )
		{
			// Only the first slot named exactly "StageSlot" is checked: if it lies to the right of
			// this object in world x, the boss takes the bFlip false branch.
			for(int i=0; i<m_cParentClass.m_cStageList.Length; ++i)
			{
				if(m_cParentClass.m_cStageList[i].name.Equals("StageSlot"))
				{
					if( m_cParentClass.m_cStageList[i].transform.position.x >	base.gameObject.transform.position.x )
					{
						bFlip		= false;
					}
					break;
				}
			}


			MonsterInfo pBossInfo	= ManagerBase<MonsterManager>.getInstance().getItem<MonsterInfo>(m_nBossUID);
			// An unknown boss or a failed load returns before scaling, layering and positioning,
			// leaving no model set up.
			if( pBossInfo == null )
			{	return;		}
			
			m_gObjCharacter			= Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, base.gameObject, pBossInfo.getResPath(0), "CharacterModel", true);

			if( m_gObjCharacter == null)
			{	return;		}

			m_gObjCharacter.SetActive(true);
			// The result includes the model's root transform, so a root whose name contains
			// "sparkle" would also be destroyed.
			Transform [] pTrans		= m_gObjCharacter.transform.GetComponentsInChildren<Transform>();


			for(int i=0; i<pTrans.Length; ++i)
			{
				if(pTrans[i].name.Contains("sparkle"))
				{
					UnityEngine.Object.Destroy(pTrans[i].gameObject);
				}
			}

			// 타워 보스관련 처리
			if( m_gObjCharacter.name.ToLower().Contains("monster_tower"))
			{
				AnimationAddEvent _cAnimationAddEvent = m_gObjCharacter.GetComponent<AnimationAddEvent>();
				if(_cAnimationAddEvent == null)
				{
					m_gObjCharacter.AddComponent<AnimationAddEvent>();
				}

				if(bFlip)
				{
					m_gObjCharacter.transform.localScale	= new Vector3(50f, 50f, 50f);
					// Rotate adds to the prefab's existing rotation, while the hero branches
					// overwrite localRotation.
					m_gObjCharacter.transform.Rotate(0, 180, 0);
				}
				else
				{
					m_gObjCharacter.transform.localScale	= new Vector3(-50f, -50f, -50f);
					m_gObjCharacter.transform.Rotate(0, 0, 180);
				}
			}
			else
			{
				if(bFlip)
				{
					m_gObjCharacter.transform.localScale	= new Vector3(-SCALE_BOSS_CHARACTER, -SCALE_BOSS_CHARACTER, -SCALE_BOSS_CHARACTER);
					m_gObjCharacter.transform.Rotate(0, 0, 180);
				}
				else
				{
					m_gObjCharacter.transform.localScale	= new Vector3(SCALE_BOSS_CHARACTER, SCALE_BOSS_CHARACTER, SCALE_BOSS_CHARACTER);
					m_gObjCharacter.transform.Rotate(0, 180, 0);
				}
			}

			Common.Util.setLayerRecursively( base.gameObject, LayerMask.NameToLayer("UI3DLayer") , true);
			UILayerSet cLayerSet		= m_gObjCharacter.AddComponent<UILayerSet>();

			// The model stays hidden if m_bEnableObjCharacter was cleared between Awake and Init.
			m_gObjCharacter.SetActive(m_bEnableObjCharacter);

			UpdateCharacterPos();
		}


		if( m_bBoss == false )
		{
			// Hero models replay the Move clip 2 seconds after Init and then every 2 seconds.
			InvokeRepeating("SetMoveAnimation", 2f, 2f);
		}
	}
	
	void SetMoveAnimation()
	{
		// activeSelf reads only this object's own flag, so the call still runs when a parent is
		// inactive.
		if( base.gameObject.activeSelf == false )
		{
			return;
		}

		bool bFind = Common.Util.playAnimation(m_gObjCharacter, eANIMATIONCLIP.Move, 0f);
	}
	public void UpdateCharacterPos()
	{
		if( m_gObjCharacter != null )
		{
			// GameObject.Find returns only an active object, so an "ImgSplash" object with a
			// UIPanel must be active whenever a model exists.
			GameObject gImatgeSplash		= GameObject.Find("ImgSplash");
			UIPanel    cPanel				= gImatgeSplash.GetComponent<UIPanel>();

			m_gObjCharacter.transform.localPosition	= new Vector3(0f, 0f, 0f);

			Renderer [] pObjRenderer				= m_gObjCharacter.GetComponentsInChildren<Renderer>();
			if(pObjRenderer != null)
			{
				for(int i=0; i<pObjRenderer.Length; ++i)
				{
					// For example, a panel sortingOrder of 5 puts every renderer of the model at
					// 6, one step above the panel.
					pObjRenderer[i].sortingOrder		= cPanel.sortingOrder + 1;
				}
			}
		}
	}

	// 캐릭터의 동적 변경시
	public void UpdateCharacter()
	{
		if( m_bBoss == true )
		{
			return;
		}


		bool bFlip = true;

		if( !m_bBoss)
		{
			GameObject gObjParent = base.gameObject.transform.parent.parent.parent.parent.gameObject;
			// Unlike Init, only the three chest popups select the mirrored pose, and no chapter
			// check applies.
			if( gObjParent.name.Contains("JuiceRisingChestPopup") ||
				gObjParent.name.Contains("ChestPopup")					||
				gObjParent.name.Contains("ADChestPopup"))				// 겟 아이템 팝업에서 캐릭터의 위치 수정
			{
				bFlip = false;
			}

			InvenHeroInfo pCharInfo				= BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey((long)UserInfo.getInstance().m_cAccountInfo.representChar);
			
			SingletonTemplate<GlobalGameObject>.Instance.ResetCharacter(COMMONTYPE.eCLASS.UNKNOWN);
			// This path uses the "UI3DLayer" name, adds UILayerSet and skips UpdateCharacterPos,
			// whereas Init's hero path does the reverse on each point.
			m_gObjCharacter						= SingletonTemplate<GlobalGameObject>.Instance.GetMyCharacter(pCharInfo, base.gameObject, "UI3DLayer");
			m_gObjCharacter.name				= "CharacterModel";

			if(bFlip == false)
			{
				m_gObjCharacter.transform.localScale	= new Vector3(-SCALE_CHARACTER, -SCALE_CHARACTER, -SCALE_CHARACTER);
				m_gObjCharacter.transform.localRotation	= Quaternion.Euler(0, 0, 180);
			}
			else
			{
				m_gObjCharacter.transform.localScale	= new Vector3(SCALE_CHARACTER, SCALE_CHARACTER, SCALE_CHARACTER);
				m_gObjCharacter.transform.localRotation	= Quaternion.Euler(0, 180, 0);
			}

			UILayerSet cLayerSet		= m_gObjCharacter.AddComponent<UILayerSet>();
			bool bFind			= Common.Util.playAnimation(m_gObjCharacter, eANIMATIONCLIP.Move, 1f);
		}
	}

	void OnEnable()
	{
		// Zero means Init never ran the hero branch, so there is no model to refresh.
		if( m_nCurrentLeaderCharUID == 0 )
		{
			return;
		}

		if( m_nCurrentLeaderCharUID != UserInfo.getInstance().m_cAccountInfo.representChar )
		{
			m_nCurrentLeaderCharUID		= UserInfo.getInstance().m_cAccountInfo.representChar;

			UpdateCharacter();
		}
	}

	public void OnDestroy() 
	{
		Common.Util.Del(ref m_gObjCharacter);
		Common.Util.Del(ref m_gTexture);
		Common.Util.Del(ref m_cCamera);
		Common.Util.Del(ref m_cParentClass);

	}
}
