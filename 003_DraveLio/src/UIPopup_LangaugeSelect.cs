/*
 * Opening the popup builds three language slots once, highlights the slot whose index equals the
 * current language code, and lays them out in a table. Pressing another slot stores the chosen
 * code and opens a two-button confirmation. Cancel restores the highlight to the current language,
 * and ChangeLangauge saves the new language, closes the popup and restarts the game.
 */
using UnityEngine;

public class UIPopup_LangaugeSelect : UIPopupBase
{
    /// <summary>
    /// Language chosen in OnChange and waiting for confirmation; ChangeLangauge reads it.
    /// </summary>
    COMMONTYPE.eLangCode m_changeCode;

    UILangSlot[] m_Slots = null;
    public UITable m_cTable = null;
    public GameObject m_gObjLangBaseSlot = null;

    public override void OpenPopup()
    {
        COMMONTYPE.eLangCode iLangCode = Common.Util.GetCurrenLangagueCode();

        if (m_Slots == null)
        {
            // Slot index i serves as both the button index and the eLangCode value, so the slots
            // cover the first three codes of that enum in order.
            int count = 3;

            m_Slots = new UILangSlot[count];
            for (int i = 0; i < count; ++i )
            {
                GameObject obj = NGUITools.AddChild(m_cTable.gameObject, m_gObjLangBaseSlot);

                obj.SetActive(true);

                obj.name = string.Format("{0}_{1}", i, (COMMONTYPE.eLangCode)i);

                UIOneButtonInstance btnInstance = obj.GetComponent<UIOneButtonInstance>();
                btnInstance.m_nBtnIndex = i;

                m_Slots[i] = obj.GetComponent<UILangSlot>();
                m_Slots[i].SetData((COMMONTYPE.eLangCode)i);
            }
        }

        for (int i = 0; i < m_Slots.Length; ++i)
        {
            if(m_Slots[i] == null)
            {
                continue;
            }

            COMMONTYPE.eLangCode eLang = (COMMONTYPE.eLangCode)i;
            if (iLangCode == eLang)
            {
                m_Slots[i].Selected(true);              
            }
            else 
            {
                m_Slots[i].Selected(false);
            }
        }

        // Repositions the table after the selection changes and fixes its x at -240;
        // base.OpenPopup runs only after the slots are ready.
        m_cTable.repositionNow = true;
        m_cTable.transform.localPosition = new Vector3(-240, 0, 0);

        base.OpenPopup();
    }

    public override void ClosePopup()
    {
        base.ClosePopup();
    }

    public void OnChange(GameObject _sender)
    {
        COMMONTYPE.eLangCode code = Common.Util.GetCurrenLangagueCode();

        UIOneButtonInstance btnInstance = _sender.GetComponent<UIOneButtonInstance>();

        // Tapping the language already in use does nothing.
        if ((int)code == btnInstance.m_nBtnIndex)
        {
            return;
        }

        m_changeCode = (COMMONTYPE.eLangCode)btnInstance.m_nBtnIndex;

        // The confirmation text is string 9999 formatted with the chosen slot's label.
        string text = string.Format(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(9999), m_Slots[btnInstance.m_nBtnIndex].m_lbLang.text);

        UIPopup_Default popup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, text, false, "9999", true, false, false, "", true);

        if (popup != null)
        {
            popup.SetBtnName(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, StringsManager.getInstance().getStrings((int)StringsManager.COMMON_STRING_EVENT_KEY_START + 15), StringsManager.getInstance().getStrings((int)StringsManager.COMMON_STRING_EVENT_KEY_START + 16));

            // The left button cancels and the right button confirms.
            popup.SetBtnEvent(UIPopup_Common.eDetailPopupType.DPT_TWO_BTN, new BaseDelegate.delegateFunc(Cancel), new BaseDelegate.delegateFunc(ChangeLangauge));
        }
    }

    private void Cancel(params object[] _args)
    {
        COMMONTYPE.eLangCode code = Common.Util.GetCurrenLangagueCode();

        int loc = (int)code;

        for (int i = 0; i < m_Slots.Length; ++i )
        {
            m_Slots[i].Selected((loc == i));
        }
    }

    private void ChangeLangauge(params object[] _args)
    {
        // The enum name becomes a lowercase, hyphenated code; for example, a name ab_CD becomes
        // "ab-cd". Codes that IsService_16_Nation rejects fall back to English.
        string langToChange = m_changeCode.ToString().ToLower().Replace('_', '-');

        if(!Common.Util.IsService_16_Nation(langToChange))
        {
            //! 지원하는 언어가 아니면 영어로 변경
            langToChange = COMMONTYPE.eLangCode.en.ToString();
        }

        Settings.CLIENT_LANGUAGE = langToChange;
        // Also saved in PlayerPrefs under "CLIENT_LANGUAGE", so the choice persists across the
        // restart.
        PlayerPrefs.SetString("CLIENT_LANGUAGE", langToChange);

        int changed = (int)m_changeCode;

        for (int i = 0; i < m_Slots.Length; ++i)
        {
            if (changed == i)
            {
                m_Slots[i].Selected(true);
            }
            else
            {
                m_Slots[i].Selected(false);
            }
        }

        // The popup is closed and the game restarted, and then the lobby camera settings are
        // zeroed and the background music is stopped.
        UI_Manager.Instance.ClosePopup();

        SceneManager.Instance.RestartGame();

        Settings.LOBBY_WORLD_CARMERA_FOV = 0;
        Settings.LOBBY_WORLD_CARMERA_POSITION = Vector3.zero;

        sAudioManager.getInstance().BGMStop();
    }

    public override void OnDestroy()
    {
        Common.Util.Del(ref m_Slots);
        Common.Util.Del(ref m_cTable);
        Common.Util.Del(ref m_gObjLangBaseSlot);

        Common.Util.Del(ref m_colBack);

        Common.Util.Del(ref m_dgSetAfterOpen);

        base.OnDestroy();
    }
}
