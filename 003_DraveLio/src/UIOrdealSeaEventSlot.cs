/*
 * Drives one event card on the ordeal sea screen. InitEnv must run first: it stores the parent,
 * sorts the child tweeners into two lists and resets the card through InitDirection.
 * StartAppearEffect stores the event data and scales the card in. The StartTouchEvent coroutine
 * plays the step-one tweens, waits 0.4 seconds, then starts the step-two tweens. It then waits for
 * SetEventCardBG to follow the flip, fills the card through SetEventInfo, and finally starts the
 * parent's EndEvent coroutine.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UIOrdealSeaEventSlot : MonoBehaviour
{
    private UIOrdealSeaEvent m_cParent = null;

    public UISprite m_sprEventCardBG = null;
    public UILabel m_lblEventName = null;
    public UISprite m_sprEventImg = null;
    public UILabel m_lblEventDesc = null;
    public BoxCollider m_coEventBox = null;
    private GameObject m_gObjEffect = null;

    public TweenScale m_twAppearScale = null;
    private List<UITweener> twListDirStep1;
    private List<UITweener> twListDirStep2;

    /// <summary>
    /// Set by StartAppearEffect and read by SetEventInfo, so a card must be shown before it is
    /// touched.
    /// </summary>
    private OrdealEventInfo m_cOrdealEventInfo = null;

    public void InitEnv(UIOrdealSeaEvent _cParent)
    {
        m_cParent = _cParent;
        m_coEventBox.enabled = false;

        // The lists are built only once, so calling InitEnv again just resets the card.
        if (twListDirStep1 == null || twListDirStep2 == null)
        {
            twListDirStep1 = new List<UITweener>();
            twListDirStep2 = new List<UITweener>();

            UITweener[] twArr = GetComponentsInChildren<UITweener>();
            for (int i = 0; i < twArr.Length; ++i)
            {
                // Every child tweener starts disabled, including the skipped "_pass" ones, so
                // nothing plays until a method starts it.
                twArr[i].enabled = false;
                if (twArr[i].gameObject.name.Contains("_pass"))
                {
                    continue;
                }
                // A "_second" name puts the tweener in step two. Any other name, apart from
                // "_pass", goes to step one.
                if (twArr[i].gameObject.name.Contains("_second"))
                {
                    twListDirStep2.Add(twArr[i]);
                }
                else
                {
                    twListDirStep1.Add(twArr[i]);
                }
            }
        }

        InitDirection();

        if(m_gObjEffect != null)
        {
            m_gObjEffect.SetActive(false);
        }
    }

    /// <summary>
    /// Uses the lists built by InitEnv, which are null before it runs. Returns the card to its
    /// face-up start: scale zero, front sprite, event image hidden.
    /// </summary>
    public void InitDirection()
    {
        m_twAppearScale.from = Vector3.zero;
        m_twAppearScale.to = Vector3.one;
        m_twAppearScale.ResetToBeginning();
        m_twAppearScale.enabled = false;

        for (int i = 0; i < twListDirStep1.Count; ++i)
        {
            twListDirStep1[i].ResetToBeginning();
            twListDirStep1[i].enabled = false;
        }

        for (int i = 0; i < twListDirStep2.Count; ++i)
        {
            // Step-two tweeners are reset with Reset_From, matching how StartTouchEvent replays
            // them.
            twListDirStep2[i].Reset_From();
            twListDirStep2[i].enabled = false;
        }

        m_sprEventCardBG.spriteName = "scroll_eventcard";
        m_sprEventImg.gameObject.SetActive(false);        
    }


    public void StartAppearEffect(OrdealEventInfo _cOrdealEventInfo)
    {
        m_cOrdealEventInfo = _cOrdealEventInfo;

        m_twAppearScale.ResetToBeginning();
        m_twAppearScale.PlayForward();
    }

    public IEnumerator StartTouchEvent()
    {
        // 1 dir
        for (int i = 0; i < twListDirStep1.Count; ++i)
        {
            twListDirStep1[i].ResetToBeginning();
            twListDirStep1[i].Play(true);
        }

        // The 0.4 second pause lets step one run before step two starts.
        yield return new WaitForSeconds(0.4f);

        // 2 dir
        for (int i = 0; i < twListDirStep2.Count; ++i)
        {
            twListDirStep2[i].Reset_From();
            twListDirStep2[i].Play(true);
        }

        // Set EventImg
        yield return StartCoroutine(SetEventCardBG());
        SetEventInfo();

        // end event
        Coroutine cEndEvt = StartCoroutine(m_cParent.EndEvent());
    }

    /// <summary>
    /// Checks the card's Y rotation every frame while its TweenRotation is enabled and picks the
    /// side to show. Between 90 and 270 degrees it shows the back. Above 270 it shows the front.
    /// Any other angle keeps the last choice.
    /// </summary>
    public IEnumerator SetEventCardBG()
    {
        string sprEventCardBGName = string.Empty;
        TweenRotation twEventCardBG = m_sprEventCardBG.transform.GetComponent<TweenRotation>();
        while (twEventCardBG.enabled)
        {
            float fRotY = m_sprEventCardBG.transform.localRotation.eulerAngles.y;
            if (90 < fRotY && fRotY < 270)
            {
                sprEventCardBGName = "scroll_eventcard_backside";
            }
            else if (fRotY > 270)
            {
                sprEventCardBGName = "scroll_eventcard";
            }

            // The sprite is only reassigned when the chosen name changes, not on every frame.
            if (!m_sprEventCardBG.spriteName.Contains(sprEventCardBGName))
            {
                m_sprEventCardBG.spriteName = sprEventCardBGName;
            }

            yield return null;
        }
    }

    /// <summary>
    /// Reuses the appear tween to shrink the card from full size to 0.8 on X and Y, leaving Z at 1.
    /// </summary>
    public void StartReduceScale()
    {
        m_twAppearScale.from = Vector3.one;
        m_twAppearScale.to = new Vector3(0.8f, 0.8f, 1.0f);
        m_twAppearScale.ResetToBeginning();
        m_twAppearScale.PlayForward();
    }

    public void SetEventInfo()
    {
        // The effect is loaded once under the card background, with sorting order 301. Later calls
        // only reactivate it.
        if (m_gObjEffect == null)
        {
            m_gObjEffect = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, m_sprEventCardBG.gameObject, "BG/event/event_appear2", Common.ExistMode.Fatal, true);
            Common.Util.setSortingOrder(m_gObjEffect, 301);
        }
        m_gObjEffect.SetActive(true);
        
        m_sprEventCardBG.spriteName = "snow_card";
        // The image atlas path and sprite name both come from the event's scene key in the
        // resource table.
        string sEventImgAtlasPath = MultiTypeBaseListManager<ResourceManager>.getInstance().getValueAtlasPath(m_cOrdealEventInfo.m_strEventScene);
        sEventImgAtlasPath = string.Format(Common.SystemConst.SC_PREVIOUS_PATH_OF_ATLASE_IN_RESOURCE_FOLDER, sEventImgAtlasPath);

        Common.Util.SetAtlasImg(ref m_sprEventImg, sEventImgAtlasPath, MultiTypeBaseListManager<ResourceManager>.getInstance().getValueSpriteName(m_cOrdealEventInfo.m_strEventScene), false);
        m_sprEventImg.gameObject.SetActive(true);

        m_lblEventName.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(m_cOrdealEventInfo.m_strEventTitleString);
        m_lblEventDesc.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(m_cOrdealEventInfo.m_strEventDescString);

        // Step two is reset with Reset_To and played in reverse once the card's content is set.
        for (int i = 0; i < twListDirStep2.Count; ++i)
        {
            twListDirStep2[i].Reset_To();
            twListDirStep2[i].Play(false);
        }
    }

    void OnDestroy()
    {
        // Drops every held reference through Del and empties both tweener lists when the slot is
        // destroyed.
        Common.Util.Del<UIOrdealSeaEvent>(ref m_cParent);
        Common.Util.Del<UISprite>(ref m_sprEventCardBG);
        Common.Util.Del<UILabel>(ref m_lblEventName);
        Common.Util.Del<UISprite>(ref m_sprEventImg);
        Common.Util.Del<UILabel>(ref m_lblEventDesc);
        Common.Util.Del<BoxCollider>(ref m_coEventBox);
        Common.Util.Del<GameObject>(ref m_gObjEffect);
        Common.Util.Del<TweenScale>(ref m_twAppearScale);
        Common.Util.Del<OrdealEventInfo>(ref m_cOrdealEventInfo);
        if (twListDirStep1 != null)
        {
            twListDirStep1.Clear();
            twListDirStep1 = null;
        }
        if (twListDirStep2 != null)
        {
            twListDirStep2.Clear();
            twListDirStep2 = null;
        }
    }
}
