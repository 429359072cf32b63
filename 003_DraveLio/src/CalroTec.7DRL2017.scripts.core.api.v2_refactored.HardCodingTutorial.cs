/*
 * Scripts fixed tutorial sequences. Each public entry point fills a List<TutorialInfo> with
 * ordered steps and passes it, with an optional callback, to
 * TutorialManager.Instance.CustomTriggerTutorial. A DIALOG step carries a speaker slot, an
 * optional emotion and a line fetched through StringsManager, and a TOUCH step carries a UI path
 * under TUTORIAL/. Callbacks chain sequences together: ReadyToSetNickName leads to
 * ShowNickNamePopup, ShowDialogAfterNickname leads to ShowAttendancePopup, and DirectToAdventure
 * ends by loading the first stage. In-game sequences also switch InGameMain into a tutorial stage
 * and put living actors into their idle clip, and three coroutines poll a UI object each frame and
 * start their sequence once it is active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HardCodingTutorial : MonoBehaviour
{
    /// <summary>
    /// Skill indices handed to StartSkillTutorial. Entry 0 drives the first in-game skill prompt
    /// and entry 1 is read by StartSkillTutorial_2, so the list must hold at least two entries
    /// before that second call.
    /// </summary>
    private List<int> m_listSkillIdx;

    /// <summary>
    /// Progress of the skill tutorial. StartSkillTutorial resets it to 0, and
    /// InGameSkillTutorial_1Wave raises it to 1 once the first-skill stage is set. The coroutine
    /// reads it to pick its delays, its opening dialog and its tutorial stage. Nothing raises it
    /// past 1.
    /// </summary>
    private int m_nSkillProgressCount;

    /// <summary>
    /// Lobby sequence of three steps: two dialog lines, the second with a THRILL emotion, then a
    /// touch on the lobby's adventure menu. DirectToAdventureDelegate is passed along with the list
    /// as its callback.
    /// </summary>
    public void DirectToAdventure()
    {
        List<TutorialInfo> listInfo = new List<TutorialInfo>();

        TutorialInfo info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.RUSE_L;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("지금 일단 아군도 적도 없지? 테스트를 위한 전투를 할 수 있으니까 기대해도 좋아! 그럼 모험하러 가볼까?");
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.LADIN_R;
        info.m_eEmotionType = eEmotionType.THRILL;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("응!");
        listInfo.Add(info);

        // TOUCH steps name their target by a path string. This one also sets m_eBuilding to the
        // adventure lobby menu type.
        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.TOUCH;
        info.m_eBuilding = UIMainLobby.eLobbyMenuType.ADVENTURE;
        info.m_strTargetValue = "TUTORIAL/MainLobby_Adventure";
        listInfo.Add(info);

        TutorialManager.Instance.CustomTriggerTutorial(listInfo, DirectToAdventureDelegate);
        // Most lobby sequences in this class hand over their list first and then call
        // EnableEventBlock(false) on m_cTutorial, in that order.
        TutorialManager.Instance.m_cTutorial.EnableEventBlock(false);
    }

    /// <summary>
    /// Callback of DirectToAdventure, and it ignores its argument list. It clears the tutorial
    /// flag, points the stage globals at chapter 1 and stage UID 101, and re-initialises skills and
    /// the character. It then closes the main lobby, and only after all that asks SceneManager to
    /// load the in-game level in NORMAL mode.
    /// </summary>
    public void DirectToAdventureDelegate(params object[] _arglist)
    {
        TutorialManager.Instance.ON_TUTORIAL = false;

        int unlockChapterUID = 101;
        int firstChapter = 1;

        // The lookup must return a stage, because the next line reads its m_nStageCount into the
        // current stage number. The chapter, UID and a false boss flag are then written to the
        // globals as well.
        GlobalVariables.g_cStageInfo = StageManager.getInstance().getItem<StageInfo>(firstChapter, unlockChapterUID, null);
        GlobalVariables.g_nCurrentStageNumber = GlobalVariables.g_cStageInfo.m_nStageCount;
        GlobalVariables.g_nCurrentChapter = firstChapter;
        GlobalVariables.g_nCurrentStageUID = unlockChapterUID;
        GlobalVariables.g_bCurrentStageIsBoss = false;

        bool bSucceed_Skill = SkillManager.getInstance().init();

        GlobalGameObject.Instance.ResetCharacter(COMMONTYPE.eCLASS.UNKNOWN);

        UI_Manager.Instance.CloseView(eUI_InstanceType.EUI_MAIN_LOBBY);

        // The stage globals, the skill manager and the character are all set up, and the main
        // lobby view is closed, before this load call is made.
        SceneManager.Instance.LoadLevelInGame(eGAMEMODE.NORMAL, 1);
    }

    /// <summary>
    /// Entry point for the in-game skill tutorial. It stores the list, resets the progress counter
    /// and starts the first prompt for the skill at index 0. A null list throws
    /// NullReferenceException and an empty one throws ArgumentOutOfRangeException, both before any
    /// coroutine starts.
    /// </summary>
    public void StartSkillTutorial(List<int> _listSkillIdx)
    {
        m_listSkillIdx = _listSkillIdx;
        m_nSkillProgressCount = 0;

        StartCoroutine(InGameSkillTutorial_1Wave(m_listSkillIdx[m_nSkillProgressCount]));
    }

    /// <summary>
    /// Shows one skill prompt. With progress 0 it waits 1 s before blocking input and 0 s after,
    /// and with progress 1 it waits 0 s and then 1.5 s. Either way the input block starts before
    /// the dialog list is built. It then queues one dialog step and one touch on the skill's icon
    /// bar, idles living actors, sets the matching tutorial stage and triggers the list with no
    /// callback.
    /// </summary>
    private IEnumerator InGameSkillTutorial_1Wave(int _nSkillIdx)
    {
        float fDelay = 0f;
        if (m_nSkillProgressCount == 0)
            fDelay = 1f;
        else
            fDelay = 0f;

        yield return new WaitForSeconds(fDelay);

        // Tutorial mode and event blocking are switched on between the two waits. This coroutine
        // blocks through TutorialManager.Instance itself and does not switch the block off again
        // afterwards.
        TutorialManager.Instance.ON_TUTORIAL = true;
        TutorialManager.Instance.EnableEventBlock(true);

        if (m_nSkillProgressCount == 0)
            fDelay = 0;
        else
            fDelay = 1.5f;

        yield return new WaitForSeconds(fDelay);

        List<TutorialInfo> listInfo = new List<TutorialInfo>();

        // The counter is 0 only on the first prompt, so it decides which speaker and line open the
        // sequence. Both branches mark their dialog step with the TEMP_H index.
        if (m_nSkillProgressCount == 0)
        {
            TutorialInfo info = new TutorialInfo();
            info.m_eIndex = TutorialInfo.eIndex.TEMP_H;
            info.m_eType = TutorialInfo.eType.DIALOG;
            info.m_eTarget = TutorialInfo.eTarget.LADIN_L;
            info.m_eEmotionType = eEmotionType.ANGRY;
            info.m_strTargetValue = StringsManager.getInstance().getDescriptions("그래! 적이 몰려 온다! 따발총과 소환수를 사용해서 적들을 공격하자!");
            listInfo.Add(info);
        }
        else
        {
            TutorialInfo info_;
            info_ = new TutorialInfo();
            info_ = new TutorialInfo();
            info_.m_eIndex = TutorialInfo.eIndex.TEMP_H;
            info_.m_eType = TutorialInfo.eType.DIALOG;
            info_.m_eTarget = TutorialInfo.eTarget.RUSE_L;
            info_.m_strTargetValue = StringsManager.getInstance().getDescriptions("좋아, 다른 스킬을 사용해서 적들을 공격해볼까?");
            listInfo.Add(info_);
        }

        TutorialInfo info2 = new TutorialInfo();
        info2.m_eType = TutorialInfo.eType.TOUCH;
        // The path uses a one-based and a zero-based form of the same index: for _nSkillIdx 0 it
        // becomes TUTORIAL/Skill1_IconBar_0, and for 2 it becomes TUTORIAL/Skill3_IconBar_2.
        info2.m_strTargetValue = string.Format("TUTORIAL/Skill{0}_IconBar_{1}", _nSkillIdx + 1, _nSkillIdx);
        listInfo.Add(info2);

        // Every non-null ally that is not DEAD is switched to its Idle_001 clip before the prompt
        // appears. Null entries and dead actors are skipped.
        ObjectActor inGame;
        for (int i = 0; i < InGameLoader.m_cInGameMain.NowAllyList.Count; ++i)
        {
            inGame = InGameLoader.m_cInGameMain.NowAllyList[i];

            if (inGame != null)
            {
                if (inGame.getStats != eOBJECTACTORSTATS.DEAD)
                    inGame.playAnimation(eANIMATIONCLIP.Idle_001, 1f, false, true);
            }
        }

        // Same idle pass over the enemy list, with the same null and DEAD checks.
        for (int i = 0; i < InGameLoader.m_cInGameMain.NowEnemyList.Count; ++i)
        {
            inGame = InGameLoader.m_cInGameMain.NowEnemyList[i];

            if (inGame != null)
            {
                if (inGame.getStats != eOBJECTACTORSTATS.DEAD)
                    inGame.playAnimation(eANIMATIONCLIP.Idle_001, 1f, false, true);
            }
        }

        // The tutorial stage is set only when the in-game main object really is an InGameMain. If
        // the cast yields null the counter is not raised either, so a later run would take the
        // first-prompt path again.
        InGameMain cInGameMain = InGameLoader.m_cInGameMain as InGameMain;
        if (cInGameMain != null)
        {
            if (m_nSkillProgressCount == 0)
            {
                cInGameMain.SetTutorialStage(InGameMain.eTutorialStage.HARDCODING_TUTORIAL_FIRSTSKILL);

                // Apart from StartSkillTutorial, this is the only place the counter changes. It is
                // what makes the next run of this coroutine take the second-skill delays, dialog
                // and stage.
                ++m_nSkillProgressCount;
            }
            else
            {
                cInGameMain.SetTutorialStage(InGameMain.eTutorialStage.HARDCODING_TUTORIAL_SECONDSKILL);
            }

            // m_bTutorialPossible and the tutorial flag are set in both branches, but only inside
            // the successful cast.
            cInGameMain.m_bTutorialPossible = true;
            TutorialManager.Instance.ON_TUTORIAL = true;
        }

        TutorialManager.Instance.CustomTriggerTutorial(listInfo, null);
    }

    /// <summary>
    /// Starts the second skill prompt with entry 1 of the stored list. StartSkillTutorial must have
    /// run first with at least two indices. The counter must already be 1 for the second-skill
    /// delays, dialog and stage to apply.
    /// </summary>
    public void StartSkillTutorial_2()
    {
        StartCoroutine(InGameSkillTutorial_1Wave(m_listSkillIdx[1]));
    }

    /// <summary>
    /// Lobby sequence leading to nickname entry: an optional close-button touch, then three dialog
    /// lines. ShowNickNamePopup is passed as the callback.
    /// </summary>
    public void ReadyToSetNickName()
    {
        List<TutorialInfo> listInfo = new List<TutorialInfo>();

        TutorialInfo info;

        // The close-button touch is added only when the current UI is not EUI_WAR. That gives four
        // steps for any other UI and three when EUI_WAR is current.
        if (UI_Manager.Instance.UI_CurInstanceType != eUI_InstanceType.EUI_WAR)
        {
            info = new TutorialInfo();
            // m_bNeedSkipButton is cleared on the close touch and on the first dialog, but left at
            // its default on the two later dialog steps.
            info.m_bNeedSkipButton = false;
            info.m_eType = TutorialInfo.eType.TOUCH;
            info.m_strTargetValue = "TUTORIAL/WAR_TOUCH_CLOSE_BUTTON";
            listInfo.Add(info);
        }

        info = new TutorialInfo();
        info.m_bNeedSkipButton = false;
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.AMA_L;
        info.m_eEmotionType = eEmotionType.THRILL;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("적들을 물리치다니 정말 굉장해요!!");
        listInfo.Add(info);
        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.AMA_L;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("것 보다도 제가 모험에 도움이 된다면 기쁠 따름이랍니다!");
        listInfo.Add(info);
        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.LADIN_R;
        info.m_eEmotionType = eEmotionType.WIT;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("오오 그렇구나~ 아 그리고 나 이제 모험도 끝났으니까 설정해줘~");
        listInfo.Add(info);

        TutorialManager.Instance.CustomTriggerTutorial(listInfo, ShowNickNamePopup);
        TutorialManager.Instance.m_cTutorial.EnableEventBlock(false);
    }

    /// <summary>
    /// Callback of ReadyToSetNickName, and it ignores its arguments. It opens the nickname popup
    /// through the main lobby script and does nothing when that script is not found.
    /// </summary>
    public void ShowNickNamePopup(params object[] _arglist)
    {
        UIMainLobby cUIMainLobby = UI_Manager.Instance.GetUI_Script<UIMainLobby>(eUI_InstanceType.EUI_MAIN_LOBBY);

        if (cUIMainLobby != null)
        {
            cUIMainLobby.OpenNicknamePop();
        }
    }

    /// <summary>
    /// A single dialog step shown after the nickname is set, with ShowAttendancePopup chained as
    /// its callback.
    /// </summary>
    public void ShowDialogAfterNickname()
    {
        List<TutorialInfo> listInfo = new List<TutorialInfo>();
        TutorialInfo info;

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.AMA_L;
        info.m_eEmotionType = eEmotionType.THRILL;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("와! 이제 다니엘 님이라고 부르면 될까요?");
        listInfo.Add(info);

        TutorialManager.Instance.CustomTriggerTutorial(listInfo, ShowAttendancePopup);
        TutorialManager.Instance.m_cTutorial.EnableEventBlock(false);
    }

    /// <summary>
    /// Callback of ShowDialogAfterNickname. It asks the main lobby to check whether the attendance
    /// popup should appear, and does nothing when no lobby script is found.
    /// </summary>
    public void ShowAttendancePopup(params object[] _arglist)
    {
        UIMainLobby cUIMainLobby = UI_Manager.Instance.GetUI_Script<UIMainLobby>(eUI_InstanceType.EUI_MAIN_LOBBY);

        if (cUIMainLobby != null)
        {
            cUIMainLobby.CheckShowAttendancePopup();
        }
    }

    /// <summary>
    /// In-game sequence for the auto skill: two dialogs, a touch on the auto skill button using the
    /// OBJECT_PATH target, then three more dialogs. It idles living actors and switches InGameMain
    /// to the auto-skill stage when the cast succeeds. The caller's delegate is forwarded as the
    /// callback.
    /// </summary>
    public void SetGameAutoSkillTutorial(BaseDelegate.delegateFunc _func)
    {
        List<TutorialInfo> listInfo = new List<TutorialInfo>();

        TutorialInfo info;
        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.LADIN_L;
        info.m_eEmotionType = eEmotionType.EMBARRASSMENT;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("공격 스킬만 있으면 재미가 없으니까 새로운 스킬도 준비했어.");

        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.DABI_R;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("새로운 스킬이 해금되었어요!!\n화면의 아이콘을 터치해서 확인해보세요!");
        listInfo.Add(info);

        // Only this touch step in the class sets m_eTarget, choosing OBJECT_PATH.
        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.TOUCH;
        info.m_eTarget = TutorialInfo.eTarget.OBJECT_PATH;
        info.m_strTargetValue = "TUTORIAL/UI_AutoSkill_AcrtiveButton";
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.LADIN_L;
        info.m_eEmotionType = eEmotionType.THRILL;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("이게 새로운 스킬인가? 엄청난 능력이네!");

        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.DABI_R;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("기존 스킬 버튼 옆에는 \n각 스킬에 대한 스킬 게이지가 있답니다.");
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.DABI_R;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("이 스킬 게이지는 전투 중에 꾸준하게 차오르지만, 스킬이 발동되는 순간 0으로 초기화 된답니다!");
        listInfo.Add(info);

        // Same idle pass as in the skill coroutine: null and DEAD actors in either list are
        // skipped.
        for (int i = 0; i < InGameLoader.m_cInGameMain.NowAllyList.Count; ++i)
        {
            ObjectActor s = InGameLoader.m_cInGameMain.NowAllyList[i];
            if (s != null)
            {
                if (s.getStats != eOBJECTACTORSTATS.DEAD)
                    s.playAnimation(eANIMATIONCLIP.Idle_001, 1f, false, true);
            }
        }

        for (int i = 0; i < InGameLoader.m_cInGameMain.NowEnemyList.Count; ++i)
        {
            ObjectActor s = InGameLoader.m_cInGameMain.NowEnemyList[i];
            if (s != null)
            {
                if (s.getStats != eOBJECTACTORSTATS.DEAD)
                    s.playAnimation(eANIMATIONCLIP.Idle_001, 1f, false, true);
            }
        }

        // Tutorial mode is switched on only together with the stage change, so only when the cast
        // to InGameMain succeeds. The list is triggered in either case.
        InGameMain cInGameMain = InGameLoader.m_cInGameMain as InGameMain;
        if (cInGameMain != null)
        {
            cInGameMain.SetTutorialStage(InGameMain.eTutorialStage.HARDCODING_TUTORIAL_AUTOSKILL);
            cInGameMain.m_bTutorialPossible = true;
            TutorialManager.Instance.ON_TUTORIAL = true;
        }

        TutorialManager.Instance.CustomTriggerTutorial(listInfo, _func);
        TutorialManager.Instance.m_cTutorial.EnableEventBlock(false);
    }

    /// <summary>
    /// Lobby sequence for a shop star draw and equipping it. It returns without triggering anything
    /// if the soul armor inventory reports full for one more item. It also returns if an owned
    /// avatar of LEGEND grade or higher has the AMA_F character code. Otherwise it queues eleven
    /// steps with no callback.
    /// </summary>
    public void ReceiveRainbowStarsAndEquip()
    {
        // IsFull_Inventory is asked about room for one soul armor item, and when it answers true
        // nothing is queued.
        if (InvenItemManager.getInstance().IsFull_Inventory(UIInventoryItemList.eItemListType.ILT_SOUL_ARMOR, 1) == true)
        {
            return;
        }

        // Avatars are scanned until the first match, and an entry whose item info comes back null
        // is skipped. For example, a LEGEND avatar with another character code does not stop the
        // sequence.
        Dictionary<long, InvenItemInfo> Dic_Avatar = InvenItemManager.getInstance().GetItemList(ITEMTYPE.eBASE.AVATAR);

        foreach (KeyValuePair<long, InvenItemInfo> item in Dic_Avatar)
        {
            var avatar = item.Value.getItemInfo(ITEMTYPE.eBASE.AVATAR, false);

            if(avatar != null)
            {
                // The grade test compares enum values, so LEGEND and any grade declared after it
                // pass.
                if(avatar.m_eGrade >= COMMONTYPE.eGRADE.LEGEND)
                {
                    if(item.Value.cItem.characterCode == (int)eMonsterIndex.AMA_F)
                    {
                        return;
                    }
                }
            }
        }

        // The list runs in this order: shop draw touch, two dialogs, hero manage touch, two
        // skill-equip touches, then five dialog lines.
        List<TutorialInfo> listInfo = new List<TutorialInfo>();

        TutorialInfo info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.TOUCH;
        info.m_strTargetValue = "TUTORIAL/Shop_StarsGacha";
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.LADIN_L;
        info.m_eEmotionType = eEmotionType.EMBARRASSMENT;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("어랏, 다니엘 뭔가 획득했어! 이건 무슨 장비인가??");
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.RUSE_L;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("삼색별 획득을 설명해도 좋겠지만..... 그 전에 이것부터 착용해볼까?");
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.TOUCH;
        info.m_strTargetValue = "TUTORIAL/MainLobby_HeroManage";
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.TOUCH;
        info.m_strTargetValue = "TUTORIAL/Skill_Tutorial";
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.TOUCH;
        info.m_strTargetValue = "TUTORIAL/SkillEquip_Tutorial_1";
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.DABI_L;
        info.m_eEmotionType = eEmotionType.THRILL;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("이게바로 소울 영혼별의 새로운 공격 스킬 이야!!");
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.DABI_L;
        info.m_eEmotionType = eEmotionType.THRILL;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("히히 새로운 얼굴로 모험을 떠날 수 있게 되었네.");
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.RUSE_R;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("히히 그렇게 귀엽게 웃어도 안 넘어감~");
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.AMA_L;
        info.m_eEmotionType = eEmotionType.RECOGNITION;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("모험을 떠날 수 있게 되었다니 정말 잘됐어요!!");
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.AMA_L;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("저도 그 때 대찬 다니엘 님을 찾고 있답니다요! :)");
        listInfo.Add(info);

        TutorialManager.Instance.CustomTriggerTutorial(listInfo, null);
        TutorialManager.Instance.m_cTutorial.EnableEventBlock(false);
    }

    /// <summary>
    /// Lobby sequence for skill armor: a delayed dialog, one or two item-tab touches, a dialog and
    /// the adventure touch, with no callback.
    /// </summary>
    public void AdditionalEquipSkillArmor()
    {
        List<TutorialInfo> listInfo = new List<TutorialInfo>();

        TutorialInfo info = new TutorialInfo();
        // The 1.5 s m_fDelay is set on the opening dialog only.
        info.m_fDelay = 1.5f;
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.LADIN_L;
        info.m_eEmotionType = eEmotionType.LONGING;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("어디보자~ 소울 영혼별을 강화하려면 어떻게 해야하지?");
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.TOUCH;
        info.m_strTargetValue = "TUTORIAL/GoTo_ItemTap";
        listInfo.Add(info);

        // g_FullUIOpenList is a Stack, so the foreach walks it from the most recently pushed entry
        // downward without removing anything.
        Stack<eUI_InstanceType> EnumerateList = GlobalVariables.g_FullUIOpenList;

        foreach (eUI_InstanceType element in EnumerateList)
        {
            // Shop
            if (element == eUI_InstanceType.EUI_SHOP)
            {
                info = new TutorialInfo();
                info.m_eType = TutorialInfo.eType.TOUCH;
                info.m_strTargetValue = "TUTORIAL/GoTo_ItemTap";
                listInfo.Add(info);
                // The break limits the extra touch to one, even if the shop appears more than once
                // in the stack. With the shop in the stack the list has five steps, and without it
                // four.
                break;
            }
        }

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.LADIN_L;
        info.m_eEmotionType = eEmotionType.THRILL;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("아하! 이제 알겠다!");
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.TOUCH;
        info.m_eBuilding = UIMainLobby.eLobbyMenuType.ADVENTURE;
        info.m_strTargetValue = "TUTORIAL/MainLobby_Adventure";
        listInfo.Add(info);

        TutorialManager.Instance.CustomTriggerTutorial(listInfo, null);
        TutorialManager.Instance.m_cTutorial.EnableEventBlock(false);
    }

    /// <summary>
    /// Lobby sequence about auto equip: two dialogs (the first after 1.5 s), an item-tab touch, a
    /// dialog and the adventure touch, with no callback.
    /// </summary>
    public void AdditionalAutoEquip()
    {
        List<TutorialInfo> listInfo = new List<TutorialInfo>();

        TutorialInfo info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.LADIN_L;
        info.m_fDelay = 1.5f;
        info.m_eEmotionType = eEmotionType.RECOGNITION;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("강화할 영혼별 선택 아래의 자동장착 버튼을 누르면");
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.LADIN_L;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("각 슬롯에 가능수치가 제일 높은 것 들로 알아서 자동으로 장착이 된대요!");
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.TOUCH;
        info.m_strTargetValue = "TUTORIAL/GoTo_ItemTap";
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.RUSE_L;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("어때 다니엘 혼자 음식을 뚝딱뚝딱 할 수 있지?");
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.TOUCH;
        info.m_eBuilding = UIMainLobby.eLobbyMenuType.ADVENTURE;
        info.m_strTargetValue = "TUTORIAL/MainLobby_Adventure";
        listInfo.Add(info);

        TutorialManager.Instance.CustomTriggerTutorial(listInfo, null);
        TutorialManager.Instance.m_cTutorial.EnableEventBlock(false);
    }

    /// <summary>
    /// Short lobby sequence: one dialog line and a touch on the building info event button.
    /// </summary>
    public void AdditionalDeployArcher()
    {
        List<TutorialInfo> listInfo = new List<TutorialInfo>();

        TutorialInfo info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.AMA_L;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("그리고 바다리를 전투에서 사용할 수 있는 능력을 부여했어요!");
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.TOUCH;
        info.m_strTargetValue = "TUTORIAL/BuildingInfo_Event_Button";
        listInfo.Add(info);

        TutorialManager.Instance.CustomTriggerTutorial(listInfo, null);
        TutorialManager.Instance.m_cTutorial.EnableEventBlock(false);
    }

    /// <summary>
    /// Lobby sequence of nine steps: hero manage touch, three dialogs, device select, device
    /// activate and item-tab touches, a dialog and the adventure touch.
    /// </summary>
    public void AdditionalHeroHouse()
    {
        List<TutorialInfo> listInfo = new List<TutorialInfo>();

        TutorialInfo info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.TOUCH;
        info.m_strTargetValue = "TUTORIAL/MainLobby_HeroManage";

        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.LADIN_L;
        info.m_eEmotionType = eEmotionType.THRILL;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("히히 다시 들어가볼까요!");

        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.LADIN_L;
        info.m_eEmotionType = eEmotionType.EMBARRASSMENT;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("어랏 들어가기 전에 착용할 장비를 선택해야겠다!");

        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.RUSE_R;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("히히 참 모험에서는 킹덤 직원들도 모험에 동행시켜 싸워줘요.");

        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.TOUCH;
        info.m_strTargetValue = "TUTORIAL/DeviceSelectButton_1";
        listInfo.Add(info);

        // The device activate and item-tab touches each carry a 0.5 s m_fDelay.
        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.TOUCH;
        info.m_fDelay = 0.5f;
        info.m_strTargetValue = "TUTORIAL/Device_Active";
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.TOUCH;
        info.m_fDelay = 0.5f;
        info.m_strTargetValue = "TUTORIAL/GoTo_ItemTap";
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.RUSE_L;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("참, 다니엘도 한 번 방 꾸미기에 대해서 생각해보는 게 좋을거 같아.");

        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.TOUCH;
        info.m_eBuilding = UIMainLobby.eLobbyMenuType.ADVENTURE;
        info.m_strTargetValue = "TUTORIAL/MainLobby_Adventure";
        listInfo.Add(info);

        TutorialManager.Instance.CustomTriggerTutorial(listInfo, null);
        TutorialManager.Instance.m_cTutorial.EnableEventBlock(false);
    }

    /// <summary>
    /// Lobby sequence of one skill-equip touch followed by three dialog lines from three different
    /// speakers.
    /// </summary>
    public void AdditionalReceiveYellowStarts()
    {
        List<TutorialInfo> listInfo = new List<TutorialInfo>();

        TutorialInfo info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.TOUCH;
        info.m_strTargetValue = "TUTORIAL/SkillEquip_Tutorial_1";
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.LADIN_L;
        info.m_eEmotionType = eEmotionType.EMBARRASSMENT;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("어랏, 다니엘 뭔가 획득했어! 이건 황금별이잖아?");
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.DALBAM_R;
        info.m_eEmotionType = eEmotionType.ANGRY;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("자...잠깐!! 그렇게 얻은 황금별이아니잖아!!! 뺏을거야!!!");
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.RUSE_L;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("괜찮아... 그 이유는 나중에 설명할게 :)");
        listInfo.Add(info);

        TutorialManager.Instance.CustomTriggerTutorial(listInfo, null);
        TutorialManager.Instance.m_cTutorial.EnableEventBlock(false);
    }

    /// <summary>
    /// Lobby sequence of a dialog after 1.5 s, an item-tab touch and a closing dialog.
    /// </summary>
    public void AdditionalEquipJewel()
    {
        List<TutorialInfo> listInfo = new List<TutorialInfo>();

        TutorialInfo info = new TutorialInfo();
        info.m_fDelay = 1.5f;
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.RUSE_L;
        info.m_eEmotionType = eEmotionType.THRILL;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("다음으로 황금별을 착용해보자!");
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.TOUCH;
        info.m_strTargetValue = "TUTORIAL/GoTo_ItemTap";
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.DABI_L;
        info.m_eEmotionType = eEmotionType.THRILL;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("굉장히 어려운 장비일 줄 알았는데!!");
        listInfo.Add(info);

        // The current chapter global is set to 2 before the list is handed over, although nothing
        // in this method loads a stage.
        GlobalVariables.g_nCurrentChapter = 2;

        TutorialManager.Instance.CustomTriggerTutorial(listInfo, null);
        TutorialManager.Instance.m_cTutorial.EnableEventBlock(false);
    }

    /// <summary>
    /// Lobby sequence of seven steps: a set touch, two dialogs, a bag touch and three dialogs. The
    /// first dialog after the bag touch waits 2 s.
    /// </summary>
    public void AdditionalUpgradeItem()
    {
        List<TutorialInfo> listInfo = new List<TutorialInfo>();

        TutorialInfo info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.TOUCH;
        info.m_strTargetValue = "TUTORIAL/EquipItem_1_Set";
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.DALBAM_L;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("2. : 축하해~ 내 큰 언니가 네 덕분에 성공해서 너무 기뻐요!");
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.DALBAM_L;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("3. :내 큰 언니는 다니엘한테 고마워해요 :)\n큰 언니 : 옹 유미따 오래쥬 줄 꺼야.");
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.TOUCH;
        info.m_strTargetValue = "TUTORIAL/Bag_Tutorial";
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_fDelay = 2f;
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.LADIN_L;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("올... 정말 좋은 장비를 얻으셨네요!");
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.LADIN_L;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("한 번 만들어볼까요!");
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.LADIN_L;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("어라 비늘망토는 모루도 없고 강화석도 없네");
        listInfo.Add(info);

        TutorialManager.Instance.CustomTriggerTutorial(listInfo, null);
        TutorialManager.Instance.m_cTutorial.EnableEventBlock(false);
    }

    /// <summary>
    /// Lobby sequence: hero manage touch with the skip button off, a dialog, an item-tab touch, a
    /// dialog and the adventure touch.
    /// </summary>
    public void AdditionalDailyMission()
    {
        List<TutorialInfo> listInfo = new List<TutorialInfo>();

        TutorialInfo info = new TutorialInfo();
        info.m_bNeedSkipButton = false;
        info.m_eType = TutorialInfo.eType.TOUCH;
        info.m_strTargetValue = "TUTORIAL/MainLobby_HeroManage";
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.LADIN_L;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("첫 번째 일일 미션에는 장비강화 하는 방법이 나오니 참고!");
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.TOUCH;
        info.m_strTargetValue = "TUTORIAL/GoTo_ItemTap";
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.LADIN_L;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("이제 모험을 떠나봐요~");
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.TOUCH;
        info.m_eBuilding = UIMainLobby.eLobbyMenuType.ADVENTURE;
        info.m_strTargetValue = "TUTORIAL/MainLobby_Adventure";
        listInfo.Add(info);

        TutorialManager.Instance.CustomTriggerTutorial(listInfo, null);
        TutorialManager.Instance.m_cTutorial.EnableEventBlock(false);
    }

    /// <summary>
    /// Starts the coroutine that waits for the enchant result view. The sequence itself is built
    /// only when that view appears.
    /// </summary>
    public void AdditionalApplyAttributeUpgrade()
    {
        StartCoroutine(WaitforFinishingUpgrade());
    }

    /// <summary>
    /// Runs only if the hero manage UI is current and the chain of hero manage, enchant manager,
    /// enchant process and enchant result is fully present. Otherwise it ends at once with no
    /// tutorial. It then checks the result object once per frame, and on the first frame it is
    /// active it triggers twelve steps and stops.
    /// </summary>
    IEnumerator WaitforFinishingUpgrade()
    {
        if (UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_HERO_MANAGE)
        {
            UIHeroManage heromanage = UI_Manager.Instance.GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE);

            // Each link is checked before the next is read, and && short-circuits. A missing
            // manager, process or result therefore ends the coroutine without an exception.
            if (heromanage != null
                && heromanage.m_cEnchantMgr != null
                && heromanage.m_cEnchantMgr.m_cEnchant_Process != null
                && heromanage.m_cEnchantMgr.m_cEnchant_Process.m_cEnchant_Result != null)
            {
                UIEnchant_Result result = heromanage.m_cEnchantMgr.m_cEnchant_Process.m_cEnchant_Result;

                // yield return null resumes on the next frame, so this loop makes one check per
                // frame and does not end by itself while the result stays hidden. Unity stops it
                // when this component's GameObject is deactivated or destroyed.
                while (true)
                {
                    if (result.gameObject.activeSelf == true)
                    {
                        List<TutorialInfo> listInfo = new List<TutorialInfo>();

                        TutorialInfo info = new TutorialInfo();
                        info.m_fDelay = 3f;
                        info.m_eType = TutorialInfo.eType.DIALOG;
                        info.m_eTarget = TutorialInfo.eTarget.DABI_L;
                        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("오오! 지금 뭐가 떴어!! 일일미션이 한 개 완료되었대!!");
                        listInfo.Add(info);

                        info = new TutorialInfo();
                        info.m_eType = TutorialInfo.eType.DIALOG;
                        info.m_eTarget = TutorialInfo.eTarget.DABI_L;
                        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("이제 저 위에 보이는 일일미션 확인 버튼을 누르면");
                        listInfo.Add(info);

                        info = new TutorialInfo();
                        info.m_eType = TutorialInfo.eType.DIALOG;
                        info.m_eTarget = TutorialInfo.eTarget.LADIN_R;
                        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("맞아, 스킬 이젠 장비 기능 사용법 등을 배울 수 있어요.");
                        listInfo.Add(info);

                        info = new TutorialInfo();
                        info.m_eType = TutorialInfo.eType.DIALOG;
                        info.m_eTarget = TutorialInfo.eTarget.DABI_L;
                        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("그래! 알았어!!");
                        listInfo.Add(info);

                        info = new TutorialInfo();
                        // This is the only step in the class that sets m_nOrder.
                        info.m_nOrder = 500000;
                        info.m_eType = TutorialInfo.eType.DIALOG;
                        info.m_eTarget = TutorialInfo.eTarget.DABI_L;
                        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("이제 다시 모험을 떠나자!");
                        listInfo.Add(info);

                        info = new TutorialInfo();
                        info.m_eType = TutorialInfo.eType.DIALOG;
                        info.m_eTarget = TutorialInfo.eTarget.DABI_L;
                        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("몬스터의 권능 UP 업그레이드를 확인해볼까?");
                        listInfo.Add(info);

                        info = new TutorialInfo();
                        info.m_eType = TutorialInfo.eType.DIALOG;
                        info.m_eTarget = TutorialInfo.eTarget.LADIN_R;
                        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("이 부분은 개발 후 문구수정");
                        listInfo.Add(info);

                        info = new TutorialInfo();
                        info.m_eType = TutorialInfo.eType.TOUCH;
                        info.m_strTargetValue = "TUTORIAL/EquipItem_1_Set";
                        listInfo.Add(info);

                        info = new TutorialInfo();
                        info.m_eType = TutorialInfo.eType.TOUCH;
                        info.m_strTargetValue = "TUTORIAL/GoTo_ItemTap";
                        listInfo.Add(info);

                        info = new TutorialInfo();
                        info.m_eType = TutorialInfo.eType.TOUCH;
                        info.m_strTargetValue = "TUTORIAL/GoTo_ItemTap";
                        listInfo.Add(info);

                        info = new TutorialInfo();
                        info.m_eType = TutorialInfo.eType.DIALOG;
                        info.m_eTarget = TutorialInfo.eTarget.DABI_L;
                        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("업그레이드 메뉴 개발 문구가 나오면");
                        listInfo.Add(info);

                        info = new TutorialInfo();
                        info.m_eType = TutorialInfo.eType.DIALOG;
                        info.m_eTarget = TutorialInfo.eTarget.DABI_L;
                        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("개발 문구가 나오면 업그레이드 비용을 확인하면서 해보자!");
                        listInfo.Add(info);

                        TutorialManager.Instance.CustomTriggerTutorial(listInfo, null);
                        TutorialManager.Instance.m_cTutorial.EnableEventBlock(false);

                        // yield break ends the coroutine right after triggering, so this list is
                        // handed over once per coroutine run.
                        yield break;
                    }

                    yield return null;
                }
            }
        }
    }

    /// <summary>
    /// Lobby sequence for skill levels: three dialogs (the first after 1.5 s), two item-tab touches
    /// and a closing dialog, with no callback.
    /// </summary>
    public void AdditionalSkillLevel()
    {
        List<TutorialInfo> listInfo = new List<TutorialInfo>();

        TutorialInfo info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.LADIN_L;
        info.m_eEmotionType = eEmotionType.LONGING;
        info.m_fDelay = 1.5f;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("자! 모험과 몬스터의 소굴을 다시 돌파하기 전에 몬스터를 조금 더 강화해볼까?");
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.DABI_R;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("새로운 일일 미션을 하다보면 손에 넣을 수 있거나");
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.DABI_R;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("다이아보석을 구매할 수 있는 넘버박스를 사용하면 키울 수 있어요.");
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.TOUCH;
        info.m_strTargetValue = "TUTORIAL/GoTo_ItemTap";
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.TOUCH;
        info.m_strTargetValue = "TUTORIAL/GoTo_ItemTap";
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.DABI_R;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("우선은 넘버1 박스를 레벨에 쏟아붓고 다시 들어가볼까?");
        listInfo.Add(info);

        TutorialManager.Instance.CustomTriggerTutorial(listInfo, null);
        TutorialManager.Instance.m_cTutorial.EnableEventBlock(false);
    }

    /// <summary>
    /// Starts the coroutine that waits for the produce result. Nothing is shown if the produce UI
    /// is not current when it starts.
    /// </summary>
    public void AdditionalPolishing()
    {
        StartCoroutine(WaitforFinishingPolishing());
    }

    /// <summary>
    /// Same polling scheme as WaitforFinishingUpgrade, for the produce UI. It needs the produce
    /// root, its produce view and the performance view, then waits frame by frame for the result
    /// object. Once that object is active it triggers eight steps: four dialogs, a close touch, two
    /// item-tab touches and a dialog.
    /// </summary>
    IEnumerator WaitforFinishingPolishing()
    {
        if (UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_PRODUCE)
        {
            UIProduceRoot produceroot = UI_Manager.Instance.GetUI_Script<UIProduceRoot>(eUI_InstanceType.EUI_PRODUCE);

            // m_cResult is not part of this null check, so it must already be assigned on the
            // performance view before the loop reads it.
            if (produceroot != null
                && produceroot.m_cProduce != null
                && produceroot.m_cProduce.m_cPerformance != null)
            {
                UIProduce produce = produceroot.m_cProduce;
                UIProducePerform perform = produce.m_cPerformance;

                while (true)
                {
                    if (perform.m_cResult.gameObject.activeSelf == true)
                    {
                        List<TutorialInfo> listInfo = new List<TutorialInfo>();

                        TutorialInfo info = new TutorialInfo();
                        info.m_fDelay = 2f;
                        info.m_eType = TutorialInfo.eType.DIALOG;
                        info.m_eTarget = TutorialInfo.eTarget.LADIN_L;
                        info.m_eEmotionType = eEmotionType.LONGING;
                        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("강철 스틱.... 조금 튼튼해진 느낌?");
                        listInfo.Add(info);

                        info = new TutorialInfo();
                        info.m_eType = TutorialInfo.eType.DIALOG;
                        info.m_eTarget = TutorialInfo.eTarget.LADIN_L;
                        info.m_eEmotionType = eEmotionType.LONGING;
                        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("잔인한배지나 존재감없는배지처럼 공격력이 낮으니 약해지는 느낌?");
                        listInfo.Add(info);

                        info = new TutorialInfo();
                        info.m_eType = TutorialInfo.eType.DIALOG;
                        info.m_eTarget = TutorialInfo.eTarget.DALBAM_R;
                        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("이 배지들도 괜찮아~");
                        listInfo.Add(info);

                        info = new TutorialInfo();
                        info.m_eType = TutorialInfo.eType.DIALOG;
                        info.m_eTarget = TutorialInfo.eTarget.DALBAM_R;
                        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("모든 배지들이 골고루 쓰일 수 있도록 잘 만들어 볼게용");
                        listInfo.Add(info);

                        info = new TutorialInfo();
                        info.m_eType = TutorialInfo.eType.TOUCH;
                        info.m_strTargetValue = "TUTORIAL/Close_UIProducePerform";
                        listInfo.Add(info);

                        info = new TutorialInfo();
                        info.m_eType = TutorialInfo.eType.TOUCH;
                        info.m_strTargetValue = "TUTORIAL/GoTo_ItemTap";
                        listInfo.Add(info);

                        info = new TutorialInfo();
                        info.m_eType = TutorialInfo.eType.TOUCH;
                        info.m_strTargetValue = "TUTORIAL/GoTo_ItemTap";
                        listInfo.Add(info);

                        info = new TutorialInfo();
                        info.m_eType = TutorialInfo.eType.DIALOG;
                        info.m_eTarget = TutorialInfo.eTarget.DALBAM_L;
                        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("다음은 캔디 스틱 넘버버튼으로 다이아보석을 만들 차례다!");
                        listInfo.Add(info);

                        TutorialManager.Instance.CustomTriggerTutorial(listInfo, null);
                        TutorialManager.Instance.m_cTutorial.EnableEventBlock(false);

                        yield break;
                    }
                    yield return null;
                }
            }
        }
    }

    /// <summary>
    /// In-game sequence for the combo skill. When the cast succeeds it first sets the InGameMain
    /// stage and the tutorial flags, then queues three dialogs and a touch on the skill button. The
    /// caller's delegate is passed as the callback. Unlike the other in-game sequences, it does not
    /// idle the actors.
    /// </summary>
    public void StartHelperTutorial(BaseDelegate.delegateFunc _func)
    {
        InGameMain cInGameMain = InGameLoader.m_cInGameMain as InGameMain;
        if (cInGameMain != null)
        {
            cInGameMain.SetTutorialStage(InGameMain.eTutorialStage.HARDCODING_TUTORIAL_COMBOSKILL);
            cInGameMain.m_bTutorialPossible = true;
            TutorialManager.Instance.ON_TUTORIAL = true;
        }

        List<TutorialInfo> listInfo = new List<TutorialInfo>();

        TutorialInfo info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.DALBAM_L;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("@@..ㄱ..구조요청!");
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.LADIN_R;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("이놈들은 적인 것 같은데!! 새로운 스킬을 사용해볼까?");
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.DALBAM_L;
        info.m_eEmotionType = eEmotionType.THRILL;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("으... 응 이 몹들한테 뺏어 먹는..");
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.TOUCH;
        info.m_strTargetValue = "TUTORIAL/UI_SkillButton";
        listInfo.Add(info);

        TutorialManager.Instance.CustomTriggerTutorial(listInfo, _func);
        TutorialManager.Instance.m_cTutorial.EnableEventBlock(false);
    }

    /// <summary>
    /// Six dialog lines with varying emotions, with the caller's delegate handed to TutorialManager
    /// as the callback.
    /// </summary>
    public void AdditionalDefenceA(BaseDelegate.delegateFunc _func)
    {
        List<TutorialInfo> listInfo = new List<TutorialInfo>();

        TutorialInfo info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.DALBAM_L;
        info.m_eEmotionType = eEmotionType.LONGING;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("혹시 들개들이랑 닭들도 소굴에서 모험을 떠난 떠호떱알?!");
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.DALBAM_L;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("그때 새끼 슬라임이랑 추격전을 했을 때 캥거루가 구르면서 떨어졌던 그 산..");
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.LADIN_R;
        info.m_eEmotionType = eEmotionType.EMBARRASSMENT;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("응? 그래 그 깊고 해가 잘 들지 않는 산에서 모험을 시작했을 수 도 있지");
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.DALBAM_L;
        info.m_eEmotionType = eEmotionType.LONGING;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("(전에 그곳에서 다이아보석을 잔뜩 구했는데 그만 진화를 하는 바람에 2걸음도 못 가서");
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.LADIN_R;
        info.m_eEmotionType = eEmotionType.ANGRY;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("흠. 그렇다면 몬스터의 소굴의 마음이 들게 만들면 좋을텐대..");
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.LADIN_R;
        info.m_eEmotionType = eEmotionType.QUESTION;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("뭔가 영감이 떠오른 것 같아!");
        listInfo.Add(info);

        TutorialManager.Instance.CustomTriggerTutorial(listInfo, _func);
        TutorialManager.Instance.m_cTutorial.EnableEventBlock(false);
    }

    /// <summary>
    /// Three touches in order: the monster building info, the item tab and the adventure menu, with
    /// no callback.
    /// </summary>
    public void AdditionalDefenceB()
    {
        List<TutorialInfo> listInfo = new List<TutorialInfo>();

        TutorialInfo info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.TOUCH;
        info.m_strTargetValue = "TUTORIAL/BuildInfo_Monster";
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.TOUCH;
        info.m_strTargetValue = "TUTORIAL/GoTo_ItemTap";
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.TOUCH;
        info.m_eBuilding = UIMainLobby.eLobbyMenuType.ADVENTURE;
        info.m_strTargetValue = "TUTORIAL/MainLobby_Adventure";
        listInfo.Add(info);

        TutorialManager.Instance.CustomTriggerTutorial(listInfo, null);
        TutorialManager.Instance.m_cTutorial.EnableEventBlock(false);
    }

    /// <summary>
    /// Starts the wait for the shop draw result and passes FinishStore as the callback for the
    /// sequence shown once the result opens.
    /// </summary>
    public void AdditionalStore()
    {
        StartCoroutine(WaitForSummonResult(FinishStore));
    }

    /// <summary>
    /// Reports FINISH_STORE to TutorialManager.OnProcess unless the gacha result popup is still
    /// active, in which case it returns without reporting. A missing common popup script, or a
    /// popup of another type, does not stop the report.
    /// </summary>
    public void FinishStore(params object[] _arglist)
    {
        var cPopup = UI_Manager.Instance.GetUI_Script<UIPopup_Common>(eUI_InstanceType.EUI_POPUP_COMMON);
        if (cPopup != null)
        {
            // The popup is fetched by type and cast with as. A popup that is not a
            // UIPopup_Gacha_Result yields null and counts as not showing.
            var cResult = cPopup.GetPopup(UIPopup_Common.ePopupType.PT_GACHA_RESULT) as UIPopup_Gacha_Result;
            if (cResult != null && cResult.gameObject.activeSelf == true)
            {
                return;
            }
        }

        TutorialManager.Instance.OnProcess((int)TutorialManager.eTutorialProcessType.FINISH_STORE);
    }

    /// <summary>
    /// Runs only when the shop is the current UI and the common popup holds a gacha result popup.
    /// It turns tutorial mode and event blocking on before waiting, so input stays blocked until
    /// m_gObjAfterOpen_OnlyOne is active. It then triggers two dialogs and a skill-equip touch with
    /// _func as callback, lifts the block and ends.
    /// </summary>
    IEnumerator WaitForSummonResult(BaseDelegate.delegateFunc _func)
    {
        if (UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_SHOP)
        {
            var cPopup = UI_Manager.Instance.GetUI_Script<UIPopup_Common>(eUI_InstanceType.EUI_POPUP_COMMON);
            if (cPopup != null)
            {
                var cResult = cPopup.GetPopup(UIPopup_Common.ePopupType.PT_GACHA_RESULT) as UIPopup_Gacha_Result;
                if (cResult != null)
                {
                    // Blocking starts here, before the loop, and is lifted only after the list has
                    // been triggered.
                    TutorialManager.Instance.ON_TUTORIAL = true;
                    TutorialManager.Instance.m_cTutorial.EnableEventBlock(true);

                    while (true)
                    {
                        // The popup found before the loop is the one watched on every frame; it is
                        // not fetched again while waiting.
                        if (cResult.m_gObjAfterOpen_OnlyOne.gameObject.activeSelf == true)
                        {
                            List<TutorialInfo> listInfo = new List<TutorialInfo>();
                            TutorialInfo info = new TutorialInfo();
                            info.m_bNeedSkipButton = false;
                            info.m_eType = TutorialInfo.eType.DIALOG;
                            info.m_eTarget = TutorialInfo.eTarget.LADIN_L;
                            info.m_eEmotionType = eEmotionType.LONGING;
                            info.m_fDelay = 1.5f;
                            info.m_strTargetValue = StringsManager.getInstance().getDescriptions("오오오오!!! 다니엘!!! 지금 소울 영혼별!! 내가 갖고 싶었던 주걱별이얏!!!");
                            listInfo.Add(info);

                            info = new TutorialInfo();
                            info.m_eType = TutorialInfo.eType.DIALOG;
                            info.m_eTarget = TutorialInfo.eTarget.DABI_R;
                            info.m_strTargetValue = StringsManager.getInstance().getDescriptions("오! 라디아 신전 준비할 동안 주걱별도 하나 만들어 볼까?");
                            listInfo.Add(info);

                            info = new TutorialInfo();
                            info.m_eType = TutorialInfo.eType.TOUCH;
                            info.m_strTargetValue = "TUTORIAL/SkillEquip_Tutorial_1";
                            listInfo.Add(info);

                            // _func is FinishStore when this coroutine is started from
                            // AdditionalStore, and it is passed on as the callback of this list.
                            TutorialManager.Instance.CustomTriggerTutorial(listInfo, _func);
                            TutorialManager.Instance.m_cTutorial.EnableEventBlock(false);

                            yield break;
                        }

                        yield return null;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Two dialog lines, the first delayed by 1 s, with no callback.
    /// </summary>
    public void AdditionalAutoEquipII()
    {
        List<TutorialInfo> listInfo = new List<TutorialInfo>();

        TutorialInfo info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.AMA_L;

        info.m_fDelay = 1f;

        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("소울 영혼별 장비는 특정 소울과 같은 종족별이라면 모두 장착할 수 있어요!");
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.AMA_L;

        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("장비 능력치로 특정 몬스터를 자유롭게 강화시킬 수 있답니다 :)");
        listInfo.Add(info);

        TutorialManager.Instance.CustomTriggerTutorial(listInfo, null);
        TutorialManager.Instance.m_cTutorial.EnableEventBlock(false);
    }

    /// <summary>
    /// Lobby sequence: a dialog, an item-tab touch, a dialog and the adventure touch, with no
    /// callback.
    /// </summary>
    public void AdditionalTraining()
    {
        List<TutorialInfo> listInfo = new List<TutorialInfo>();

        TutorialInfo info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.LADIN_L;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("모루, 강화석으로 파우더도 제작할 수 있겠네~");
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.TOUCH;
        info.m_strTargetValue = "TUTORIAL/GoTo_ItemTap";
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.DIALOG;
        info.m_eTarget = TutorialInfo.eTarget.LADIN_L;
        info.m_strTargetValue = StringsManager.getInstance().getDescriptions("다음으로 못한 모험을 마저 계속해볼까?");
        listInfo.Add(info);

        info = new TutorialInfo();
        info.m_eType = TutorialInfo.eType.TOUCH;
        info.m_eBuilding = UIMainLobby.eLobbyMenuType.ADVENTURE;
        info.m_strTargetValue = "TUTORIAL/MainLobby_Adventure";
        listInfo.Add(info);

        TutorialManager.Instance.CustomTriggerTutorial(listInfo, null);
        TutorialManager.Instance.m_cTutorial.EnableEventBlock(false);
    }
}
