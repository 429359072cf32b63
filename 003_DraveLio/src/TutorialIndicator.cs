/*
 * Drives a queued series of tutorial steps: it finds each step's target object, waits until that
 * object stops moving, then places a highlight spot and a touch event box over it. Callers enqueue
 * TutorialInfo steps with AddInformation and call BeginIndicator, which peeks at the head step and
 * starts PrepareToBegin to locate its target. PrepareToBegin then starts DoubleCheckPosition,
 * which dequeues the step only once the target's position matches the previously saved sample.
 * SetInformation maps that position into this panel's camera space and configures the event box.
 * OnEventCall advances to the next step after a delay, and once the queue is empty the parent
 * receives an "End" message carrying this object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TutorialIndicator : MonoBehaviour
{
    /// <summary>
    /// Bundles what the event box needs for one step: the spot's world position, the object that
    /// receives the event and the event name. SetInfo leaves m_strObjectName untouched.
    /// </summary>
    public class TouchEventInfo
    {
        public Vector3 m_vTouchPos;
        public GameObject m_gObjSender;
        public string m_strEventName;
        public string m_strObjectName;

        public TouchEventInfo() { }

        /// <summary>
        /// The event name defaults to "OnClick" when the caller passes none, as SetInformation
        /// does.
        /// </summary>
        public void SetInfo(Vector3 _vTouchPos, GameObject _gObjSender, string _strEventName = "OnClick")
        {
            m_vTouchPos = _vTouchPos;
            m_gObjSender = _gObjSender;
            m_strEventName = _strEventName;
        }
    }

    // 튜토리얼 스킵 버튼의 타겟 값 중 특정자가 포함되어있는지 비교할 패턴값
    private readonly string SKIP_BTN_CHANGE_PATTERN = "SkipBtn";
    /// <summary>
    /// Local position given to the main skip button while a step's target value contains
    /// SKIP_BTN_CHANGE_PATTERN; every other step puts the button back at local zero.
    /// </summary>
    private readonly Vector3 SKIP_BTN_BOTTOM_POS = new Vector3(0f, -555f, 0f);
    /// <summary>
    /// Seconds OnEventCall waits before the next step when the current step matches m_dicDelayInfo;
    /// with 0 the coroutine still yields once before continuing.
    /// </summary>
    private readonly float BUILDING_TOUCH_DELAY = 0f;
    /// <summary>
    /// A step whose index maps here to its own m_nOrder gets the OnEventCall delay, and
    /// "DelayBuilding" is sent to its target once that target is found.
    /// </summary>
    private Dictionary<TutorialInfo.eIndex, int> m_dicDelayInfo = new Dictionary<TutorialInfo.eIndex, int>();    ///키 : 튜토리얼 인덱스 밸류 : order

    public GameObject m_gObjParent = null;
    public GameObject m_gObjEventBlock = null;
    public GameObject m_gObjEventBox = null;
    public GameObject m_gObjSpot = null;
    [HideInInspector]
    public TutorialEventBox m_cBox = null;
    /// <summary>
    /// Pending steps. The head is only peeked at while its target is being prepared and is dequeued
    /// in DoubleCheckPosition when the spot is shown, so it stays queued if preparation ends early.
    /// </summary>
    private Queue<TutorialInfo> m_lTutorialList = new Queue<TutorialInfo>();

    public Queue<TouchEventInfo> m_lEventInfo = new Queue<TouchEventInfo>();

    private List<string> m_lSpecials = new List<string>();
    private GameObject m_gObjCurrentObject = null;

    public GameObject m_gObj3DRing = null;
    public TweenScale m_twScaleFinger = null;
    public GameObject m_gObjDirector;

    private List<GameObject> m_lDirectors = new List<GameObject>();

    /// <summary>
    /// The step dequeued most recently, read by OnEventCall to pick the delay.
    /// </summary>
    private TutorialInfo m_cCurrentInfo;
    public UIPanel m_cPanel;

    private GameObject m_gObjTemp;

    /// <summary>
    /// Target position saved on the previous DoubleCheckPosition pass; reset to zero each time a
    /// new target is found.
    /// </summary>
    private Vector3 m_vCurObjWorldPos = Vector3.zero;
    /// <summary>
    /// Set when PrepareToBegin finds a target and cleared once the spot is shown;
    /// DoubleCheckPosition compares positions only while it is true.
    /// </summary>
    private bool m_bOkayToEnableSpot = false;

    private Vector3 m_vCamWorldPos = Vector3.zero;
    /// <summary>
    /// Set by GetPositionFromThis when no camera is found and reset by BeginIndicator; while it is
    /// true, DoubleCheckPosition tracks m_trCamPos with m_vCamWorldPos.
    /// </summary>
    private bool m_bCamToEnableSpot = false;

    /// <summary>
    /// Transform of the NGUI camera last used by GetPositionFromThis.
    /// </summary>
    private Transform m_trCamPos = null;

    private bool m_bOkayToCheckTouch = false;

    void Awake ()
	{
        m_lSpecials.Clear();

        m_lSpecials.Add("RaidPlayBtn");
        m_lSpecials.Add("RaidTimeBtn");
        m_lSpecials.Add("HeroChangeSlot");
        m_lSpecials.Add("HeroManage");

        m_dicDelayInfo.Clear();
	}

    void Start()
    {
        m_gObjEventBlock.SetActive(true);
    }

    /// <summary>
    /// Puts the indicator above other UI. Depth is reset to 0 and then raised by 200, so it always
    /// ends at 200. The layer is NGUI_ONTOP in game and NGUI otherwise, applied to all children.
    /// The 3D ring gets a sorting order one above the panel, for example 11 when the panel's
    /// sortingOrder is 10.
    /// </summary>
    public void AdjustSortingOrder(bool _bIngame)
    {
        UIPanel panel = GetComponent<UIPanel>();
        panel.depth = 0;

        if (_bIngame)
        {
            Common.Util.setLayerRecursively(gameObject, LayerMask.NameToLayer("NGUI_ONTOP"));
        }
        else
        {
            Common.Util.setLayerRecursively(gameObject, LayerMask.NameToLayer("NGUI"));
        }

        panel.depth += 200;

        int sortingOrder = GetComponent<UIPanel>().sortingOrder;
        Common.Util.setSortingOrder(m_gObj3DRing, sortingOrder + 1);
    }

	public void AddInformation(TutorialInfo _cInfo)
	{
        m_lTutorialList.Enqueue(_cInfo);
	}

    /// <summary>
    /// The wait is BUILDING_TOUCH_DELAY only when there is a current step whose index maps in
    /// m_dicDelayInfo to that step's order; otherwise it is 0 seconds.
    /// </summary>
    public void OnEventCall()
    {
        float fTime = 0f;
        if (m_cCurrentInfo != null)
        {
            if (m_dicDelayInfo.ContainsKey(m_cCurrentInfo.m_eIndex)) 
            { 
                if (m_dicDelayInfo[m_cCurrentInfo.m_eIndex] == m_cCurrentInfo.m_nOrder)
                {
                    fTime = BUILDING_TOUCH_DELAY;
                }
            }
        }

        Coroutine cDelayCoroutine = StartCoroutine(BulidingDelay(fTime));
    }

    /// <summary>
    /// After the wait it drops the event box reference and hides the spot before BeginIndicator, so
    /// the old highlight is gone while the next target is searched for.
    /// </summary>
    IEnumerator BulidingDelay(float _fTime)
    {
        yield return new WaitForSeconds(_fTime);

        m_cBox = null;

        SetSpotActive(false);

        BeginIndicator();
    }

    public void SetSpotActive(bool _bActive)
    {
        m_gObjSpot.SetActive(_bActive);
    }

	/// <summary>
	/// Resets the camera and touch flags, hides the spot, stops the finger tween and destroys
	/// effects left from the last step. If steps remain, the lobby world is first moved to the head
	/// step's building, but only while the tutorial is on and a building is set; the search then
	/// runs in PrepareToBegin. If the queue is empty, the parent is sent "End" and nothing else
	/// starts.
	/// </summary>
	public void BeginIndicator()
	{
        m_bCamToEnableSpot = false;
        m_bOkayToCheckTouch = false;

        m_gObjSpot.SetActive(false);

        DisableFingerTween();
        ClearAllDirectors();

        if (m_lTutorialList.Count > 0)
        {
            if (TutorialManager.Instance.ON_TUTORIAL)
            {
                TutorialInfo cInfo = m_lTutorialList.Peek();

                if (cInfo != null)
                {
                    if (cInfo.m_eBuilding != UIMainLobby.eLobbyMenuType.NONE)
                    {
                        UIMainLobbyWorld.getInstance().MovePosition(cInfo.m_eBuilding);
                    }
                }
            }

            Coroutine cPrepareCoroutine = StartCoroutine(PrepareToBegin());
        }
        else
        {
            m_gObjParent.SendMessage("End", this.gameObject);
        }
	}

    /// <summary>
    /// Maps the object's world position into the space of UICamera.mainCamera by going through the
    /// object's own NGUI camera to screen coordinates and back, so the spot lines up on screen with
    /// an object drawn by another camera. Objects whose name contains "System_Slot" use the object
    /// named "UICamera" instead of the layer lookup.
    /// </summary>
    private Vector3 GetPositionFromThis(GameObject _gObj)
    {
        Vector3 vPos = _gObj.transform.position;

        UICamera cCam = null;

        if (_gObj.name.Contains("System_Slot"))
        {
            GameObject gObjCam = FindObject("UICamera");
            cCam = gObjCam.GetComponent<UICamera>();
        }
        else
        {
            cCam = UICamera.FindCameraForLayer(_gObj.layer);
        }
        
        if (cCam != null)
        {
            m_trCamPos = cCam.transform;

            Vector3 vScreenPos = cCam.camera.WorldToScreenPoint(vPos);

            return UICamera.mainCamera.ScreenToWorldPoint(vScreenPos);
        }
        else
        {
            // If no camera is found, the result is the origin and the camera flag is raised.
            m_bCamToEnableSpot = true;
            Debug.LogError("NGUI CAMERA IS NULL.");
            return Vector3.zero;
        }
    }

    /// <summary>
    /// Looks up an object by name or path through GameObject.Find and logs each query; returns null
    /// when nothing matches.
    /// </summary>
    private GameObject FindObject(string _strFindPath)
    {
        Debug.Log("FindObject : " + _strFindPath);

        GameObject gObj = GameObject.Find(_strFindPath);

        if (gObj == null)
        {
            return null;
        }

        return gObj;
    }

    /// <summary>
    /// Each frame this removes entries already destroyed elsewhere and destroys effects whose
    /// Animation has stopped. Stepping i back after RemoveAt keeps the next entry from being
    /// skipped. Entries without an Animation stay until ClearAllDirectors.
    /// </summary>
    void Update()
    {
        if (m_lDirectors == null) return;
        if (m_lDirectors.Count == 0) return;

        for (int i = 0; i < m_lDirectors.Count; i++)
        {
            if (m_lDirectors[i] == null)
            {
                m_lDirectors.RemoveAt(i);
                i -= 1;

                continue;
            }

            Animation cAnimation = m_lDirectors[i].animation;

            if (cAnimation != null)
            {
                if (cAnimation.isPlaying == false)
                {
                    Destroy(m_lDirectors[i]);
                    m_lDirectors.RemoveAt(i);

                    i -= 1;
                }
            }
        }
    }

    /// <summary>
    /// Loops until the target holds still, comparing its position on each pass with the one saved
    /// on the previous pass. Because the saved value starts at zero, a target at (0, 5, 0) is
    /// stored on the first pass and accepted on the second if it has not moved. Only then is the
    /// head step dequeued, the spot placed and shown, and the loop left.
    /// </summary>
    IEnumerator DoubleCheckPosition()
    {
        while (true)
        {
            yield return null;

            // When the camera flag is set, the camera position is tracked the same way, and
            // m_bOkayToCheckTouch is set once it matches the previous pass.
            if (m_bCamToEnableSpot)
            {
                if (m_vCamWorldPos == m_trCamPos.position)
                {
                    m_bOkayToCheckTouch = true;
                }
                else
                {
                    m_vCamWorldPos = m_trCamPos.position;
                }
            }

            yield return null;

            // Passes where the camera check has not settled wait one extra frame.
            if (m_bOkayToCheckTouch == false)
            {
                yield return null;
            }

            if (m_bOkayToEnableSpot)
            {
                if (m_vCurObjWorldPos == m_gObjCurrentObject.transform.position)
                {
                    SetInformation(m_cCurrentInfo = m_lTutorialList.Dequeue());

                    // Targets containing "SkipBtn" move the skip button to the bottom position;
                    // any other target puts it back.
                    if (m_cCurrentInfo.m_strTargetValue.Contains(SKIP_BTN_CHANGE_PATTERN))
                    {
                        LocateSkipBtnToBottom(true);
                    }
                    else
                    {
                        LocateSkipBtnToBottom(false);
                    }

                    m_gObjSpot.SetActive(true);
                    
                    m_bOkayToEnableSpot = false;

                    break;
                }

                m_vCurObjWorldPos = m_gObjCurrentObject.transform.position;
            }
        }
    }

    /// <summary>
    /// Returns without moving anything if any link from TutorialManager down to the out-game
    /// tutorial's test skip button is null.
    /// </summary>
    private void LocateSkipBtnToBottom(bool _bDirect)
    {
        if (TutorialManager.Instance == null) return;
        if (TutorialManager.Instance.m_cTutorial == null) return;
        if (TutorialManager.Instance.m_cTutorial.m_cOutGameTutorial == null) return;
        if (TutorialManager.Instance.m_cTutorial.m_cOutGameTutorial.m_gObjTestSkipBtn == null) return;

        if (_bDirect)
        {
            TutorialManager.Instance.m_cTutorial.m_cOutGameTutorial.m_gObjSkipBtnMain.transform.localPosition = SKIP_BTN_BOTTOM_POS;
        }
        else
        {
            TutorialManager.Instance.m_cTutorial.m_cOutGameTutorial.m_gObjSkipBtnMain.transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Waits for the bottom menu (if there is a top bar) to report its position is done, then for the step's delay. After
    /// that it polls every 0.1 s until a target object is found.
    /// </summary>
    IEnumerator PrepareToBegin()
    {
        // With no top bar there is nothing to wait for; otherwise this waits frame by frame until
        // the bottom menu reports m_bPositionDone.
        while (true)
        {
            if (UI_Manager.Instance.cTopBar == null || UI_Manager.Instance.cTopBar.m_cUIBottomMenu.m_bPositionDone) break;

            yield return null;
        }

        m_gObjCurrentObject = null;

        bool bBreak = false;

        string strFind = string.Empty;

        TutorialInfo cInfo = m_lTutorialList.Peek();

        // For the attribute skill step with order 3, the team skill direction is forced on after
        // half a second and the step's delay is overwritten to 1 s, so the search starts about 1.5
        // s after this point.
        if (cInfo.m_eIndex == TutorialInfo.eIndex.USE_ATTR_SKILL)
        {
            if (cInfo.m_nOrder == 3)
            {
                yield return new WaitForSeconds(0.5f);

                InGameMain cInGameMain = InGameLoader.m_cInGameMain as InGameMain;

                if (cInGameMain != null)
                {
                    cInGameMain.m_cTeamSkillDirection.ForceOn(0);
                }

                cInfo.m_fDelay = 1f;
            }
        }

        yield return new WaitForSeconds(cInfo.m_fDelay);

        // Each pass waits 0.1 s. Item, jewel and raid steps pick their target from the open
        // screen; all other steps search using the target value as a name or path.
        while (true)
        {
            yield return new WaitForSeconds(0.1f);

            if (cInfo.m_sConditionA.m_eType == TutorialInfo.eConditionType.OBTAIN_ITEM)
            {
                if (UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_HERO_MANAGE)
                {
                    // The target value is read as an item table id; int.Parse throws if it is not
                    // a number.
                    int nTableUID = int.Parse(cInfo.m_strTargetValue);

                    List<long> lSeqList = new List<long>();

                    // Only unequipped items count, and the first sequence is used; if there is
                    // none, the coroutine ends and the step stays queued.
                    BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().GetNotEquippedItemSequenceListWithUID(nTableUID, ref lSeqList);
                    
                    if (lSeqList.Count == 0)
                    {
                        Debug.LogError("NOT SEQUENCE LIST COUNT 0");
                        yield break;
                    }

                    long nItemSeq = lSeqList[0];

                    UIHeroManage cHeroManage = UI_Manager.Instance.GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE);

                    if (cHeroManage == null)
                    {
                        Debug.LogError("HERO MANAGE SCRIPT IS NULL");
                        yield break;
                    }

                    cHeroManage.m_cInventoryBag.m_cItemList.ShowItemPage((int)nItemSeq);

                    // Waits one frame so the shown page's slots are current before they are
                    // matched by sequence.
                    yield return null;

                    List<UIItemSlot> lItems = cHeroManage.m_cInventoryBag.m_cItemList.m_cItemSlotList;

                    for (int i = 0; i < lItems.Count; i++)
                    {
                        if (lItems[i].ItemSeq == nItemSeq)
                        {
                            m_gObjCurrentObject = lItems[i].gameObject;
                            break;
                        }
                    }

                    // No slot matches yet, so the search retries on the next pass.
                    if (m_gObjCurrentObject == null) continue;
                }

                else if (UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_JEWEL)
                {
                    UIJewelManage cManage = UI_Manager.Instance.GetUI_Script<UIJewelManage>(eUI_InstanceType.EUI_JEWEL);
                    if (cManage == null)
                    {
                        Debug.LogError("UI JEWEL MANAGE IS NULL.");
                        yield break;
                    }

                    // Jewel slots are matched against the target value read as a jewel id.
                    int nJewelUID = int.Parse(cInfo.m_strTargetValue);

                    List<UIJewelSlot> lSlots = cManage.m_cInventory.m_lSlots;
                    for (int i = 0; i < lSlots.Count; i++)
                    {
                        if (lSlots[i].m_nJewelUID == nJewelUID)
                        {
                            m_gObjCurrentObject = lSlots[i].gameObject;
                            if (m_gObjCurrentObject == null)
                            {
                                Debug.LogError("SEQUENCE IS NULL, JEWEL OBJECT PICK FAILED.");
                                yield break;
                            }

                            break;
                        }
                    }
                }
            }

            else if (cInfo.m_sConditionA.m_eType == TutorialInfo.eConditionType.OPEN_ANY_RAID)
            {
                if (UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_RAID)
                {
                    UIRaid cRaid = UI_Manager.Instance.GetUI_Script<UIRaid>(eUI_InstanceType.EUI_RAID);
                    if (cRaid == null)
                    {
                        Debug.LogError("RAID SCRIPT IS NULL => RAID_OPEN");
                        yield break;
                    }

                    // Raid steps target the day slot marked as today.
                    UISelectDay cSelectDay = cRaid.m_cWeekRaid.m_cSelectDay;
                    for (int i = 0; i < cSelectDay.m_arrDaySlotList.Length; i++)
                    {
                        if (cSelectDay.m_arrDaySlotList[i].TODAYSLOT)
                        {
                            m_gObjCurrentObject = cSelectDay.m_arrDaySlotList[i].gameObject;
                            break;
                        }
                    }
                }
            }

            else
            {
                strFind = m_lTutorialList.Peek().m_strTargetValue;
            }

            // Falls back to a lookup by name when the condition branches found nothing.
            if (m_gObjCurrentObject == null)
            {
                m_gObjCurrentObject = FindObject(strFind);
            }

            // A found target starts the stability check and ends the search. Steps listed in
            // m_dicDelayInfo with a matching order are also sent "DelayBuilding", which the target
            // may ignore.
            if (m_gObjCurrentObject != null)
            {
                m_vCurObjWorldPos = Vector3.zero;
                bBreak = true;
                m_bOkayToEnableSpot = true;

                Coroutine cCheck = StartCoroutine(DoubleCheckPosition());

                if (m_dicDelayInfo.ContainsKey(cInfo.m_eIndex))
                {
                    if (m_dicDelayInfo[cInfo.m_eIndex] == cInfo.m_nOrder)
                    {
                        m_gObjCurrentObject.SendMessage("DelayBuilding", SendMessageOptions.DontRequireReceiver);
                    }
                }
            }

            if (bBreak == true) break;
        }
    }

    /// <summary>
    /// Only the pending queue is cleared; running coroutines, the spot and the current step are
    /// left as they are.
    /// </summary>
    public void Reset()
    {
        m_lTutorialList.Clear();
    }

    /// <summary>
    /// Sets up the event box for the step just dequeued. The spot moves to the target's mapped
    /// position, and the box gets this object as its parent, the target with "OnClick" as its
    /// event, and the step info. With no current object, only the box reference is refreshed.
    /// </summary>
    private void SetInformation(TutorialInfo _tutInfo)
    {
        m_gObjTemp = null;

        Vector3 vPos = Vector3.zero;
        TouchEventInfo info = new TouchEventInfo();

        m_cBox = m_gObjEventBox.GetComponent<TutorialEventBox>();

        if (m_gObjCurrentObject != null)
        {
            vPos = GetPositionFromThis(m_gObjCurrentObject);

            info.SetInfo(vPos, m_gObjCurrentObject);

            m_gObjSpot.transform.position = vPos;

            m_cBox.SetParent(this.gameObject);
            m_cBox.SetEvent(info.m_gObjSender, info.m_strEventName);
            m_cBox.SetInfo(_tutInfo);
        }
    }

    /// <summary>
    /// Re-enables UILayerSet on a fixed child under "Visual" of m_gObjTemp, doing nothing when any
    /// level is missing.
    /// </summary>
    public void RestoreCharacterLayer()
    {
        if (m_gObjTemp != null)
        {
            Transform tr = m_gObjTemp.transform.FindChild("Visual");

            if (tr != null)
            {
                Transform tr2 = tr.FindChild("cs_cs_skin003_m004");

                if (tr2 != null)
                {
                    tr2.GetComponent<UILayerSet>().enabled = true;
                }
            }
        }
    }

    private void ClearAllDirectors()
    {
        for (int i = 0; i < m_lDirectors.Count; i++)
        {
            Destroy(m_lDirectors[i]);
        }

        m_lDirectors.Clear();
    }

    /// <summary>
    /// Plays a feedback effect at the spot, only while the spot is visible. A copy of
    /// m_gObjDirector is given a sorting order one above this panel, parented to the spot at local
    /// zero and scaled to 1/1.3 (about 0.77). Update tracks it for cleanup, and the finger tween
    /// restarts.
    /// </summary>
    public void TouchInvalid()
    {
        if (m_gObjSpot.activeSelf == false)
        {
            return;
        }

        GameObject go = Instantiate(m_gObjDirector, Vector3.zero, Quaternion.identity) as GameObject;

        if (go != null)
        {
            int sortingOrder = GetComponent<UIPanel>().sortingOrder;
            Common.Util.setSortingOrder(go, sortingOrder + 1);

            m_lDirectors.Add(go);

            go.transform.parent = m_gObjSpot.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one / 1.3f;

            go.transform.rotation = Quaternion.identity;
            go.SetActive(true);

            StartFingerTween();
        }
    }

    /// <summary>
    /// Stops the finger tween and resets its scale to one, so it is not left partway through the
    /// animation.
    /// </summary>
    public void DisableFingerTween()
    {
        m_twScaleFinger.transform.localScale = Vector3.one;
        m_twScaleFinger.enabled = false;
    }

    /// <summary>
    /// Restarts from the beginning each time: the factor goes to 0 and the from value is reapplied
    /// before playing forward.
    /// </summary>
    public void StartFingerTween()
    {
        m_twScaleFinger.enabled = true;
        m_twScaleFinger.tweenFactor = 0f;
        m_twScaleFinger.Reset_From();
        m_twScaleFinger.PlayForward();
    }

    /// <summary>
    /// Empties and drops the collections, then passes each remaining reference field to
    /// Common.Util.Del.
    /// </summary>
    void OnDestroy()
    {
        if (m_dicDelayInfo != null) { m_dicDelayInfo.Clear(); m_dicDelayInfo = null; }
        if (m_lTutorialList != null) { m_lTutorialList.Clear(); m_lTutorialList = null; }
        if (m_lEventInfo != null) { m_lEventInfo.Clear(); m_lEventInfo = null; }

        Common.Util.Del<GameObject>(ref m_gObjParent);
        Common.Util.Del<GameObject>(ref m_gObjEventBlock);
        Common.Util.Del<GameObject>(ref m_gObjEventBox);
        Common.Util.Del<GameObject>(ref m_gObjSpot);
        Common.Util.Del<TutorialEventBox>(ref m_cBox);
        Common.Util.Del<string>(ref m_lSpecials);
        Common.Util.Del<GameObject>(ref m_gObjCurrentObject);
        Common.Util.Del<GameObject>(ref m_gObj3DRing);
        Common.Util.Del<TweenScale>(ref m_twScaleFinger);
        Common.Util.Del<GameObject>(ref m_gObjDirector);
        Common.Util.Del<GameObject>(ref m_lDirectors);
        Common.Util.Del<TutorialInfo>(ref m_cCurrentInfo);
        Common.Util.Del<UIPanel>(ref m_cPanel);
        Common.Util.Del<GameObject>(ref m_gObjTemp);
    }
}
