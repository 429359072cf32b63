/*
 * Keeps a pair of difficulty toggles in step with the global stage difficulty. When the player
 * picks one, it moves the world map's chapter by six and works out the new difficulty from which
 * six-chapter band is shown. Awake and SetLevelSelectBtn push a difficulty into the toggles
 * through SetLevelText, which also restyles the labels. OnLevelSelect changes the world map's
 * static band counter and its chapter, then refreshes the map.
 */
using UnityEngine;

public class UISelectWorldLevel : MonoBehaviour
{
    public UIToggle[] m_togLevel;
    public UILabel[] m_togBtnName;

    void Awake()
    {
        SetLevelText(GlobalVariables.g_eCurrentStageDifficult);
    }

    void SetBtnNameFont()
    {
        // A checked toggle gets a white, shadowed label; an unchecked one gets plain brown text.
        m_togBtnName[0].effectStyle = m_togLevel[0].value ? UILabel.Effect.Shadow : UILabel.Effect.None;
        m_togBtnName[1].effectStyle = m_togLevel[1].value ? UILabel.Effect.Shadow : UILabel.Effect.None;

        m_togBtnName[0].color = m_togLevel[0].value ? Color.white : new Color(128f / 255f, 86f / 255f, 61f / 255f);
        m_togBtnName[1].color = m_togLevel[1].value ? Color.white : new Color(128f / 255f, 86f / 255f, 61f / 255f);
    }

    void OnLevelSelect(GameObject _gObjsender)
    {
        // The regex helper is called with the pattern "v", the sender's name and an empty
        // replacement, and the result is parsed, so a button named "v2" yields 2. A name that
        // leaves any non-digit makes int.Parse throw.
        int nSelectedDifficult = int.Parse(Common.Util.getRegexReplace("v", _gObjsender.name, string.Empty, System.Text.RegularExpressions.RegexOptions.None));
        if (GlobalVariables.g_eCurrentStageDifficult == (COMMONTYPE.eDifficultyOfStage)nSelectedDifficult)
            return;

        UIDungeon_WorldMap DungeonScript = UI_Manager.Instance.GetUI_Script<UIDungeon_WorldMap>(eUI_InstanceType.EUI_ADVENTURE_STAGE);
        if (DungeonScript != null)
        {
            // Both values are saved so the chapter-limit check below can roll the change back.
            int nOldDividedValue = UIDungeon_WorldMap.m_nChapterDividedValue;
            int nOldChapter = DungeonScript.m_nChapter;
            switch ((COMMONTYPE.eDifficultyOfStage)nSelectedDifficult)
            {
                case COMMONTYPE.eDifficultyOfStage.NORMAL:
                    UIDungeon_WorldMap.m_nChapterDividedValue--;
                    if (UIDungeon_WorldMap.m_nChapterDividedValue < 0)
                        UIDungeon_WorldMap.m_nChapterDividedValue = 0;

                    // Example: chapter 9 in band 1 becomes chapter 3 in band 0. Both are clamped
                    // at their lower bounds, and the chapter is also capped at the player's open
                    // chapter.
                    DungeonScript.m_nChapter -= 6;
                    if (DungeonScript.m_nChapter < 1)
                        DungeonScript.m_nChapter = 1;

                    DungeonScript.m_nChapter = Mathf.Min(DungeonScript.m_nChapter, UserInfo.getInstance().m_nOpenChapterID);
                    break;

                case COMMONTYPE.eDifficultyOfStage.HARD:
                    UIDungeon_WorldMap.m_nChapterDividedValue++;

                    DungeonScript.m_nChapter += 6;
                    DungeonScript.m_nChapter = Mathf.Min(DungeonScript.m_nChapter, UserInfo.getInstance().m_nOpenChapterID);
                    DungeonScript.m_nChapter = Mathf.Min(DungeonScript.m_nChapter, GlobalVariables.OPEN_LIMIT_CHAPTER);
                    break;
            }

            // Computed from the shifted chapter before the limit check, and used only in the
            // zoomed-in refresh.
            int nCheckValue = DungeonScript.GetChapterIdx(DungeonScript.m_nChapter);
            if (DungeonScript.m_nChapter > GlobalVariables.OPEN_LIMIT_CHAPTER)
            {
                UIDungeon_WorldMap.m_nChapterDividedValue = nOldDividedValue;
                DungeonScript.m_nChapter = nOldChapter;
                return;
            }

            // The new difficulty comes from the band's parity, not from the clicked button: band 3
            // gives 3 % 2 + 1 = 2, and band 0 gives 1.
            GlobalVariables.g_eCurrentStageDifficult = (COMMONTYPE.eDifficultyOfStage)((UIDungeon_WorldMap.m_nChapterDividedValue % 2) + 1);
            SetLevelText(GlobalVariables.g_eCurrentStageDifficult);

            if (DungeonScript.m_cWorldmap.m_camMain.m_bZoomInitializePlay == false)
            {
                DungeonScript.m_cWorldmap.SetLevelOfDifficult_WorldMap();
            }
            else
            {
                DungeonScript.m_cWorldmap.SetLevelOfDifficult(nCheckValue);
                DungeonScript.SetChapterText(DungeonScript.m_nChapter);
            }
        }
    }

    public void SetLevelSelectBtn(COMMONTYPE.eDifficultyOfStage _Type)
    {
        int ntCurrentChapterID = UserInfo.getInstance().m_nOpenChapterID - 1;
        if (ntCurrentChapterID < 0)
            ntCurrentChapterID = 0;

        // Example: open chapter 13 gives (13 - 1) / 6 = 2, and 2 % 2 + 1 = 1 is the newest band's
        // difficulty.
        int nChapterDividedValue = ntCurrentChapterID / 6;

        bool bResult;

        COMMONTYPE.eDifficultyOfStage enBeforDifficult = (COMMONTYPE.eDifficultyOfStage)((nChapterDividedValue % 2) + 1);
        // On the player's open world map type, the selector shows only when that value is HARD; on
        // any other world map it always shows.
        bResult = (GlobalVariables.g_eCurrentWorldMap == UserInfo.getInstance().m_eOpenWorldMapType) ? enBeforDifficult == COMMONTYPE.eDifficultyOfStage.HARD : true;

        // Activation must come first, because SetLevelText does nothing while the object is
        // inactive.
        gameObject.SetActive(bResult);

        if (bResult)
            SetLevelText(_Type);
    }

    public void SetLevelText(COMMONTYPE.eDifficultyOfStage _Type)
    {
        if (gameObject.activeSelf == false)
        {
            return;
        }

        for (int i = 0; i < m_togLevel.Length; i++)
            m_togLevel[i].value = false;

        // Value 1 checks toggle 0 and value 2 checks toggle 1.
        m_togLevel[(int)_Type - 1].value = true;

        SetBtnNameFont();
    }

    public void OnDestroy()
    {
        Common.Util.Del<UIToggle>(ref m_togLevel);
    }

}
