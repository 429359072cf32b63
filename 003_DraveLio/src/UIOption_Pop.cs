/*
 * Runs the options popup for music, effect sound, push notices and two in-game display settings,
 * with a route to server selection. OpenPopup paints each toggle from the current audio and global
 * state and records the push-notice setting in m_bPushState. OnOff handles toggle buttons by their
 * index: display settings apply at once, but the push choice is held until ClosePopup sends it to
 * SDKManager. Throughout, Option_BTN_02 is shown for a true or nonzero setting and Option_BTN_01
 * otherwise.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIOption_Pop : UIPopupBase
{
    public UISprite m_sprBGM;
    public UISprite m_sprEffect;
    /// <summary>
    /// 푸시 알림, 행동력회복, 투사체 배경, 몬스터 말풍선 등 모두 UISprite에 알림
    /// </summary>
    public UISprite[] m_sprNotiIcon;
    public UIPushNotice m_cPushNotice;

    /// <summary>
    /// Values start at 1 and are matched against each option button's m_nBtnIndex. The arrays below
    /// are indexed by value minus 1, so m_sprNotiIcon needs four entries.
    /// </summary>
    public enum eButtonEvent
    {
        EVENT = 1,
        ACTION_POINT,       // 행동력 회복 사용 여부
        INGAME_SKILL_COOL_BAR,
        INGAME_MONSTER_SKILL_BUBBLE
    }

    /// <summary>
    /// Length is (int)INGAME_MONSTER_SKILL_BUBBLE - 1, which is 3; only slot 0, the pending
    /// push-notice choice, is ever written.
    /// </summary>
    private bool[] m_bPushState = new bool[(int)eButtonEvent.INGAME_MONSTER_SKILL_BUBBLE - 1];

    private void OnOffBGM()
    {
        // A bgmMute of 0 becomes 1, which shows Option_BTN_02 and restarts music. In the in-game
        // scene the track comes from InGameLoader.m_cInGameMain; elsewhere SOUND_BGM_MAIN plays.
        if(sAudioManager.getInstance().bgmMute == 0)
        {
            sAudioManager.getInstance().bgmMute = 1;
            m_sprBGM.spriteName = "Option_BTN_02";

            if (UnityEngine.Application.loadedLevelName == GlobalVariables.SCENE_INGAME)
                InGameLoader.m_cInGameMain.BGMPlay();
            else
                sAudioManager.getInstance().BGMPlay(sAudioManager.SOUND_BGM_MAIN, true, true);
        }else
        {
            sAudioManager.getInstance().bgmMute = 0;
            m_sprBGM.spriteName = "Option_BTN_01";

            sAudioManager.getInstance().BGMStop();
        }
    }

    private void OnOffEffectSound()
    {
        // The volume is set to 1 before SOUND_EFFECT_UI_2 is played; turning effects off only sets
        // the volume to 0 without playing anything.
        if(sAudioManager.getInstance().effectSoundVolume == 0)
        {
            sAudioManager.getInstance().effectSoundVolume = 1;
            var _getAudio = sAudioManager.getInstance().EffectSoundPlay(sAudioManager.SOUND_EFFECT_UI_2, true);
            m_sprEffect.spriteName = "Option_BTN_02";
        }else
        {
            sAudioManager.getInstance().effectSoundVolume = 0;
            m_sprEffect.spriteName = "Option_BTN_01";
        }
    }
    /// <summary>
    /// 서버 변경
    /// </summary>
    private void OpenServerSelect()
    {
        UI_Manager.Instance.OpenServerSelect();
    }

    public override void Awake()
    {
        base.Awake();
    }

    public override void OpenPopup()
    {
        base.OpenPopup();

        // The notice panel stays hidden until a push toggle shows it through SetNotify.
        m_cPushNotice.gameObject.SetActive(false);

        // 음량 설정
        m_sprBGM.spriteName = (sAudioManager.getInstance().bgmMute == 0) ? "Option_BTN_01" : "Option_BTN_02";
        m_sprEffect.spriteName = (sAudioManager.getInstance().effectSoundVolume == 0) ? "Option_BTN_01" : "Option_BTN_02";

        // Every enum value is visited. ACTION_POINT has no case and always paints as off, and only
        // EVENT's state is saved, as the baseline ClosePopup compares against.
        Array _aArray = Enum.GetValues(typeof(eButtonEvent));
        foreach (eButtonEvent _eEnum in _aArray)
        {
            bool _bState = false;
            switch (_eEnum)
            {
                case eButtonEvent.EVENT:
                    _bState = SDKManager.PUSH_NOTICE_STATE;
                    m_bPushState[(int)_eEnum-1] = _bState;
                    break;
                case eButtonEvent.INGAME_SKILL_COOL_BAR:
                    _bState = GlobalVariables.INGAME_SKILL_COOL_BAR;
                    break;
                case eButtonEvent.INGAME_MONSTER_SKILL_BUBBLE:
                    _bState = GlobalVariables.INGAME_MONSTER_SKILL_BUBBLE;
                    break;
            }

            m_sprNotiIcon[(int)_eEnum - 1].spriteName = _bState ? "Option_BTN_02" : "Option_BTN_01";
        }
    }

    public override void ClosePopup()
    {
        // Covers EVENT and ACTION_POINT only. Slot 1 is never written and ACTION_POINT always
        // reads false, so only a changed push choice triggers setAllowPushNotification, with that
        // one choice passed for all three arguments.
        for (int _i = 1; _i <= (int)eButtonEvent.ACTION_POINT; ++_i)
        {
            bool _bState = false;
            switch ((eButtonEvent)_i)
            {
                case eButtonEvent.EVENT:
                    _bState = SDKManager.PUSH_NOTICE_STATE;
                    break;
                case eButtonEvent.INGAME_SKILL_COOL_BAR:
                    _bState = GlobalVariables.INGAME_SKILL_COOL_BAR;
                    break;
                case eButtonEvent.INGAME_MONSTER_SKILL_BUBBLE:
                    _bState = GlobalVariables.INGAME_MONSTER_SKILL_BUBBLE;
                    break;
            }

            if (_bState != m_bPushState[_i-1])
            {
                SDKManager.getInstance.setAllowPushNotification(m_bPushState[(int)eButtonEvent.EVENT - 1], m_bPushState[(int)eButtonEvent.EVENT - 1], m_bPushState[(int)eButtonEvent.EVENT - 1]);

                break;
            }
        }

        base.ClosePopup();
    }
    
    /// <summary>
    /// The sender's m_nBtnIndex picks the option; senders without UIOneButtonInstance are ignored.
    /// </summary>
    private void OnOff(GameObject _sender)
    {
        var _compInstance = _sender.GetComponent<UIOneButtonInstance>();

        if (_compInstance != null)
        {
            int _nIndex = _compInstance.m_nBtnIndex - 1;
            bool _bState = false;

            switch ((eButtonEvent)_compInstance.m_nBtnIndex)
            {
                // The push choice is only stored here and sent on close. The dated notice appears
                // only when SDKManager.COUNTRY_CODE is "ko".
                case eButtonEvent.EVENT:
                    _bState = !m_bPushState[_nIndex];
                    m_bPushState[_nIndex] = _bState;

                    if (SDKManager.COUNTRY_CODE == "ko")
                    {
                        SetNotify(_bState);
                    }
                    break;
                case eButtonEvent.INGAME_SKILL_COOL_BAR:
                    GlobalVariables.INGAME_SKILL_COOL_BAR = !GlobalVariables.INGAME_SKILL_COOL_BAR;
                    _bState = GlobalVariables.INGAME_SKILL_COOL_BAR;
                    // Display options apply at once and persist in PlayerPrefs under the enum
                    // name, such as "INGAME_SKILL_COOL_BAR", as 1 or 0.
                    PlayerPrefs.SetInt(eButtonEvent.INGAME_SKILL_COOL_BAR.ToString(), GlobalVariables.INGAME_SKILL_COOL_BAR ? 1 : 0);
                    break;
                case eButtonEvent.INGAME_MONSTER_SKILL_BUBBLE:
                    GlobalVariables.INGAME_MONSTER_SKILL_BUBBLE = !GlobalVariables.INGAME_MONSTER_SKILL_BUBBLE;
                    _bState = GlobalVariables.INGAME_MONSTER_SKILL_BUBBLE;
                    PlayerPrefs.SetInt(eButtonEvent.INGAME_MONSTER_SKILL_BUBBLE.ToString(), GlobalVariables.INGAME_MONSTER_SKILL_BUBBLE ? 1 : 0);
                    break;
            }

            // The toggle sprite is a child named Icon_TOGGLE under the button. ACTION_POINT leaves
            // _bState false, so it always shows Option_BTN_01.
            UISprite _sprIcon = _compInstance.transform.FindChild("Icon_TOGGLE").GetComponent<UISprite>();
            _sprIcon.spriteName = _bState ? "Option_BTN_02" : "Option_BTN_01";
        }
    }

    private void SetNotify(bool _bOnOff)
    {
        // The message joins the on-text, today's local date as yyyy.MM.dd. with its trailing dot,
        // and the week or off text chosen by _bOnOff.
        DateTime _dtNow = DateTime.Now;
        string _strMessage = string.Empty;

        if (_bOnOff)
        {
            _strMessage = string.Format("{0}{1}{2}", MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(StringsManager.STRING_SET_PUSH_NOTICE_ON), _dtNow.ToString("yyyy.MM.dd."), MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(StringsManager.STRING_SET_PUSH_NOTICE_WEEK));
        }
        else
        {
            _strMessage = string.Format("{0}{1}{2}", MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(StringsManager.STRING_SET_PUSH_NOTICE_ON), _dtNow.ToString("yyyy.MM.dd."), MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(StringsManager.STRING_SET_PUSH_NOTICE_OFF));
        }

        m_cPushNotice.Init(_bOnOff, _strMessage);
    }

    public override void OnDestroy()
    {
        Common.Util.Del(ref m_sprBGM);
        Common.Util.Del(ref m_sprEffect);
        Common.Util.Del(ref m_sprNotiIcon);
        Common.Util.Del(ref m_cPushNotice);
        base.OnDestroy();
    }
}
