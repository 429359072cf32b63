/*
 * Drives the lobby's scrollable world view of buildings. Awake caches the camera and the scroll
 * panel, and derives the zoom limits from the camera aspect. Start restores the saved zoom and
 * calls Set, which spawns decorations, the mystery circle with its UFO tweeners, and the building
 * for each file name, and registers one slot per lobby menu type. Once EffectActionStart has run,
 * LateUpdate fits the panel clip to the zoom, applies pinch zoom and saves zoom and position to
 * Settings. Update runs the arrow-triggered auto scroll, and MovePosition jumps the view to a
 * building.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIMainLobbyWorld : MonoBehaviour
{
	private static float CLIP_HEIGHT;

	private static float kMAX_FOV;
	private static float kMIN_FOV;

	/// <summary>
	/// These are orthographic-size bounds, recomputed from the aspect in Awake and on every
	/// LateUpdate. At 16:9 (aspect 1.7777778) they come out as 4.266667 / 1.7777778 = 2.4 and
	/// 2.1333334 / 1.7777778 = 1.2, the same as these defaults.
	/// </summary>
	private float MAX_FOV = 2.4f;
	private float MIN_FOV = 1.2f;

	private static int DUNGEON;
	private static int GUILD;
	private static int SEA;
	private static int BOUTIQUE;

	public Transform m_target;
	private static float CLIP_WIDTH = 0;

	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so getInstance returns null before the object wakes
	/// and after it is destroyed.
	/// </summary>
	private static UIMainLobbyWorld m_Instance = null;
	public static UIMainLobbyWorld getInstance()
	{
		return m_Instance;
	}

	/// <summary>
	/// Set pairs index i with the i-th MenuBuildingSlot found under m_objBuildingName, so the slot
	/// order must match this list and there must be at least as many slots as names. Indexes 0 and
	/// 8 get a higher sorting order than the rest.
	/// </summary>
	private string[] m_BuildingFileNames = new string[]{
		"UI_kingston", // 길드
		"UI_town", // TOWN
		"UI_arena_training", // ARENA
		"UI_shop", // 샤핑
		"UI_GeneralHouse", // 회관
		"UI_fitting_room", // 부띠끄
		"UI_herohouse", // 장비
		"UI_citygate", // 던전
		"UI_defencemode_photo", // 결계
		"UI_shop", // 영혼
		"UI_building_extra"
	};

	public UICharcterMove_InLobby m_cCharMove;

	public Camera m_Camera;
	public Transform m_tmGrid;
	public Transform m_transScrollview;
	public Transform m_TransBuilding;
	public GameObject m_objBuildingName;
	public GameObject m_ScarecrowArrow;

	/// <summary>
	/// Filled in Set, keyed by each slot's menu type. Dictionary.Add throws if two slots carry the
	/// same type.
	/// </summary>
	private Dictionary<UIMainLobby.eLobbyMenuType, MenuBuildingSlot> m_BuildingSlots = new Dictionary<UIMainLobby.eLobbyMenuType, MenuBuildingSlot>();

	private UIPanel m_ScrollPanel;
	[HideInInspector]public UIScrollView m_ScrollView;

	private Transform m_CamTranform;

	/// <summary>
	/// Used as the SmoothStep factor with Time.deltaTime. At 60 fps t is about 0.33 per frame, and
	/// below 20 fps t reaches 1, so the zoom jumps straight to its target.
	/// </summary>
	private float m_fSmooth = 20f;
	/// <summary>
	/// Target zoom. ZoomInOut changes and clamps it, and LateUpdate eases the real orthographic
	/// size toward it.
	/// </summary>
	private float m_fOrthographicSize;

	private Vector2 m_CurDist = Vector2.zero;
	private Vector2 m_PrevDist = Vector2.zero;

	private float m_fTouchDelta;

	private bool m_bEffectActionStart = false;
	/// <summary>
	/// Only EffectActionStart sets this. Until then LateUpdate keeps the clip and bounds in step
	/// but skips arrows, zoom and saving.
	/// </summary>
	private bool m_bEffectActionEnd = false;
	private float m_fStartTime = 0.0f;

	private GameObject m_gObjCloud = null;
	public UIDragScrollView m_cUIDragScrollView;

	[HideInInspector]public GameObject m_gObjMisteryCircle = null;
	[HideInInspector]public GameObject m_gObjUFO_Appear = null;
	[HideInInspector]public GameObject m_gObjUFO_HeroIn = null;
	[HideInInspector]public GameObject m_gObjUFO_HeroOut = null;

	[HideInInspector]public UITweener[] m_arrUFOTweeners = null;
	public GameObject m_gObjMisteryCircleArrow; // 미스테리 서클 화살표.

	/// <summary>
	/// When true, Init resets every UFO tweener, and IsUFODirecting shows the mystery circle.
	/// </summary>
	[HideInInspector]public bool m_bIsUFODirecting = false;

	[HideInInspector]public UIMainLobby m_UIMainLobby;

	private void Awake()
	{
		m_Instance = this;

		m_CamTranform = m_Camera.transform;

		m_ScrollPanel = m_transScrollview.GetComponent<UIPanel>();
		m_ScrollView = m_transScrollview.GetComponent<UIScrollView>();

		MAX_FOV = 4.266667f / m_Camera.aspect;
		MIN_FOV = 2.1333334f / m_Camera.aspect;

		// Runs Init on the grid before Start adds the line and soul shop prefabs to it in Set.
		m_tmGrid.SendMessage("Init");
	}

	private void Start()
	{
		// Zero means no zoom has been saved yet, so the view opens fully zoomed out.
		if(Settings.LOBBY_WORLD_CARMERA_FOV == 0f)
		{
			m_Camera.orthographicSize = MAX_FOV;
		}
		else
		{
			m_Camera.orthographicSize = Settings.LOBBY_WORLD_CARMERA_FOV;
		}

		// The panel position and clip offset have opposite signs, which keeps the rule
		// localPosition = -clipOffset that LateUpdate and MovePosition also keep. -640 is the
		// offset at which the left auto scroll stops.
		m_ScrollPanel.transform.localPosition = new Vector3(640.0f, 0);
		m_ScrollPanel.clipOffset = new Vector2(-640.0f, 0.0f);

		Set();

		if(m_UIMainLobby != null)
		{
			m_UIMainLobby.EnableArrowRight(false);
			m_UIMainLobby.EnableArrowLeft(false);
		}
	}

	/// <summary>
	/// Init this instance.
	/// </summary>
	public void Init()
	{
		// The tweeners are only rewound while directing is active. The UFO is placed back at y 600
		// in either case.
		if(m_bIsUFODirecting)
		{		
			m_bIsUFODirecting = false;
			
			if(m_arrUFOTweeners != null)
			{
				for(int i = 0; i < m_arrUFOTweeners.Length; ++i)
				{
					m_arrUFOTweeners[i].ResetToBeginning();
					m_arrUFOTweeners[i].enabled = false;
				}
			}
		}

		if(m_arrUFOTweeners != null)
		{
			for(int i = 0; i < m_arrUFOTweeners.Length; ++i)
			{
				// Only the first tweener on an object named UFO is moved, the same placement Set
				// uses.
				if(m_arrUFOTweeners[i].gameObject.name == "UFO")
				{
					m_arrUFOTweeners[i].transform.localPosition = new Vector3(0f, 600f, 0f);
					break;
				}
			}
		}

		if(m_gObjMisteryCircle != null)
			m_gObjMisteryCircle.gameObject.SetActive(false);
	}

	private void LateUpdate()
	{
		MAX_FOV = 4.266667f / m_Camera.aspect;
		MIN_FOV = 2.1333334f / m_Camera.aspect;

		Vector4 region;
		region = m_ScrollPanel.baseClipRegion;

		// The clip follows zoom and aspect. At size 2.4 and 16:9 the region is 533.3333 × 2.4 =
		// 1280 wide and 960 high; at 1.2 it is 640 × 480, so zooming in shows a smaller part of
		// the world.
		region.z = 533.33330f * m_Camera.orthographicSize * (m_Camera.aspect / 1.7777778f);
		region.w = 399.99997f * m_Camera.orthographicSize * (m_Camera.aspect / 1.7777778f);

		m_ScrollPanel.SetRect(region.x, region.y, region.z, region.w);

		// Runs before the tutorial and scene checks, so the content stays inside the resized clip
		// even while the rest of the frame is skipped.
		bool bClamped = m_ScrollView.RestrictWithinBounds(false);

		if(TutorialCheck())
		{
			return;
		}
		
		if(SingletonTemplate<SceneManager>.Instance.IsDone == false)
		{
			return;
		}
		
		if(m_bEffectActionEnd)
		{
			// Position is the negated clip offset. At clipOffset x 640 the position is -640, so
			// the view is at its right end and only the left arrow shows. Within ±620 both arrows
			// are hidden.
			if(m_transScrollview.localPosition.x < -620.0f)
			{
				m_UIMainLobby.EnableArrowLeft(true);
				m_UIMainLobby.EnableArrowRight(false);
			}
			else if(m_transScrollview.localPosition.x > 620.0f)
			{
				m_UIMainLobby.EnableArrowRight(true);
				m_UIMainLobby.EnableArrowLeft(false);
			}
			else
			{
				m_UIMainLobby.EnableArrowRight(false);
				m_UIMainLobby.EnableArrowLeft(false);
			}

			ZoomInOut();
			
			m_Camera.orthographicSize = Mathf.SmoothStep(m_Camera.orthographicSize, m_fOrthographicSize, Time.deltaTime * m_fSmooth);
			
			// Mirrors the clip offset so the content moves with it, whether it was changed by
			// dragging, auto scroll or MovePosition.
			m_transScrollview.localPosition = new Vector3(-m_ScrollPanel.clipOffset.x, -m_ScrollPanel.clipOffset.y, 0.0f);
			
			// Saved so the next Start and EffectActionStart restore this zoom and scroll position.
			Settings.LOBBY_WORLD_CARMERA_FOV = m_Camera.orthographicSize;
			Settings.LOBBY_WORLD_CARMERA_POSITION = m_ScrollPanel.clipOffset;
		}
	}

	private bool TutorialCheck()
	{
		if(TutorialManager.Instance == null)
		{
			return false;
		}

		// Besides reporting the tutorial, this forces full zoom-out, so the tutorial always sees
		// the whole width.
		if(TutorialManager.Instance.ON_TUTORIAL)
		{
			m_Camera.orthographicSize = MAX_FOV;
			return true;
		}

		return false;
	}
	
	public void EffectActionStart(params object[] _args)
	{
		// With no notice state, m_bEffectActionEnd stays false and LateUpdate never enables zoom
		// or arrows.
		if(Settings.NOTICE_VIEW_STATE == GlobalVars.eNOTICE_VIEW_STATE.NONE)
		{
			return;
		}
		
		// First entry with no saved zoom: it clears the scene manager's done callback, snaps to
		// full zoom-out, saves it, and plays the cloud effect, which is destroyed after 3 seconds.
		// Later entries only restore the saved zoom as the target.
		if (Settings.LOBBY_WORLD_CARMERA_FOV == 0f)
		{
			SingletonTemplate<SceneManager>.Instance._delDoneFunc = null;
			
			m_bEffectActionEnd = true;
			m_fOrthographicSize = MAX_FOV;
			m_Camera.orthographicSize = m_fOrthographicSize;
			Settings.LOBBY_WORLD_CARMERA_FOV = m_fOrthographicSize;

			GameObject bundle = Common.Util.getObject<GameObject>(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, "Prefab_Common/" + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(1, "LobbyCloud"));
			m_gObjCloud = (GameObject)Instantiate(bundle);
			
			Destroy(m_gObjCloud, 3.0f);
			
			AudioSource aMusic = sAudioManager.getInstance().EffectSoundPlay("E_V_UserStart_06_Village", true);

			ManagerBase<AchievementManager>.getInstance().ShowAchievementCompletedNotice();
		}
		else 
		{
			m_bEffectActionEnd = true;
			m_fOrthographicSize = Settings.LOBBY_WORLD_CARMERA_FOV;
		}
	}

	/// <summary>
	/// Set this instance.
	/// </summary>
	public void Set()
	{
		GameObject item = null;

		item = Common.Util.getObject<GameObject>(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, "Prefab_Common/" + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(6, "Line_Prefab"));
		item = (GameObject)Instantiate(item);
		item.transform.parent = m_tmGrid;
		
		item = Common.Util.getObject<GameObject>(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, "Prefab_Lobby/UI_shop_soul");
		item = (GameObject)Instantiate(item);
		item.transform.parent = m_tmGrid;

		// 양피지(1번)
		item = Common.Util.getObject<GameObject>(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, "Prefab_Common/" + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(6, "IAdvertising"));
		item = (GameObject)Instantiate(item);
		item.transform.parent = m_TransBuilding;
		
		item = Common.Util.getObject<GameObject>(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, "Prefab_Common/" + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(6, "MisteryCircle"));
		// The prefab must contain the UFO_Appear, UFO_HeroIn, UFO_HeroOut, MisterySnow,
		// Mystery_shine and Mistery Stars children. FindChild returns null for a missing child,
		// and .gameObject then throws.
		m_gObjMisteryCircle = (GameObject)Instantiate(item);
		m_gObjMisteryCircle.transform.parent = m_TransBuilding;

		m_gObjUFO_Appear = m_gObjMisteryCircle.transform.FindChild("UFO_Appear").gameObject;
		m_gObjUFO_HeroIn = m_gObjMisteryCircle.transform.FindChild("UFO_HeroIn").gameObject;
		m_gObjUFO_HeroOut = m_gObjMisteryCircle.transform.FindChild("UFO_HeroOut").gameObject;

		item = m_gObjMisteryCircle.transform.FindChild("MisterySnow").gameObject;
		// Order 201 draws these effects above the buildings (100 or 160) and the fire tree (150).
		Common.Util.setSortingOrder(item, 201);

		item = m_gObjMisteryCircle.transform.FindChild("Mystery_shine").gameObject;
		Common.Util.setSortingOrder(item, 201);

		item = m_gObjMisteryCircle.transform.FindChild("Mistery Stars").gameObject;
		Common.Util.setSortingOrder(item, 201);

		item = Common.Util.getObject<GameObject>(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, "Prefab_Lobby/Building_fire_tree");
		item = (GameObject)Instantiate(item);
		item.transform.parent = m_TransBuilding;
		Common.Util.setSortingOrder(item, 150);

		// 미스테리 서클 준비 작업.
		UIPanel circlePanel = m_gObjMisteryCircle.GetComponentInChildren<UIPanel>();

		// Tweeners are collected from the circle's first child UIPanel and rewound and disabled,
		// so no UFO animation plays until something enables them.
		m_arrUFOTweeners = circlePanel.gameObject.GetComponentsInChildren<UITweener>();
		
		if(m_arrUFOTweeners != null)
		{

			for(int i = 0; i < m_arrUFOTweeners.Length; ++i)
			{
				m_arrUFOTweeners[i].ResetToBeginning();
				m_arrUFOTweeners[i].enabled = false;
			}

			for(int i = 0; i < m_arrUFOTweeners.Length; ++i)
			{
				if(m_arrUFOTweeners[i].gameObject.name == "UFO")
				{
					m_arrUFOTweeners[i].transform.localPosition = new Vector3(0f, 600f, 0f);
					break;
				}
			}
		}

		// Hidden until IsUFODirecting shows it.
		m_gObjMisteryCircle.gameObject.SetActive(false);

		MenuBuildingSlot[] arrMenuBuildingName = m_objBuildingName.GetComponentsInChildren<MenuBuildingSlot>();
		UIOneButtonInstance[] arrBtn = m_objBuildingName.GetComponentsInChildren<UIOneButtonInstance>();

		string strResourcePath = "Prefab_Lobby/";

		for (int i = 0; i < m_BuildingFileNames.Length; i++)
		{
			item = null;
			
			// The building state picks the resource-table folder. DISABLE uses MENUDISABLERES, and
			// OPEN or CLOSE use MENURES. Any other state leaves item null, so no building is
			// spawned, but the slot is still registered below.
			switch (Common.Util.LobbyBuildingState(arrMenuBuildingName[i].m_eLobbyMenuType))
			{
				case COMMONTYPE.eBuildingState.DISABLE:
					strResourcePath = string.Format("Prefab_Lobby/{0}/", MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(6, "MENUDISABLERES"));
					item = Common.Util.getObject<GameObject>(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, string.Format(strResourcePath, m_BuildingFileNames[i]));
					break;
					
				case COMMONTYPE.eBuildingState.OPEN:
				case COMMONTYPE.eBuildingState.CLOSE:
					strResourcePath = string.Format("Prefab_Lobby/{0}/", MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(6, "MENURES"));
					item = Common.Util.getObject<GameObject>(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, string.Format(strResourcePath, m_BuildingFileNames[i]));
					break;
			}
			
			if (item)
			{
				item = (GameObject)Instantiate(item);
				item.name = m_BuildingFileNames[i];
				item.transform.parent = m_TransBuilding;

				// Index 0 (UI_kingston) and index 8 (UI_defencemode_photo) sort at 160, above the
				// other buildings at 100.
				if(i == 0 || i == 8)
				{
					Common.Util.setSortingOrder(item, 160);
				}
				else
				{
					Common.Util.setSortingOrder(item, 100);
				}

				arrMenuBuildingName[i].SetData(item);
			}
			
			// Registered even when no prefab loaded, so RefreshAll, Skip and SetBuildingNewMark
			// still reach the slot.
			m_BuildingSlots.Add(arrMenuBuildingName[i].m_eLobbyMenuType, arrMenuBuildingName[i]);
		}
	}

	public void RefreshAll()
	{
		foreach (KeyValuePair<UIMainLobby.eLobbyMenuType, MenuBuildingSlot> slot in m_BuildingSlots)
		{
			slot.Value.Refresh();
		}
	}

	public void Skip()
	{
		foreach (KeyValuePair<UIMainLobby.eLobbyMenuType, MenuBuildingSlot> slot in m_BuildingSlots)
		{
			slot.Value.Skip();
		}
	}

	/// <summary>
	/// Related menu types are folded onto the one type whose building stands for them. For example,
	/// ARENA_RANK maps to ARENA_FREE and INFINITY_TOWER maps to DEFENCE_MODE. Types not listed
	/// return without moving.
	/// </summary>
	public void MovePosition(UIMainLobby.eLobbyMenuType _eType)
	{
		switch(_eType)
		{
			case UIMainLobby.eLobbyMenuType.ADVENTURE:
			case UIMainLobby.eLobbyMenuType.SOUL_CRAFT:
			case UIMainLobby.eLobbyMenuType.SHOP:
			case UIMainLobby.eLobbyMenuType.GUILD:
				break;
			case UIMainLobby.eLobbyMenuType.ARENA_FREE:
			case UIMainLobby.eLobbyMenuType.ARENA_RANK:
				_eType = UIMainLobby.eLobbyMenuType.ARENA_FREE;
				break;
			case UIMainLobby.eLobbyMenuType.POST:
			case UIMainLobby.eLobbyMenuType.PUB:
				break;
			case UIMainLobby.eLobbyMenuType.DAILY_DUNGEON_EASY:
			case UIMainLobby.eLobbyMenuType.DAILY_DUNGEON_NORMAL:
			case UIMainLobby.eLobbyMenuType.DAILY_DUNGEON_HARD:
			case UIMainLobby.eLobbyMenuType.DAILY_DUNGEON_VERY_HARD:
				_eType = UIMainLobby.eLobbyMenuType.DAILY_DUNGEON_EASY;
				break;
			case UIMainLobby.eLobbyMenuType.FITTING_ROOM:
			case UIMainLobby.eLobbyMenuType.HERO_HOUSE:
				break;
			case UIMainLobby.eLobbyMenuType.ORDEAL_SEA:
			case UIMainLobby.eLobbyMenuType.INFINITY_TOWER:
			case UIMainLobby.eLobbyMenuType.DEFENCE_MODE:
				_eType = UIMainLobby.eLobbyMenuType.DEFENCE_MODE;
				break;
				
			default:
				return;
		}
		
		// Vector3.one marks "not found". A found position has z set to 0, so it can never equal
		// (1,1,1).
		Vector3 targetPositon = Vector3.one;
		
		foreach (KeyValuePair<UIMainLobby.eLobbyMenuType, MenuBuildingSlot> slot in m_BuildingSlots)
		{
			if (slot.Value.m_eLobbyMenuType == _eType)
			{
				targetPositon = slot.Value.transform.position;
				targetPositon.z = 0f;
				break;
			}
		}
		
		if (targetPositon.Equals(Vector3.one))
		{
			return;
		}
		
		// The building's world offset is turned into panel-local units and added to the clip
		// offset, which centres the view on it horizontally. Vertical offset is reset to 0.
		targetPositon = m_ScrollPanel.transform.InverseTransformVector(targetPositon);
		
		m_ScrollPanel.clipOffset = new Vector2(m_ScrollPanel.clipOffset.x + targetPositon.x,  0.0f);
		// A jump always snaps to full zoom-out and saves it, so the building is seen in context.
		m_fOrthographicSize = MAX_FOV;
		m_Camera.orthographicSize = m_fOrthographicSize;
		Settings.LOBBY_WORLD_CARMERA_FOV = m_fOrthographicSize;
		Settings.LOBBY_WORLD_CARMERA_POSITION = m_ScrollPanel.clipOffset;
		
		m_transScrollview.localPosition = new Vector3(-m_ScrollPanel.clipOffset.x, -m_ScrollPanel.clipOffset.y, 0.0f);
	}

	public void SetBuildingNewMark(UIMainLobby.eLobbyMenuType _eType, int _nNewCount)
	{
		// Unknown types are ignored, including types whose slots were never registered.
		if(m_BuildingSlots.ContainsKey(_eType) == false)
		{
			return;
		}
		
		m_BuildingSlots[_eType].SetNewMark(_nNewCount);
	}

	private void ZoomInOut()
	{
		// With two fingers, drag scrolling is turned off so the pinch does not also scroll the
		// panel. Three or more fingers leave it as it was.
		if(Input.touchCount == 2)
		{
			m_cUIDragScrollView.enabled = false;

			if((Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved) ||
			   (Input.GetTouch(0).phase == TouchPhase.Began && Input.GetTouch(1).phase == TouchPhase.Began) ||
			   (Input.GetTouch(0).phase == TouchPhase.Moved && Input.GetTouch(1).phase == TouchPhase.Began) ||
			   (Input.GetTouch(0).phase == TouchPhase.Began && Input.GetTouch(1).phase == TouchPhase.Moved))
			{
				m_CurDist = Input.GetTouch(0).position - Input.GetTouch(1).position;
				m_PrevDist = (Input.GetTouch(0).position - Input.GetTouch(0).deltaPosition) -
					(Input.GetTouch(1).position - Input.GetTouch(1).deltaPosition);

				// Spreading the fingers 100 px further apart in a frame gives a delta of 100,
				// which lowers the target size by 1.0 and zooms in. Pinching together raises it.
				m_fTouchDelta = m_CurDist.magnitude - m_PrevDist.magnitude;
				m_fOrthographicSize -= m_fTouchDelta * 0.01f;
			}			
		}
		else if(Input.touchCount <= 1)
		{
			m_cUIDragScrollView.enabled = true;
		}

		// The clamp runs every frame even without touches, so the target follows limits that
		// change with the aspect.
		m_fOrthographicSize = Mathf.Clamp(m_fOrthographicSize, MIN_FOV, MAX_FOV);
	}

	public void OnDestroy()
	{
		Common.Util.Del(ref m_BuildingFileNames);
		Common.Util.Del(ref m_Camera);
		Common.Util.Del(ref m_transScrollview);
		Common.Util.Del(ref m_TransBuilding);
		Common.Util.Del(ref m_objBuildingName);
		Common.Util.Del(ref m_ScrollPanel);
		Common.Util.Del(ref m_ScrollView);
		Common.Util.Del(ref m_CamTranform);
		Common.Util.Del(ref m_gObjCloud);
		Common.Util.Del(ref m_cUIDragScrollView);
		
		m_BuildingSlots.Clear();
		// Dropping the dictionary means RefreshAll, Skip, MovePosition and SetBuildingNewMark must
		// not be called after destruction.
		m_BuildingSlots = null;
		
		m_Instance = null;
	}

	public bool IsUFODirecting()
	{
		// Besides reporting the flag, this shows or hides the mystery circle to match it.
		m_gObjMisteryCircle.SetActive(m_bIsUFODirecting);
		return m_bIsUFODirecting;
	}

	private bool m_bAudoScrollRight;
	private bool m_bAudoScrollLeft;
	public float m_AutoScrollSpeed = 15;
	/// <summary>
	/// Starting one direction cancels the other. The sound plays only when that direction was not
	/// already running.
	/// </summary>
	public void OnMoveToAutoScrollRight()
	{
		if(m_bAudoScrollRight == false)
		{
			AudioSource aud = sAudioManager.getInstance().EffectSoundPlay("UI_Screen_Move_1", true);
			m_bAudoScrollRight = true;
			m_bAudoScrollLeft = false;
		}
	}
	public void OnMoveToAutoScrollLeft()
	{
		if(m_bAudoScrollLeft == false)
		{
			AudioSource aud = sAudioManager.getInstance().EffectSoundPlay("UI_Screen_Move_1", true);
			m_bAudoScrollRight = false;
			m_bAudoScrollLeft = true;
		}
	}

	void Update()
	{
		if(Input.touchCount > 0)
		{
			// A new first touch cancels any auto scroll, so the user can stop it by tapping.
			if(Input.touches[0].phase == TouchPhase.Began)
			{
				m_bAudoScrollRight = m_bAudoScrollLeft = false;
			}
		}
		
		if(TutorialCheck())
		{
			return;
		}
		
		if(SingletonTemplate<SceneManager>.Instance.IsDone == false)
		{
			return;
		}
		
		if(m_bAudoScrollRight)
		{
			// The offset moves by a fixed step per frame, so the speed depends on frame rate. From
			// -640 at 15 per frame it takes 86 frames to reach 640. The position follows only
			// through LateUpdate.
			m_ScrollPanel.clipOffset = new Vector2(m_ScrollPanel.clipOffset.x + m_AutoScrollSpeed, 0f);
			if( m_ScrollPanel.clipOffset.x >= 640.0f )
			{
				m_bAudoScrollRight = false;
			}
		}
		if(m_bAudoScrollLeft)
		{
			m_ScrollPanel.clipOffset = new Vector2(m_ScrollPanel.clipOffset.x - m_AutoScrollSpeed, 0f);
			if( m_ScrollPanel.clipOffset.x <= -640.0f )
			{
				m_bAudoScrollLeft = false;
			}
		}
	}

	void OnDisable()
	{
		// Hides both arrows so they do not stay on screen while the world view is inactive.
		if(m_UIMainLobby)
		{
			m_UIMainLobby.EnableArrowRight(false);
			m_UIMainLobby.EnableArrowLeft(false);	
		}
	}
}
