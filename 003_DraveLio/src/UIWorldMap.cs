/*
 * Drives a chapter map of six slots per page. It keeps the current slot index and the page value
 * UIDungeon_WorldMap.m_nChapterDividedValue, where page p holds real chapters 6p+1 to 6p+6, and
 * turns taps, swipes and zoom requests into chapter changes. A chapter beyond
 * GlobalVariables.OPEN_LIMIT_CHAPTER or the user's open chapter is refused with a popup. An
 * accepted change reaches SetChapterTotalInfo or Zoom, which load the needed chapter objects
 * through LoadWorldMap and show the slot's stage list. SetChapterInfo and SetFadeInOut arm a
 * one-second fade that Update plays; when it ends, Update places the camera, refreshes stage
 * characters and may fire the star gain effect, while zooming out rebuilds the overview through
 * SetWorldMap.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIWorldMap : MonoBehaviour
{
    /// <summary>
    /// Slot index 0..5 of the current chapter on the current page, or -1 when no chapter is
    /// selected (set in Awake and Close); it indexes m_cChapterList and CHAPTER_VIEWPOS.
    /// </summary>
    public int m_nCurrentChapterUIIdx;
    public Transform m_camTransform;

    /// <summary>
    /// Seconds since the current fade started; Update ends the fade once this passes 1.
    /// </summary>
    float m_fElapseTime;
    /// <summary>
    /// True while Update still has to place the camera at m_vGoalPos and run the end-of-fade
    /// refresh; set by SetChapterInfo.
    /// </summary>
    [HideInInspector]
    public bool m_bUpdate = false;
    /// <summary>
    /// True while Update runs the fade; Update returns right after touch handling when this is
    /// false, so the pending camera move also waits on it.
    /// </summary>
    bool m_bFadeInOut = false;

    static int NUM_STANDARD_CHAPTER_SWIPE_PREV;
    static int NUM_STANDARD_CHAPTER_SWIPE_NEXT;
    static float FLOAT_MIN_SWIPE_DISTANCE;
    /// <summary>
    /// Camera view position for each slot, indexed by slot 0..5.
    /// </summary>
    public Vector3[] CHAPTER_VIEWPOS;

    /// <summary>
    /// Target camera position, taken from CHAPTER_VIEWPOS in SetChapterInfo.
    /// </summary>
    Vector3 m_vGoalPos;
    Vector3 m_vNowPos;

    public UIWorldMap_ZoomCamera m_camMain;
    /// <summary>
    /// Stage list component of each slot's loaded chapter object, filled by LoadWorldMap; entries
    /// can be null.
    /// </summary>
    public UIChapterStageList[] m_cChapterList;
    /// <summary>
    /// Stage slot objects; null entries are filled in Awake, and all are moved back under this
    /// object when LoadWorldMap replaces a chapter object.
    /// </summary>
    public GameObject[] m_arrGoStageSlot;
    public UIDungeon_WorldMap m_cDungeon_WorldMap;
    public GameObject m_gObjWorldmapParent;

    /// <summary>
    /// Loaded chapter map object of each of the six slots, named after its resource.
    /// </summary>
    public GameObject[] m_gObjWorldMap = new GameObject[6];
    public static int NUM_OF_CHAPTER = 0;

    bool m_bWorldMapZoom = true;
    public UISprite m_sprFadeInOut;

    /// <summary>
    /// Screen position where the current one-finger touch began; reset to zero after each swipe
    /// check.
    /// </summary>
    Vector2 m_vStartPos;
    float m_fTouchDelta;
    bool m_bZoomStart;
    bool m_bSwipeStart;

    /// <summary>
    /// When true, ShowStarGainEffect plays the flying effect instead of only refreshing the button.
    /// </summary>
    public static bool m_bStarGainEffectPlay = false;

    public UIWorldMapEnableController m_cMapController;
    public UILabel m_lblChapterLabel_Dummy;
    /// <summary>
    /// Chapter name labels, one per slot, created on first use from m_lblChapterLabel_Dummy by
    /// SetWorldMap.
    /// </summary>
    public UILabel[] m_lblChapterLabelArr;

    /// <summary>
    /// Most methods dereference m_cDungeon_WorldMap, so this call or an inspector assignment must
    /// happen before chapter navigation is used.
    /// </summary>
    public void SetParentClass(UIDungeon_WorldMap _cParent)
    {
        m_cDungeon_WorldMap = _cParent;
    }

    private void Awake()
    {
        // The zoom camera gets the Camera component of m_camTransform before Init; only m_camMain
        // is null-checked, so m_camTransform must be assigned whenever m_camMain is.
        if (m_camMain != null)
        {
            var a_Cam = m_camTransform.gameObject.GetComponent<Camera>();
            m_camMain.m_camThis = a_Cam;
            m_camMain.Init();
        }

        m_sprFadeInOut.alpha = 0f;
        // -1 marks that no slot is selected until a chapter is chosen.
        m_nCurrentChapterUIIdx = -1;

        // Each empty stage slot entry gets a freshly loaded slot object, kept inactive; a failed
        // load leaves the entry null.
        for (int i = 0; i < m_arrGoStageSlot.Length; ++i)
        {
            if (m_arrGoStageSlot[i] == null)
            {
                var a_gObjChapter = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS , this.gameObject, "World_Map/WorldMap_Slot", "WorldMap", false);
                if (a_gObjChapter != null)
                {
                    a_gObjChapter.SetActive(false);
                    m_arrGoStageSlot[i] = a_gObjChapter;
                }
            } 
        }

        if (m_cMapController == null)
        {
            var go = Common.Util.LoadGameObjectWithScript<UIWorldMapEnableController>(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, out m_cMapController, this.gameObject, "WorldMap_Controller", "WorldMap", false);
            // Strips the "(Clone)" suffix Unity appends to instantiated copies, so the controller
            // object keeps its plain name.
            m_cMapController.gameObject.name = m_cMapController.gameObject.name.Replace("(Clone)", string.Empty);
        }
    }

    /// <summary>
    /// Reads the slot from the digits in the sender's parent name, e.g. "Slot3" gives 3, and passes
    /// it to OnChapter as a slot index; the name must hold digits or int.Parse throws.
    /// </summary>
    private void OnClickChapter(GameObject _gObjsender)
    {
        int nNum = int.Parse(Common.Util.getRegexReplace("[^0-9]", _gObjsender.transform.parent.gameObject.name, string.Empty));
        OnChapter(nNum);
    }
    /// <summary>
    /// Handles a tap on an area of the zoomed-out map: the digits in the sender's own name are
    /// 1-based, so "Area2" becomes slot 1, which is turned into a real chapter and zoomed into.
    /// </summary>
    public void OnClickWorldMap(GameObject _gObjsender)
    {
        int nChapterLevel = int.Parse(Common.Util.getRegexReplace("[^0-9]", _gObjsender.transform.gameObject.name, string.Empty)) - 1;
        int nChapter = m_cDungeon_WorldMap.GetRealChapter(nChapterLevel);

        // Chapters past the global open limit get the requirement popup and stop here; the user's
        // own progress is checked later inside Zoom.
        if (nChapter > GlobalVariables.OPEN_LIMIT_CHAPTER)
        {
            var pPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, "NEXT_CHAPTER_REQUIREMNET_INFO", true, string.Empty, true, true, false, "COM_00029");
            return;
        }

        // Difficulty alternates with the page as value % 2 + 1: page 0 gives enum value 1, page 1
        // gives 2, page 2 gives 1 again.
        GlobalVariables.g_eCurrentStageDifficult = (COMMONTYPE.eDifficultyOfStage)(UIDungeon_WorldMap.m_nChapterDividedValue % 2 + 1);
        m_cDungeon_WorldMap.m_cLevelSelect.SetLevelText(GlobalVariables.g_eCurrentStageDifficult);
        Zoom(true, nChapter);
    }

    /// <summary>
    /// Brings the six slot objects in line with the controller's list of needed slots for
    /// _nChapterIdx. The list holds 1-based slot numbers, and List.Find returns 0 when nothing
    /// matches, so nFind is nonzero exactly when slot i+1 is needed. Object names are built from
    /// the chapter resource index, so a slot whose object carries another resource name is swapped
    /// out.
    /// </summary>
    public void LoadWorldMap(int _nChapterIdx)
    {
        var lstNeedLoadChapter = m_cMapController.NeedLoadChapter(_nChapterIdx);
        List<GameObject> lstDestroyObject = new List<GameObject>();
        for (int i = 0; i < 6; ++i)
        {
            int nFind = lstNeedLoadChapter.Find(_nFind => _nFind.Equals(i + 1));
            string strWorldMap = string.Format("Bg_WorldMap_ch_{0}", m_cDungeon_WorldMap.GetChapterResourceIdx(i) + 1);
            if (m_gObjWorldMap[i] != null)
            {
                // An object of another resource is hidden and queued for destruction, with the
                // stage slots first moved back under this object so they are not destroyed with
                // it; once hidden, activeSelf is false and the slot falls through to a fresh load.
                if ((m_gObjWorldMap[i].name.Contains(strWorldMap) == false))
                {
                    for (int j = 0; j < m_arrGoStageSlot.Length; j++)
                    {
                        m_arrGoStageSlot[j].transform.parent = transform;
                    }
                    lstDestroyObject.Add(m_gObjWorldMap[i]);
                    m_gObjWorldMap[i].SetActive(false);
                }

                // An active object of the right resource is kept when needed and destroyed when
                // not; either way no reload happens.
                if (m_gObjWorldMap[i].activeSelf == true)
                {
                    if (nFind == 0)
                    {
                        Destroy(m_gObjWorldMap[i]);
                    }
                    continue;
                }
            }


            // Loads the needed slot's object under m_gObjWorldmapParent, names it after the
            // resource and wires its stage list and button back to this object; a failed load
            // leaves the slot as it was.
            if (nFind != 0)
            {
                var a_gObjChapter = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, m_gObjWorldmapParent, "World/" + strWorldMap, "WorldMap", false);
                if (a_gObjChapter == null)
                    continue;

                a_gObjChapter.name = strWorldMap;
                m_gObjWorldMap[i] = a_gObjChapter;

                if (i < 6)
                {
                    m_cChapterList[i] = a_gObjChapter.GetComponent<UIChapterStageList>();
                    if (m_cChapterList[i] != null)
                    {
                        m_cChapterList[i].m_cParentClass = this;
                    }

                    UIButtonBase pBase = a_gObjChapter.GetComponent<UIButtonBase>();
                    if (pBase != null)
                    {
                        pBase.m_gObjEventTarget = gameObject;
                    }
                }
            }
        }

        // Queued stale objects are destroyed once all six slots have been processed.
        for (int i = 0; i < lstDestroyObject.Count; ++i )
        {
            DestroyObject(lstDestroyObject[i]);
        }
    }

    /// <summary>
    /// Selects a slot on the current page. It skips a slot that is already current unless
    /// _bCheckDuplicateIdx is false, then maps the slot to a real chapter and hands it to
    /// SetChapterTotalInfo. That method calls back here with the slot it just made current, so the
    /// duplicate check ends the round trip; _bImmediately is not read.
    /// </summary>
    public void OnChapter(int _nChapterIdx, bool _bImmediately = false, bool _bCheckDuplicateIdx = true)
    {
        // 현재 인덱스 체크
        if (_bCheckDuplicateIdx && (_nChapterIdx == m_nCurrentChapterUIIdx))
        {
            return;
        }

        int nRealChapterIdx = m_cDungeon_WorldMap.GetRealChapter(_nChapterIdx);
        SetChapterTotalInfo(nRealChapterIdx);

        if (m_bWorldMapZoom == false)
        {
            Zoom(false, _nChapterIdx);
        }
    }

    /// <summary>
    /// Refreshes characters in every loaded slot, then re-arms the chapter view with the timer
    /// already at one second, so the next Update ends the fade and runs the end-of-fade refresh.
    /// </summary>
    public void UpdateCharacter()
    {
        for (int i = 0; i < m_cChapterList.Length; ++i)
        {
            if (m_cChapterList[i] == null)
            {
                continue;
            }
            
            m_cChapterList[i].UpdateCharacter();
        }

        SetChapterInfo(true);
    }

    /// <summary>
    /// Shows the given slot on the current page without lock checks: it loads the map, fills the
    /// slot's stage info, sets difficulty from the page and starts the normal fade through
    /// SetChapterInfo; the slot must be 0..5 since it indexes m_cChapterList directly.
    /// </summary>
    public void SetLevelOfDifficult(int _nChapterIdx)
    {
        m_nCurrentChapterUIIdx = _nChapterIdx;

        LoadWorldMap(m_nCurrentChapterUIIdx);

        int nRealChapter = m_cDungeon_WorldMap.GetRealChapter(m_nCurrentChapterUIIdx);
        m_cChapterList[m_nCurrentChapterUIIdx].SetStageInfo(nRealChapter);

        GlobalVariables.g_eCurrentStageDifficult = (COMMONTYPE.eDifficultyOfStage)(UIDungeon_WorldMap.m_nChapterDividedValue % 2 + 1);
        m_cDungeon_WorldMap.m_cLevelSelect.SetLevelText(GlobalVariables.g_eCurrentStageDifficult);

        SetChapterInfo();
    }

    /// <summary>
    /// Prepares the zoomed-out map. It hides the current slot's stage list, and in hard difficulty
    /// it shows the character on the user's open chapter, returning before SetWorldMap when that
    /// chapter maps to no valid slot. Then it rebuilds the overview.
    /// </summary>
    public void SetLevelOfDifficult_WorldMap()
    {
        if (m_cDungeon_WorldMap == null)
            return;

        if (m_cChapterList == null)
        {
            return;
        }
        SetShowAll(false);

        if (GlobalVariables.g_eCurrentStageDifficult == COMMONTYPE.eDifficultyOfStage.HARD)
        {
            int nChapterIndex = m_cDungeon_WorldMap.GetChapterIdx(UserInfo.getInstance().m_nOpenChapterID);
            if (nChapterIndex < 0 || nChapterIndex >= m_cChapterList.Length)
            {
                return;
            }
            // hard mode
            m_cChapterList[nChapterIndex].SetShowCharacter(UserInfo.getInstance().m_nOpenChapterID);
        }

        SetWorldMap();
    }

    /// <summary>
    /// Moves one chapter left or right. The step is applied only when _bDontShuffle is true and the
    /// current slot is 0..5; with false the index stays, and the call ends at the equality check
    /// unless the index was out of range. Crossing a page edge moves to the neighbouring page, and
    /// the target is checked against the open limit and the user's progress before anything
    /// changes.
    /// </summary>
    public void OnGoStageSlide(eChapterSwipe _eSwipe, bool _bDontShuffle = false)
    {
        // Swipes are ignored while the camera is in the middle of a zoom.
        if (m_camMain.m_bStartZoom == true)
            return;

        int nRealChapterIdx = m_nCurrentChapterUIIdx;

        if (nRealChapterIdx >= 0 && nRealChapterIdx < 6)
        {
            switch (_eSwipe)
            {
                case eChapterSwipe.Left:
                    if (_bDontShuffle == true)
                        nRealChapterIdx--;
                    break;
                case eChapterSwipe.Right:
                    if (_bDontShuffle == true)
                        nRealChapterIdx++;
                    break;
            }
        }

        int nDividedValue = UIDungeon_WorldMap.m_nChapterDividedValue;
        int nRealChapter = 0;

        // Stepping left from slot 0: on the first page the index stays at slot 0 and returns
        // below; otherwise it goes to slot 5 of the previous page, e.g. page 2 slot 0 (chapter 13)
        // goes to page 1 slot 5 (chapter 12).
        if (nRealChapterIdx < 0)
        {
            if (nDividedValue <= 0)
            {
                // recover previous chapetr
                nRealChapterIdx = 0;
            }
            else
            {
                nRealChapterIdx = 5;
                nDividedValue--;
            }
        }
        else if (nRealChapterIdx >= 6)
        {
            // Stepping right from slot 5: if the real chapter for slot 6 on this page is within
            // the global limit, the index goes to slot 0 of the next page, e.g. chapter 6 to
            // chapter 7 on page 1; otherwise it stays at slot 5 and returns below.
            nRealChapter = m_cDungeon_WorldMap.GetRealChapter(nRealChapterIdx);
            if (nRealChapter <= GlobalVariables.OPEN_LIMIT_CHAPTER)
            {
                nRealChapterIdx = 0;
                nDividedValue++;
            }
            else
            {
                nRealChapterIdx = 5;
            }
        }

        // No move happened, e.g. at either end of the open chapter range.
        if (nRealChapterIdx == m_nCurrentChapterUIIdx)
            return;

        // The page value is stored before the lookup and restored when the target is refused, so a
        // refused swipe leaves the page unchanged.
        int nLastDividedVal = UIDungeon_WorldMap.m_nChapterDividedValue;
        // 미리 섞어준다.
        UIDungeon_WorldMap.m_nChapterDividedValue = nDividedValue;
        int nChapter = m_cDungeon_WorldMap.GetRealChapter(nRealChapterIdx);

        // Two refusals with different popups: beyond the global open limit, or beyond the user's
        // own open chapter.
        if (nChapter > GlobalVariables.OPEN_LIMIT_CHAPTER)
        {
            UIDungeon_WorldMap.m_nChapterDividedValue = nLastDividedVal;
            var pPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, "NEXT_CHAPTER_REQUIREMNET_INFO", true, string.Empty, true, true, false, "COM_00029");
            return;
        }

        if (nChapter > UserInfo.getInstance().m_nOpenChapterID)
        {
            UIDungeon_WorldMap.m_nChapterDividedValue = nLastDividedVal;
            var pPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, "NEXT_CHAP_LOCK_INFO", true, string.Empty, true, true, false, "COM_00029");
            return;
        }
        
        // Every loaded stage list is hidden before the new chapter is shown.
        if(m_cChapterList!=null)
        for (int i = 0; i < m_cChapterList.Length; ++i)
        {
            if(m_cChapterList[i] == null)
            {
                continue;
            }

            m_cChapterList[i].SetShowStageList(false);
        }

        // Sets the global world map type and chapter; SetChapterTotalInfo then recomputes the page
        // from nChapter.
        GlobalVariables.g_eCurrentWorldMap = ManagerBase<StageManager>.getInstance().GetWorldMapType(nChapter);
        GlobalVariables.g_nCurrentChapter = nChapter;

        m_cDungeon_WorldMap.CloseRollingPaper(nChapter);
        SetChapterTotalInfo(nChapter);
    }

    /// <summary>
    /// Makes a real chapter current. The page value is recomputed first as max(0, chapter − 1) / 6,
    /// e.g. chapter 14 gives 13 / 6 = 2, and it stays updated even when the chapter is then refused
    /// with a popup. An accepted chapter loads the slot's map, shows its character, sets difficulty
    /// and the level select button, starts the fade through SetChapterInfo and ends by calling
    /// OnChapter, which returns at once because the slot is already current.
    /// </summary>
    public void SetChapterTotalInfo(int _nChapter)
    {
        UIDungeon_WorldMap.m_nChapterDividedValue = (Mathf.Max(0, _nChapter - 1)) / 6;

        if (_nChapter > GlobalVariables.OPEN_LIMIT_CHAPTER)
        {
            var pPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, "NEXT_CHAPTER_REQUIREMNET_INFO", true, string.Empty, true, true, false, "COM_00029");
            return;
        }
        else if (_nChapter > UserInfo.getInstance().m_nOpenChapterID)
        {
            var pPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, "NEXT_CHAP_LOCK_INFO", true, string.Empty, true, true, false, "COM_00029");
            return;
        }

        int nChapterIndex = m_cDungeon_WorldMap.GetChapterIdx(_nChapter);
        m_nCurrentChapterUIIdx = nChapterIndex;

        LoadWorldMap(nChapterIndex);
        m_cChapterList[nChapterIndex].SetShowCharacter(_nChapter);


        GlobalVariables.g_eCurrentStageDifficult = (COMMONTYPE.eDifficultyOfStage)(UIDungeon_WorldMap.m_nChapterDividedValue % 2 + 1);
        m_cDungeon_WorldMap.m_cLevelSelect.SetLevelSelectBtn(GlobalVariables.g_eCurrentStageDifficult);

        SetChapterInfo();
        
        m_cDungeon_WorldMap.SetChapterText(_nChapter);
        OnChapter(nChapterIndex);
    }

    /// <summary>
    /// Points the camera goal at the current slot and starts a fade. The index is clamped to at
    /// most 5 but not from below, so it must not be -1 here. With _bImmediately the timer starts at
    /// 1 and the next Update ends the fade; otherwise the chapter-sized fade runs for one second.
    /// </summary>
    public void SetChapterInfo(bool _bImmediately = false)
    {
        m_nCurrentChapterUIIdx = Mathf.Min(m_nCurrentChapterUIIdx, 5);
        if (m_cChapterList[m_nCurrentChapterUIIdx] != null)
        {
            m_vGoalPos = CHAPTER_VIEWPOS[m_nCurrentChapterUIIdx];
            m_vNowPos = m_camTransform.position;

            m_bUpdate = true;

            if (_bImmediately == true)
            {
                m_fElapseTime = 1f;
                m_bFadeInOut = true;
            }
            else
            {
                m_fElapseTime = 0f;
                SetFadeInOut(false);
            }

            m_cChapterList[m_nCurrentChapterUIIdx].SetShowStageList(true);

            m_cDungeon_WorldMap.UpdateChapterStarCount(m_nCurrentChapterUIIdx);

            // The arrows start visible and are hidden at the ends. The left arrow hides at chapter
            // 1 or below; the right arrow hides when the chapter is above 1 and at the global
            // limit, or when it is at or past the user's open chapter.
            m_cDungeon_WorldMap.m_gObjLeftArrow.SetActive(true);
            m_cDungeon_WorldMap.m_gObjRightArrow.SetActive(true);
            m_cDungeon_WorldMap.m_gObjElementInfoBtn.SetActive(true);


            {
                int nMyChapter = m_cDungeon_WorldMap.GetRealChapter(m_nCurrentChapterUIIdx);

                if (nMyChapter <= 1)
                {
                    m_cDungeon_WorldMap.m_gObjLeftArrow.SetActive(false);
                }
                else if (nMyChapter >= GlobalVariables.OPEN_LIMIT_CHAPTER)
                {
                    m_cDungeon_WorldMap.m_gObjRightArrow.SetActive(false);
                }
                if (nMyChapter >= UserInfo.getInstance().m_nOpenChapterID)
                {
                    m_cDungeon_WorldMap.m_gObjRightArrow.SetActive(false);
                }

                GlobalVariables.g_nCurrentChapter = nMyChapter;
            }
        }
    }

    public void ShowRoads(bool _bShow)
    {
        if (m_cMapController != null)
        {
            m_cMapController.ShowRoads(_bShow);
        }
    }

    /// <summary>
    /// Zooms the camera in on a real chapter or back out to the overview; in both directions the UI
    /// changes run only when m_camMain.Zoom returns true. Zooming in refuses chapters beyond the
    /// user's open chapter and otherwise sets the page, slot, stage list, star count and chapter
    /// text. Zooming out hides the chapter UI, restores the title and rebuilds the overview with
    /// SetWorldMap.
    /// </summary>
    public void Zoom(bool _bZoomIn, int _nRealChapter = 0 ,float _fZoomDuration = 0f)
    {
        if (_bZoomIn == true)
        {
            if (_nRealChapter > UserInfo.getInstance().m_nOpenChapterID)
            {
                UIPopup_Default pPopup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, "NEXT_CHAP_LOCK_INFO", true, string.Empty, true, true, false, "COM_00029");
                return;
            }

            // The global chapter is set before the camera call, so it changes even when the camera
            // declines the zoom.
            GlobalVariables.g_nCurrentChapter = _nRealChapter;
            
            int nChapter = m_cDungeon_WorldMap.GetChapterIdx(_nRealChapter);

            if (m_camMain.Zoom(_bZoomIn, CHAPTER_VIEWPOS[nChapter] , _fZoomDuration) == true)
            {
                SetFadeInOut(false);

                LoadWorldMap(nChapter);

                // Same page formula as SetChapterTotalInfo: chapter 7 gives 6 / 6 = 1.
                UIDungeon_WorldMap.m_nChapterDividedValue = (Mathf.Max(0, _nRealChapter-1)) / 6;

                m_nCurrentChapterUIIdx = nChapter;
                m_cChapterList[m_nCurrentChapterUIIdx].SetStageInfo(_nRealChapter);
                m_cChapterList[m_nCurrentChapterUIIdx].SetShowStageList(true);

                m_cDungeon_WorldMap.UpdateChapterStarCount(m_nCurrentChapterUIIdx);
                m_cDungeon_WorldMap.m_cStarGainAchieveBtn.gameObject.SetActive(true);

                m_cDungeon_WorldMap.SetChapterText(_nRealChapter);

                m_cDungeon_WorldMap.m_gObjLeftArrow.SetActive(true);
                m_cDungeon_WorldMap.m_gObjElementInfoBtn.SetActive(true);
                

                int nMyChapter = m_cDungeon_WorldMap.GetRealChapter(m_nCurrentChapterUIIdx);
                if (nMyChapter <= 1)
                {
                    m_cDungeon_WorldMap.m_gObjLeftArrow.SetActive(false);
                }

                // The right arrow is only switched on here, when a later chapter is open to the
                // user.
                if (_nRealChapter < UserInfo.getInstance().m_nOpenChapterID)
                {
                    m_cDungeon_WorldMap.m_gObjRightArrow.SetActive(true);
                }

                m_cDungeon_WorldMap.m_gObjShipBtn.SetActive(false);
                
                ShowRoads(true);

                m_cDungeon_WorldMap.CloseRollingPaper(_nRealChapter);

                
            }
        }
        else
        {
            // Zoom-out fades with the overview-sized sprite.
            if (m_camMain.Zoom(_bZoomIn, _fZoomDuration) == true)
            {
                SetFadeInOut(true);

                SingletonTemplate<GlobalGameObject>.Instance.SetShowCharacter(false);

                SetShowAll(false);
                m_cDungeon_WorldMap.m_cStarGainAchieveBtn.gameObject.SetActive(false);

                m_cDungeon_WorldMap.m_gObjLeftArrow.SetActive(false);
                m_cDungeon_WorldMap.m_gObjRightArrow.SetActive(false);
                m_cDungeon_WorldMap.m_gObjElementInfoBtn.SetActive(false);

                UI_Manager.Instance.cTopBar.SetUI_TitleName(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("WM_BTN_WORLDMAP"));
                UI_Manager.Instance.cTopBar.SetTitleMark(string.Empty);

                

                // The ship button appears only once the user's open world map type is past
                // RAGNAHEIM in enum order.
                if (UserInfo.getInstance().m_eOpenWorldMapType > ChapterInfo.eWorldMapType.RAGNAHEIM)
                {
                    m_cDungeon_WorldMap.m_gObjShipBtn.SetActive(true);
                }

                SetWorldMap();
                ShowRoads(false);
            }
        }   
    }

    /// <summary>
    /// Turns a one-finger touch into a swipe. Any open popup, an active tutorial or a visible
    /// element info popup clears both gesture flags and stops. Touches are read only once the zoom
    /// camera reports m_bZoomInitializePlay and no zoom gesture is running.
    /// </summary>
    private void TouchInput()
    {
        //if one of popup is active, perform no swipping
        if ((UI_Manager.Instance == null) || UI_Manager.Instance.IsActiveAnyPopUp() || TutorialManager.Instance.ON_TUTORIAL)
        {
            m_bZoomStart = false;
            m_bSwipeStart = false;
            return;
        }

		if(m_cDungeon_WorldMap.m_gObjElementInfoPopup != null)
		{
			if(m_cDungeon_WorldMap.m_gObjElementInfoPopup.activeSelf == true)
			{
				m_bZoomStart = false;
				m_bSwipeStart = false;

				return;
			}
		}
		if (m_camMain.m_bZoomInitializePlay == true && m_bZoomStart == false)
        {
            // Began stores the start point, shows the arrows for the current chapter and marks a
            // swipe as started; Ended evaluates the swipe only after such a Began. Lifting all
            // fingers cancels, while two or more fingers leave the flags as they are.
            if (Input.touchCount == 1)
            {
                foreach (Touch touch in Input.touches)
                {
                    if (touch.phase == TouchPhase.Began)
                    {
                        // set start point
                        m_vStartPos = new Vector2(touch.position.x, touch.position.y);

                        int nMyChapter = m_cDungeon_WorldMap.GetRealChapter(m_nCurrentChapterUIIdx);
                        m_cDungeon_WorldMap.SetOpenChapterArrow(nMyChapter);

                        m_bSwipeStart = true;
                    }
                    else if (touch.phase == TouchPhase.Ended && m_bSwipeStart)
                    {
                        // calc swipping when release
                        var vEnd = new Vector2(touch.position.x, touch.position.y);

                        SwipeInput(vEnd);

                        m_bSwipeStart = false;
                    }
                }

            }
            // release drag
            else if (Input.touchCount == 0)
            {
                m_bSwipeStart = false;
            }
        }
    }


    /// <summary>
    /// Counts a swipe only when the horizontal distance exceeds 100 pixels and beats the vertical
    /// one. Example: start (200, 300), end (80, 340) gives 120 across and 40 up, so it counts; the
    /// sign is negative and the map goes to the next chapter (Right). A finger moving right steps
    /// to the previous chapter.
    /// </summary>
    void SwipeInput(Vector2 _vEndPos)
    {
        float fMagY = (new Vector3(0, _vEndPos.y, 0) - new Vector3(0, m_vStartPos.y, 0)).magnitude;
        float fMagX = (new Vector3(_vEndPos.x, 0, 0) - new Vector3(m_vStartPos.x, 0, 0)).magnitude;

        if ((fMagX > 100f) && (fMagX > fMagY))
        {
            float fSign = Mathf.Sign(_vEndPos.x - m_vStartPos.x);

            if (fSign > 0)
            {
                OnGoStageSlide(eChapterSwipe.Left, true);
            }
            else if (fSign < 0)
            {
                OnGoStageSlide(eChapterSwipe.Right, true);
            }
        }

        m_vStartPos = Vector2.zero;
    }

    /// <summary>
    /// Runs touch input every frame, then the fade and any pending camera move. Alpha is 1 −
    /// elapsed, so it falls from 1 to 0 over one second, e.g. 0.25 s in gives 0.75.
    /// </summary>
    void Update()
    {
        TouchInput();
    

        if (m_bFadeInOut == false)
            return;

        m_fElapseTime += Time.deltaTime;
        m_sprFadeInOut.alpha = 0 + (1 - m_fElapseTime);

        if (m_fElapseTime > 1f)
        {
            m_sprFadeInOut.alpha = 0f;
            if (m_bUpdate == false)
            {
                m_bFadeInOut = false;
            }
        }

        if (m_bUpdate == false)
            return;

        // Lerp with t = 1 returns m_vGoalPos, so the camera jumps to the goal on the first frame
        // and is set there again each frame until the fade ends.
        m_camTransform.position = Vector3.Lerp(m_vNowPos, m_vGoalPos, 1f);

        // After one second, both flags are cleared and the characters are repositioned on each
        // stage of the current slot. The star effect fires for the cleared current stage of the
        // current chapter when stars were gained.
        if (m_fElapseTime > 1f)
        {
            m_bUpdate = false;
            m_bFadeInOut = false;

            if (m_cChapterList[m_nCurrentChapterUIIdx] != null)
            {
                foreach (var temp in m_cChapterList[m_nCurrentChapterUIIdx].m_cStageList)
                {
                    UIChapterStage pTempChapterStage = temp.GetComponentInChildren<UIChapterStage>();
                    if (pTempChapterStage != null)
                    {
                        pTempChapterStage.UpdateCharacterPos();

                        if (pTempChapterStage.StageUID == GlobalVariables.g_nCurrentStageUID && pTempChapterStage.IsClearStage == true)
                        {
                            if (pTempChapterStage.ChapterNum == GlobalVariables.g_nCurrentChapter && ManagerBase<AchievementManager>.getInstance().nGainStarCount > 0)
                            {
                                ShowStarGainEffect(pTempChapterStage.transform.position);
                            }
                        }             
                    }
                }
            }

            // Gained stars are reset after the loop, so a later fade end does not repeat the
            // effect.
            ManagerBase<AchievementManager>.getInstance().nGainStarCount = 0;

        }
    }

    /// <summary>
    /// Picks difficulty and star kind from whether the current stage is a boss: boss uses HARD and
    /// the rainbow count, otherwise NORMAL and yellow. nStarCount is the chapter's stars before
    /// this gain, e.g. 9 stars with 2 just gained gives 7. When effects are enabled and
    /// bIsMaxStarGain reports false for that count, the stage position is carried from the dungeon
    /// camera's screen into the world map camera's world space and the effect coroutine starts on
    /// this component. Otherwise only the button is refreshed, and a missing camera ends with
    /// neither.
    /// </summary>
    void ShowStarGainEffect(Vector3 _vPos)
    {
        var eDifficult = GlobalVariables.g_bCurrentStageIsBoss ? COMMONTYPE.eDifficultyOfStage.HARD : COMMONTYPE.eDifficultyOfStage.NORMAL;
        var eStarCountType = GlobalVariables.g_bCurrentStageIsBoss ? eAchieveKeyType.RAINBOW_STAR_COUNT : eAchieveKeyType.YELLOW_STAR_COUNT;
        int nStarCount = UserInfo.getInstance().getChapterStarCount(GlobalVariables.g_nCurrentChapter, (int)eDifficult) - ManagerBase<AchievementManager>.getInstance().nGainStarCount;

        if(m_bStarGainEffectPlay == true)
        {
             if(ManagerBase<AchievementManager>.getInstance().bIsMaxStarGain(eStarCountType, GlobalVariables.g_nCurrentChapter, nStarCount) == false)
            {
                var camFrom = Common.Util.getCamera("DungeonWorldmap");
                var camTo = Common.Util.getCamera("Worldmap");

                if ((camFrom == null) || (camTo == null))
                {
                    return;
                }
                var vPos = camFrom.WorldToScreenPoint(_vPos);
                vPos = camTo.ScreenToWorldPoint(vPos);

                StartCoroutine(m_cDungeon_WorldMap.m_cStarGainAchieveBtn.ShowEffect(vPos));
                return;
            }
        }

        m_cDungeon_WorldMap.m_cStarGainAchieveBtn.SetBtn(GlobalVariables.g_nCurrentChapter);
    }

    /// <summary>
    /// Resets the view: initialises the camera, clears the slot to -1, moves the camera to the
    /// origin, closes the zoom camera and hides every loaded stage list.
    /// </summary>
    public void Close()
    {
        m_camMain.Init();

        m_nCurrentChapterUIIdx = -1;

        m_camTransform.position = Vector3.zero;

        m_camMain.Close();

        for (int i = 0; i < m_cChapterList.Length; ++i)
        {
            if (m_cChapterList[i] == null)
            {
                continue;
            }

            m_cChapterList[i].SetShowStageList(false);
        }
    }

    /// <summary>
    /// Repeats the zoom-in on the current slot's view position without any chapter checks; the slot
    /// must be 0..5.
    /// </summary>
    public void Zoom()
    {
        if (m_cChapterList[m_nCurrentChapterUIIdx] != null)
        {
            bool bSucceed = m_camMain.Zoom(true, CHAPTER_VIEWPOS[m_nCurrentChapterUIIdx]);
        }
    }

	public void JustZoomOut()
	{
		m_camMain.JustZoomOut ();
	}

    public void SetShow(bool _bShow)
    {
        if (m_cChapterList[m_nCurrentChapterUIIdx] != null)
        {
            m_cChapterList[m_nCurrentChapterUIIdx].SetShowStageList(_bShow);
        }
    }
    /// <summary>
    /// Same effect as SetShow: only the current slot's stage list changes, so the slot index must
    /// be valid.
    /// </summary>
    public void SetShowAll(bool _bShow)
    {
        if (m_cChapterList[m_nCurrentChapterUIIdx] != null)
        {
            m_cChapterList[m_nCurrentChapterUIIdx].SetShowStageList(_bShow);
        }
    }
    /// <summary>
    /// Rebuilds the zoomed-out overview for GlobalVariables.g_eCurrentWorldMap. Each of the six
    /// areas is darkened when its chapter is beyond the user's open chapter and highlighted when it
    /// equals it. Each unlocked area gets a label, created from the dummy on first use and attached
    /// under the matching anchor of the world map object. The enum is 1-based, so type value 1 uses
    /// element 0, and dark areas hide their label.
    /// </summary>
    public void SetWorldMap()
    {
        m_cMapController.ChangeWorldMapTexture(GlobalVariables.g_eCurrentWorldMap);

        for(int i = 0 ; i < 6 ; ++i)
        {            
            int nChapter = m_cDungeon_WorldMap.GetRealChapter(i);
            ChapterInfo chapter = ManagerBase<StageManager>.getInstance().getItem<ChapterInfo>(3, nChapter);
            bool bDarkArea = nChapter > UserInfo.getInstance().m_nOpenChapterID;

            m_cMapController.SetDarkArea(bDarkArea , i);
            m_cMapController.SetCurrentArea(nChapter == UserInfo.getInstance().m_nOpenChapterID , i , "Bg_point" , string.Format("Img_effect_ch_{0}" , m_cMapController.GetResourceIndex(i)));


            if(bDarkArea == false)
            {
                if(m_lblChapterLabelArr[i] == null)
                {
                    UILabel lblChapter = Instantiate(m_lblChapterLabel_Dummy) as UILabel;

                    if(lblChapter != null)
                        m_lblChapterLabelArr[i] = lblChapter;
                }


                m_lblChapterLabelArr[i].transform.parent = m_cMapController.m_cWorldMapObjectArr[(int)GlobalVariables.g_eCurrentWorldMap - 1].m_gObjLabelPosArr[i].transform;
                m_lblChapterLabelArr[i].transform.localScale = Vector3.one;
                m_lblChapterLabelArr[i].transform.localPosition = Vector3.zero;
                m_lblChapterLabelArr[i].text = chapter.m_strName;
            }

            if(m_lblChapterLabelArr[i] != null)
            {
                m_lblChapterLabelArr[i].gameObject.SetActive(!bDarkArea);
            }
        }

        // Reports the overview as a screen view to the analytics manager.
        SingletonTemplate<GoogleAnalyticsManager>.Instance.LogScreen("WorldMapScreen");
    }

    /// <summary>
    /// Restarts the one-second fade timer and sizes the sprite: 1024 × 768 for the overview, 525 ×
    /// 432 for a chapter.
    /// </summary>
    public void SetFadeInOut(bool _bWorldMap)
    {
        m_bFadeInOut = true;
        m_fElapseTime = 0f;
        m_sprFadeInOut.width = (_bWorldMap == true) ? 1024 : 525;
        m_sprFadeInOut.height = (_bWorldMap == true) ? 768 : 432;
    }

    /// <summary>
    /// Hands every held reference, array entries included, to Common.Util.Del by reference.
    /// </summary>
    public void OnDestroy()
    {
        int i = 0;
        for (i = 0; i < m_arrGoStageSlot.Length; ++i)
            Common.Util.Del(ref m_arrGoStageSlot[i]);

        for (i = 0; i < m_cChapterList.Length; ++i)
            Common.Util.Del(ref m_cChapterList[i]);

        for (i = 0; i < m_gObjWorldMap.Length; ++i)
            Common.Util.Del(ref m_gObjWorldMap[i]);

        for (i = 0; i < m_lblChapterLabelArr.Length; ++i)
            Common.Util.Del(ref m_lblChapterLabelArr[i]);

        Common.Util.Del(ref m_camTransform);
        Common.Util.Del(ref m_camMain);
        Common.Util.Del(ref m_cDungeon_WorldMap);
        Common.Util.Del(ref m_gObjWorldmapParent);
        Common.Util.Del(ref m_sprFadeInOut);
        Common.Util.Del(ref m_cMapController);
        Common.Util.Del(ref m_lblChapterLabel_Dummy);
    }
}
