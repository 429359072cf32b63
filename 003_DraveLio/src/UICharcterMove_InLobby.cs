/*
 * Lobby version of the character mover. Awake sets the scale and a 30-second talk countdown, and
 * OnEnable starts a coroutine that ticks that countdown once per second. When it runs out, a
 * random character speaks a WorldView line, and draw depth is re-sorted every tick. Picking a
 * character up shows the scarecrow arrow and mystery circle and, unless the UFO sequence is
 * playing, hides the UFO objects and shows the circle arrow; it also restarts the countdown.
 * Putting a character down hides both arrows. CreateCharacters spawns one character per
 * stage-formation entry in a row to the left.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;




public class UICharcterMove_InLobby : UICharacterMove
{
     /// <summary>
     /// Sprite names for the lobby icons. They are public static fields rather than const, so other
     /// code can reassign them.
     /// </summary>
     public static string SCARECROW_L ="Icon_In_Lobby_Scarecrow_L"; //허수아비 아이콘 이미지 링크
 	 public static string SCARECROW_R ="Icon_In_Lobby_Scarecrow_R";
     public static string MISTERY_CIRCLE ="Icon_In_Lobby_Mistery_Circle";
 
     [HideInInspector]
     public GameObject              m_ScarecrowArrow;
     [HideInInspector]
     public GameObject              m_gObjMisteryCircleArrow;


    #region v1.0 에서 사용함.

    /// <summary>
    /// Seconds left before the next random talk. StartTalkProcess lowers it in steps of 1, and it
    /// is reset to BASE_TALK_TIME when it fires or when a character is picked up.
    /// </summary>
    private float m_fTalkTime;
	private static float BASE_TALK_TIME = 30.0f;

    private void Awake()
    {
        // Set in Awake, which Unity runs before OnEnable, so the value is already in place when
        // the base OnEnable and the talk coroutine first run.
        m_fCharacterScale = 360;
        m_fTalkTime = BASE_TALK_TIME;
    }

    public override void OnEnable()
    {
        base.OnEnable();

        // Unity stops a component's coroutines when its object is disabled, so each enable starts
        // a fresh loop. The countdown itself is not reset here and carries on from its last value.
        StartCoroutine(StartTalkProcess());
    }


    public override void OnDisable()
    {
        base.OnDisable();

        // The arrows may be unassigned or already destroyed, and Unity's object test treats both
        // cases as false.
        if (m_ScarecrowArrow)
        {
            m_ScarecrowArrow.SetActive(false);
        }
        if (m_gObjMisteryCircleArrow)
        {
            m_gObjMisteryCircleArrow.SetActive(false);
        }
    }

    public override void OnCharacterPickUp(UICharacterMoveSelf _cSelf)
    {
        base.OnCharacterPickUp(_cSelf);
        UIMainLobbyWorld.getInstance().m_gObjMisteryCircle.SetActive(true);

        //허수아비 선택
        m_ScarecrowArrow.SetActive(true);
        // While the UFO sequence is playing, the UFO objects are left as they are and the
        // mystery-circle arrow stays hidden.
        if(!UIMainLobbyWorld.getInstance().m_bIsUFODirecting)
        {
            if (UIMainLobbyWorld.getInstance().m_gObjUFO_Appear != null)
            {
                UIMainLobbyWorld.getInstance().m_gObjUFO_Appear.SetActive(false);
            }
            if (UIMainLobbyWorld.getInstance().m_gObjUFO_HeroIn != null)
            {
                UIMainLobbyWorld.getInstance().m_gObjUFO_HeroIn.SetActive(false);
            }
            if (UIMainLobbyWorld.getInstance().m_gObjUFO_HeroOut != null)
            {
                UIMainLobbyWorld.getInstance().m_gObjUFO_HeroOut.SetActive(false);
            }
            m_gObjMisteryCircleArrow.SetActive(true);
        }
        // Restarts the 30-second countdown, so no random talk fires for a full interval after a
        // pick-up.
        InitTalkProcessTime();
    }

    public override void OnCharacterPutDown(UICharacterMoveSelf _cSelf)
    {
        base.OnCharacterPutDown(_cSelf);

        //허수아비 선택
        m_ScarecrowArrow.SetActive(false);
        m_gObjMisteryCircleArrow.SetActive(false);
    }


    public override void CreateCharacters()
    {
        base.CreateCharacters();

        int nCreatedX = 0;
        InvenHeroInfo invenHeroInfo = null;
        int[] lFormations = UserInfo.getInstance().m_cStageFormation.lFormations;
        for(int i=0; i<lFormations.Length; i++)
        {
            invenHeroInfo = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey(lFormations[i]);

            // Slot i is placed at x = -120*(i+1): i=0 gives -120, i=2 gives -360. This spaces the
            // characters 120 units apart, all left of the origin.
            nCreatedX = (-(i+1) * 120);
            UICharacterMoveSelf charMoveSelf = CreateCharacter(invenHeroInfo, nCreatedX);
        }
    }



    private IEnumerator StartTalkProcess()
    {
        while (true)
        {
            // WaitForSeconds runs on scaled game time, so a paused or slowed time scale also
            // stretches the talk interval.
            yield return new WaitForSeconds(1.0f);
            m_fTalkTime -= 1.0f;
            // Starting from 30, the counter reaches 0 after 30 ticks, so a talk fires about every
            // 30 seconds.
            if (m_fTalkTime <= 0)
            {
                m_fTalkTime = BASE_TALK_TIME;
                if (m_cCharacters != null)
                {
                    if (m_cCharacters.Count > 0)
                    {
                        // The int overload of Random.Range excludes its upper bound, so the result
                        // is always a valid index into m_cCharacters.
                        int nIndex = UnityEngine.Random.Range(0, m_cCharacters.Count);

                        // Entries whose character has been destroyed test false and are skipped
                        // for this round.
                        if (m_cCharacters[nIndex])
                        {
                            m_cCharacters[nIndex].OnTalk(UICharacterMoveSelf.eTalk.WorldView);
                        }
                    }
                }
            }

            // Runs on every one-second tick, whether or not anyone talked.
            CharacterDepthSetting();
        }
    }

    public void InitTalkProcessTime()
    {
        m_fTalkTime = BASE_TALK_TIME;
    }

    public override void ShowDamage(UICharacterMoveSelf _cCharSelf)
    {
        base.ShowDamage(_cCharSelf);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        Common.Util.Del(ref m_ScarecrowArrow);
        Common.Util.Del(ref m_gObjMisteryCircleArrow);
    }
    #endregion
}
