/*
 * Drives one result card in a gacha reveal, from a hidden, empty slot to a revealed item whose
 * info can be opened. The owning direction calls Init to reset the slot and SetSlotInfo to attach
 * an item; that makes the grade star fade in after a delay and loads a glow prefab for RARE,
 * UNIQUE or LEGEND items. A click, or an outside call, runs TweenStartOpenAfter once: it spins and
 * swaps the grade image, shows the item, lights the effects and then reports back through
 * AddOpenCount. After the reveal ends, a further click opens the item info popup for the inventory
 * entry.
 */
using System.Collections;
using UnityEngine;

public class UIGachaResultItemSlot : MonoBehaviour
{
    public UISprite m_sprItemImg;

    public UISprite m_sprItemGradeImg;

    public GameObject m_gObjAniBright;

    private UISprite m_sprBright;

    [HideInInspector]
    public long m_lItemSeq;

    public UISprite m_sprAttributeImg;

    public UISprite m_sprNormalBright;

    [HideInInspector]
    public bool m_bIsOpenDirectionStart;

    /// <summary>
    /// Becomes true only after the last reveal step; OnClick opens the item popup only when this is
    /// true.
    /// </summary>
    private bool m_bIsOpenDirectionEnd;

    private ItemBase m_cItemBase;

    private GachaDirection_10 m_cGachaDirection;

    /// <summary>
    /// The three grade glows and the open effect are loaded on first need and kept across Init
    /// calls, which only hide them.
    /// </summary>
    private GameObject m_gObjEffectBlue;

    private GameObject m_gObjEffectYellow;

    private GameObject m_gObjEffectRed;

    private GameObject m_gObjOpenEffect;

    /// <summary>
    /// Must run before the reveal, because TweenStartOpenAfter uses the direction stored here and
    /// the open effect created here.
    /// </summary>
    public void Init(GachaDirection_10 _cGachaDirection)
    {
        if (m_gObjOpenEffect == null)
        {
            m_gObjOpenEffect = Common.Util.LoadGameObject(
                AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS,
                base.gameObject,
                "E_AB_UI_CONTENTS_HeroexpUp-sprite-250807-yugooMarble_glow.prefab",
                "CONTENTS",
                true);

            // Sets the new effect to the UI layer, including its children, so it renders with the
            // rest of the slot.
            m_gObjOpenEffect.transform.localScale = Vector3.one;
            Common.Util.setLayerRecursively(
                m_gObjOpenEffect,
                LayerMask.NameToLayer("UI"),
                true);

            Common.Util.setSortingOrder(
                m_gObjOpenEffect,
                361);
        }

        if (m_sprBright == null)
        {
            m_sprBright = m_gObjAniBright.GetComponent<UISprite>();
        }

        m_cGachaDirection = _cGachaDirection;
        // Returns the slot to a blank state so a reused slot shows nothing until SetSlotInfo fills
        // it.
        m_lItemSeq = 0L;
        m_sprItemGradeImg.alpha = 0f;
        m_sprItemGradeImg.spriteName = string.Empty;
        m_sprItemImg.alpha = 0f;
        m_sprItemImg.spriteName = string.Empty;
        m_sprNormalBright.alpha = 0f;
        m_sprNormalBright.spriteName = "sp_yellow_single";
        m_gObjAniBright.SetActive(false);
        m_gObjOpenEffect.SetActive(false);
        m_bIsOpenDirectionStart = false;
        m_bIsOpenDirectionEnd = false;

        if (m_gObjEffectBlue != null)
        {
            m_gObjEffectBlue.SetActive(false);
        }

        if (m_gObjEffectYellow != null)
        {
            m_gObjEffectYellow.SetActive(false);
        }

        if (m_gObjEffectRed != null)
        {
            m_gObjEffectRed.SetActive(false);
        }
    }

    public void SetSlotInfo(long _lSeq, ItemBase _cItemBase, float _fDirectionDelay)
    {
        m_lItemSeq = _lSeq;
        m_cItemBase = _cItemBase;
        // The item image is set here but stays invisible, since Init left its alpha at 0 and only
        // the reveal raises it.
        Common.Util.SetAtlasImg(ref m_sprItemImg, m_cItemBase.getResPath(9), m_cItemBase.getResPath(10));
        // Starts the grade star fade-in after the given delay, separately from the click-driven
        // reveal.
        Coroutine tween = this.StartCoroutine(TweenStartOpenBefore(_fDirectionDelay));
        // Only these three grades get a glow, created hidden and shown at the end of the reveal;
        // any other grade gets none.
        if (m_cItemBase.m_eGrade == COMMONTYPE.eGRADE.RARE)
        {
            if (m_gObjEffectBlue == null)
            {
                m_gObjEffectBlue = Common.Util.LoadGameObject(
                    AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS,
                    base.gameObject,
                    "E_AB_UI_CONTENTS_HeroexpUp-sprite-251004-blue_glow.prefab",
                    "CONTENTS",
                    true);

                m_gObjEffectBlue.transform.localScale = Vector3.one;
                m_gObjEffectBlue.SetActive(false);
            }
        }
        else if (m_cItemBase.m_eGrade == COMMONTYPE.eGRADE.UNIQUE)
        {
            if (m_gObjEffectYellow == null)
            {
                m_gObjEffectYellow = Common.Util.LoadGameObject(
                    AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS,
                    base.gameObject,
                    "E_AB_UI_CONTENTS_HeroexpUp-sprite-251156-gold_glow.prefab",
                    "CONTENTS",
                    true);

                m_gObjEffectYellow.transform.localScale = Vector3.one;
                m_gObjEffectYellow.SetActive(false);
            }
        }
        else if (m_cItemBase.m_eGrade == COMMONTYPE.eGRADE.LEGEND)
        {
            if (m_gObjEffectRed == null)
            {
                m_gObjEffectRed = Common.Util.LoadGameObject(
                    AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS,
                    base.gameObject,
                    "E_AB_UI_CONTENTS_HeroexpUp-sprite-251312-red_glow.prefab",
                    "CONTENTS",
                    true);

                m_gObjEffectRed.transform.localScale = Vector3.one;
                m_gObjEffectRed.SetActive(false);
            }
        }
    }

    public IEnumerator TweenStartOpenBefore(float _fDelay = 1f)
    {
        yield return new WaitForSeconds(_fDelay);

        UISprite gradeSprite = this.m_sprItemGradeImg;
        // Grades ordered below RARE get the first star sprite, and RARE or higher get the second.
        gradeSprite.spriteName = (this.m_cItemBase.m_eGrade < COMMONTYPE.eGRADE.RARE)
            ? "star_s_07"
            : "star_s_08";

        // Fades the star from 0 to 1 over 0.25 seconds.
        TweenAlpha tweenAlpha = TweenAlpha.Begin(this.m_sprItemGradeImg.gameObject, 0.25f, 1f);
        tweenAlpha.from = 0f;
        tweenAlpha.ignoreTimeScale = false;
    }

    /// <summary>
    /// Bobs the slot forever around where it sits when the delay ends. For example, a
    /// RARE-or-higher item at y=100 ping-pongs between 100 and 105 every second and turns on its
    /// bright animation, while a lower grade moves between 100 and 95.
    /// </summary>
    public IEnumerator TweenStartPosition(float _fDelay)
    {
        yield return new WaitForSeconds(_fDelay);

        Vector3 vecOriginPos = this.transform.localPosition;
        TweenPosition tween = null;
        // Relies on the grade enum order, so every grade from RARE upward takes this branch.
        if (m_cItemBase.m_eGrade >= COMMONTYPE.eGRADE.RARE)
        {
            tween = TweenPosition.Begin(this.gameObject, 1f, vecOriginPos + new Vector3(0f, 5f, 0f));
            this.m_gObjAniBright.SetActive(true);
        }
        else
        {
            tween = TweenPosition.Begin(this.gameObject, 1f, vecOriginPos + new Vector3(0f, -5f, 0f));
        }

        tween.style = UITweener.Style.PingPong;
        tween.from = vecOriginPos;
        tween.ignoreTimeScale = false;
    }

    public IEnumerator TweenStartOpenAfter(float _fDelay = 1f, bool _bPlaySound = false)
    {
        if (!this.m_bIsOpenDirectionStart)
        {
            // The flag is set before the first yield, so clicks made during the animation are
            // ignored instead of starting a second run.
            this.m_bIsOpenDirectionStart = true;

            this.m_gObjAniBright.SetActive(false);
            TweenAlpha tweenAlpha = TweenAlpha.Begin(this.m_sprNormalBright.gameObject, 0.25f, 0f);
            tweenAlpha.from = 1f;
            tweenAlpha.ignoreTimeScale = false;
            // Each step waits for its tween's duration. The tweens use scaled time, as
            // WaitForSeconds does, so the steps stay in step if the time scale changes. The full
            // run takes 0.25 + 0.5 + 0.25 + 0.2 = 1.2 seconds.
            yield return new WaitForSeconds(tweenAlpha.duration);

            if(_bPlaySound)
            {
                AudioSource Audio = sAudioManager.getInstance().EffectSoundPlay(
					"Common_Cardopen", true);
            }

            TweenRotation360 tweenRotation = 
                TweenRotation360.Begin(m_sprItemGradeImg.gameObject, 0.5f, new Vector3(0f, 360f, 0f));

            tweenRotation.from = Vector3.zero;
            tweenRotation.ignoreTimeScale = false;
            yield return new WaitForSeconds(tweenRotation.duration);

            // Once the 360-degree spin ends, the star is swapped for the grade's summon box image
            // and the item becomes visible.
            m_sprItemGradeImg.spriteName = UI_Manager.Instance.GetGradeSummonBoxSpriteName(m_cItemBase.m_eGrade);
            m_sprNormalBright.alpha = 1f;

            m_sprItemImg.alpha = 1f;
            // Grows the grade image from zero to full size over 0.25 seconds.
            TweenScale tweenScale = TweenScale.Begin(m_sprItemGradeImg.gameObject, 0.25f, new Vector3(1f, 1f, 1f));
            tweenScale.from = Vector3.zero;
            tweenScale.ignoreTimeScale = false;
            yield return new WaitForSeconds(tweenScale.duration);
            
            // Shows the shared open effect and then the glow for the item's grade, if one was
            // loaded in SetSlotInfo.
            m_gObjOpenEffect.SetActive(true);
            if (m_cItemBase.m_eGrade == COMMONTYPE.eGRADE.RARE)
            {
                if (m_gObjEffectBlue != null)
                {
                    m_gObjEffectBlue.SetActive(true);
                }
            }
            else if (m_cItemBase.m_eGrade == COMMONTYPE.eGRADE.UNIQUE)
            {
                if (m_gObjEffectYellow != null)
                {
                    m_gObjEffectYellow.SetActive(true);
                }
            }
            else if (m_cItemBase.m_eGrade == COMMONTYPE.eGRADE.LEGEND)
            {
                if (m_gObjEffectRed != null)
                {
                    m_gObjEffectRed.SetActive(true);
                }
            }
            if(_bPlaySound)
            {
                AudioSource Audio = sAudioManager.getInstance().EffectSoundPlay(
					"SummonCardOpen", true);
            }

            // Shows the bright sprite at full alpha and fades it out over 0.2 seconds to give a
            // short flash.
            TweenAlpha tweenAlpha2 = TweenAlpha.Begin(this.m_sprNormalBright.gameObject, 0.2f, 0f);
            tweenAlpha2.from = 1f;
            tweenAlpha2.ignoreTimeScale = false;
            yield return new WaitForSeconds(tweenAlpha2.duration);

            // The popup is allowed, and the direction's open count goes up, only after every step
            // has finished.
            this.m_bIsOpenDirectionEnd = true;
            this.m_cGachaDirection.AddOpenCount();
            
            // Items of LEGEND grade or higher are also reported to the chat manager by their UID.
            if (m_cItemBase.m_eGrade >= COMMONTYPE.eGRADE.LEGEND)
            {
                SingletonTemplate<ChatManager>.Instance.NotifyObtainItem(
                    m_cItemBase.m_nUID,
                    "주술지배 최상등급 획득");
            }
        }
    }

    private void OnClick()
    {
        // A slot with no item does not react to clicks.
        if (m_lItemSeq <= 0L)
        {
            return;
        }

        // The first click starts the reveal with sound. Clicks made while it runs match neither
        // this check nor the end check and do nothing.
        if (!m_bIsOpenDirectionStart)
        {
            Coroutine tween = this.StartCoroutine(TweenStartOpenAfter(1f, true));
            return;
        }

        if (m_bIsOpenDirectionEnd)
        {
            // If the inventory no longer holds this key, the click does nothing.
            InvenItemInfo _InvenItemInfo = InvenItemManager.getInstance().getValueWithKey(this.m_lItemSeq);
            if (_InvenItemInfo == null)
            {
                return;
            }

            UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_POPUP_COMMON, false);
            UIPopup_Common ui_script = UI_Manager.Instance.GetUI_Script<UIPopup_Common>(
                eUI_InstanceType.EUI_POPUP_COMMON);
            if (ui_script != null)
            {
                UIPopup_ItemInfo uipopup_ItemInfo = (UIPopup_ItemInfo)ui_script.ShowPopup(
                    UIPopup_Common.ePopupType.PT_ITEM_INFO);
                if (uipopup_ItemInfo != null)
                {
                    // Items of type 2 use the skill-aware info setter, and all others are looked
                    // up by item code.
                    if (_InvenItemInfo.cItem.type == 2)
                    {
                        uipopup_ItemInfo.SetAvatarInfoWithSkill(_InvenItemInfo);
                    }
                    else
                    {
                        uipopup_ItemInfo.SetInfo(
                            UIPopup_ItemInfo.ePopupItemInfoType.DEFAULT_TYPE,
                            _InvenItemInfo.cItem.code);
                    }
                }
            }
        }
    }
}
