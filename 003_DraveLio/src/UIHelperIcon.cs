/*
 * Drives a helper-hero call button: while a call is available it loops a ready animation, and a
 * click calls the helper and starts a 25-second countdown. OnClick logs the use, asks the in-game
 * main to call the helper, blocks further calls, and starts the HelperTimerUpdate coroutine
 * through TimeStart. The coroutine counts down only during play while nothing else holds it,
 * updates the seconds label, its pulse and the shadow fill, then notifies the in-game main and
 * hides the icon's GameObject. The Set methods fill in the portrait, level text, soul attribute
 * icon and grade background from a hero's inventory data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class UIHelperIcon : MonoBehaviour 
{
    public UISprite m_sprHeroIcon = null;
    public UISprite m_sprSoulAttrIcon = null;
    public UISprite m_sprBackGround = null;
    public UILabel m_lblLevel = null;
    public UILabel m_lbRestTime;

    public AnimationCurve AnimCurve = null;

    public float m_fTargetYPos;
    public float m_fTargetScale;
    public float m_fElapsedTime;

    public GameObject m_gObjReady;
    public UISprite m_sprEffect;
    public UISprite m_sprShadow;

    public bool m_bDead;
    public bool m_bCallEnable;
    public float m_fCallTime;

    public static float HELPER_USE_TIME;
    /// <summary>
    /// OnClick sets this true again; the countdown does not advance while it is true.
    /// </summary>
    public bool m_bTimeStop = true;

    void Awake()
    {
        m_bCallEnable = true;
        m_fElapsedTime = 0.0f;
    }

    void Update()
    {
        if (m_bCallEnable)
        {
            m_fElapsedTime += Time.deltaTime;
            // Subtracting rather than zeroing keeps the leftover time, so the curve loops with a
            // one-second period.
            if (m_fElapsedTime > 1.0f) m_fElapsedTime -= 1.0f; //animloop

            float fx = AnimCurve.Evaluate(m_fElapsedTime);

            m_gObjReady.transform.localPosition = Vector3.Lerp(Vector3.zero, new Vector3(0, m_fTargetYPos, 0), fx);
            // One curve value drives position, scale from 1 to 1.25, and effect alpha together.
            m_gObjReady.transform.localScale = (1.0f + 0.25f * fx) * Vector3.one;
            m_sprEffect.alpha = fx;
        }
    }

    private IEnumerator HelperTimerUpdate()
    {
        int currentSeconds = (int)m_fCallTime;
        int previousSeconds = currentSeconds;
        m_lbRestTime.gameObject.SetActive(true);

        while (m_fCallTime > 0f)
        {
            // Any of these conditions freezes the countdown for this frame without using up time.
            if (GlobalVariables.g_eInGameState != eINGAMESTATS.PLAY || InGameLoader.m_cInGameMain.WaveViewer != null || GlobalVariables.g_bSpecialDirectionTiming || m_bTimeStop)
            {
                yield return null;
                continue;    
            }

            m_fCallTime -= Time.deltaTime;
            if(m_fCallTime<0f) m_fCallTime = 0.0f;
            currentSeconds = (int)m_fCallTime;
            // Fraction of the current second already spent: at 24.9 s it is 0.1 and the label
            // scale is 1.1; at 24.1 s it is 0.9 and the scale is 1.9. The label therefore grows
            // through each second and snaps back when the whole number drops.
            float fractionRemaining = 1 - (m_fCallTime - currentSeconds);
            float pulseScale = Mathf.Lerp(1f, 2f, fractionRemaining);
            m_lbRestTime.gameObject.transform.localScale = pulseScale * Vector3.one;

            // The text changes only when a whole second is crossed, counting down from the 25
            // shown by OnClick.
            if (currentSeconds < previousSeconds)
                m_lbRestTime.text = currentSeconds.ToString();
            previousSeconds = currentSeconds;
            // Shadow fill follows the 25-second length: 12.5 s left gives a fill of 0.5.
            m_sprShadow.fillAmount = m_fCallTime / 25f;

            yield return null;
        }
        
        InGameLoader.m_cInGameMain.EndHelperTime();
        this.gameObject.SetActive(false);
    }

    public void SetHeroSprite(ref InvenHeroInfo _cInven)
    {
        if (m_sprHeroIcon == null) return;

        m_sprHeroIcon.gameObject.SetActive(true);

        m_bDead = false;
        InvenItemInfo itemAvatar = _cInven.getEquipItemInfo(EQUIPMENTTYPE.eEQUIP.AVATAR);
        // Without an equipped avatar the portrait comes from the hero's class; a class outside the
        // five listed leaves the path empty and the sprite unchanged.
        if (itemAvatar == null)
        {
            if (_cInven.getHeroInfo() != null)
            {
                string strAtlasFullPath = string.Empty;
                switch (_cInven.getHeroInfo().m_eClassType)
                {
                    case COMMONTYPE.eCLASS.KNIGHT:
                        strAtlasFullPath = "Avatar/Avatar_Small/Hero_Icon_Small_03";
                        break;
                    case COMMONTYPE.eCLASS.ARCHER:
                        strAtlasFullPath = "Avatar/Avatar_Small/Hero_Icon_Small_02";
                        break;
                    case COMMONTYPE.eCLASS.PRIEST:
                        strAtlasFullPath = "Avatar/Avatar_Small/Hero_Icon_Small_04";
                        break;
                    case COMMONTYPE.eCLASS.WIZARD:
                        strAtlasFullPath = "Avatar/Avatar_Small/Hero_Icon_Small_01";
                        break;
                    case COMMONTYPE.eCLASS.ROGUE:
                        strAtlasFullPath = "Avatar/Avatar_Small/Hero_Icon_Small_05";
                        break;
                }
                if (strAtlasFullPath != null)
                    if (strAtlasFullPath.Length > 0)
                    {
                        Common.Util.SetAtlasImg(ref m_sprHeroIcon, "Avatar", strAtlasFullPath);
                    }
            }
        }
        else
        {
            // With an avatar equipped, the atlas and sprite come from that item's resource paths;
            // if the item is not found, the sprite is left unchanged.
            ItemBase item = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(itemAvatar.m_nUID);
            if (item != null)
                Common.Util.SetAtlasImg(ref m_sprHeroIcon, item.getResPath(9), item.getResPath(10));
        }
    }

    public void SetLevel(int _nLevel)
    {
        if (m_lblLevel == null) return;
        // Level 0 shows no text; any other value shows as, for example, Lv.12.
        if (_nLevel == 0)
        {
            m_lblLevel.text = string.Empty;
        }
        else
        {
            m_lblLevel.text = String.Format("Lv.{0}", _nLevel);
        }
    }

    public void SetSoulAttributeSprite(ref InvenHeroInfo _invenHero)
    {
        if (m_sprSoulAttrIcon == null) return;
        eELEMENTTYPE _EquipAvatarAttr = _invenHero.getEquipAvatarAttr();
        // An unknown attribute hides the icon and leaves the background sprite as it was.
        if (_EquipAvatarAttr == eELEMENTTYPE.UNKNOWN)
        {
            m_sprSoulAttrIcon.gameObject.SetActive(false);
            return;
        }

        m_sprSoulAttrIcon.spriteName = UI_Manager.Instance.GetAttributeImageName(_EquipAvatarAttr);
        m_sprSoulAttrIcon.gameObject.SetActive(true);

        COMMONTYPE.eGRADE eSoulGrade = COMMONTYPE.eGRADE.UNKNOWN;
        int nLevel = 0;
        _invenHero.getEquipAvatarGrade(out eSoulGrade, out nLevel);
        // The background frame is chosen by the equipped avatar's grade.
        m_sprBackGround.spriteName = UI_Manager.Instance.GetGradeBoxSpriteName(eSoulGrade);
    }


    /// <summary>
    /// 누르면 불러진다.
    /// </summary>
    void OnClick()
    {
        if (m_bCallEnable)
        {
            SendLog.SL_UseSupport();

            InGameLoader.m_cInGameMain.CallHelperHero();

            // Clearing the flag stops the ready animation in Update and makes later clicks do
            // nothing.
            m_bCallEnable = false;
            m_fCallTime = 25f;
            m_bTimeStop = true;

            int nPrevTime = (int)m_fCallTime;
            m_lbRestTime.text = nPrevTime.ToString();
            TimeStart();
        }
    }

    public void TimeStart()
    {
        m_gObjReady.SetActive(false);
        m_sprEffect.gameObject.SetActive(false);
        m_sprShadow.gameObject.SetActive(true);

        Coroutine t = StartCoroutine(HelperTimerUpdate());
    }
    
}
