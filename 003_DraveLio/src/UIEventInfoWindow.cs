/*
 * Rebuilds the event list popup on each Init. Rows from the last build are destroyed, event buff
 * values are refreshed, and every buff type from 0 up to INGAME_ITEM is walked. For each buff, the
 * template slot is cloned into the grid and filled with its localized title, contents and
 * formatted end time. Only ATTENDANCE buffs pass their code to the slot, which makes those rows
 * clickable. The template is shown only while cloning, then hidden, and the grid and scroll view
 * are reset.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class UIEventInfoWindow : UIPopupBase 
{
    public GameObject m_gObjOriginSlot;

    private List<GameObject> m_listObjs;
    public UIGrid m_cGrid;
    public UIScrollView m_cScrollView;

    public override void Init()
    {
        if (m_listObjs == null)
        {
            m_listObjs = new List<GameObject>();
        }

        gameObject.SetActive(true);

        for (int i = 0; i < m_listObjs.Count; i++)
        {
            // DestroyImmediate removes the old rows at once, so they are gone before the grid lays
            // out the new ones. A deferred Destroy would leave them until the end of the frame.
            DestroyImmediate(m_listObjs[i]);
        }

        m_listObjs.Clear();

        // Clones take the template's active state, so the template is enabled before cloning and
        // disabled again once the loop ends.
        m_gObjOriginSlot.SetActive(true);

        BaseListManager<EventBuffManager, EventBuffTableInfo, int>.getInstance().RefreshBuffValues(eEVENT_PACKETTYPE.EVENT_GAME);

        string strTimeInfo = string.Empty;
        string strFormatDate = string.Empty;

        // Walks the enum by its int values, so it assumes the buff types run contiguously from 0
        // to INGAME_ITEM.
        for (int i = 0; i <= (int)eEventBuffType.INGAME_ITEM; i++)
        {
            List<BuffEffectValue> listBuffValue = BaseListManager<EventBuffManager, EventBuffTableInfo, int>.getInstance().GetInGameBuffValue((eEventBuffType)i);

            if (listBuffValue == null)
            {
                continue;
            }

            for (int j = 0; j < listBuffValue.Count; j++)
            {
                Common.Util.GetTimeInfo(listBuffValue[j].m_lEndTime, out strFormatDate);

                // Drops the last two characters of the formatted end time. String.Remove throws if
                // the string is shorter than two characters.
                strFormatDate = strFormatDate.Remove(strFormatDate.Length - 2);

                strTimeInfo = string.Empty;

                string strTitle = listBuffValue[j].m_strEventTitle;

                // Only the first character is checked. A value like "#KEY" is replaced by the
                // localized string for "KEY", and any other value is shown as written.
                if (strTitle != null && strTitle.Length > 0 && strTitle.IndexOf('#', 0, 1) == 0)
                {
                    strTitle = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(strTitle.Substring(1));
                }

                string strContents = listBuffValue[j].m_strEventContents;

                if (strContents != null && strContents.Length > 0 && strContents.IndexOf('#', 0, 1) == 0)
                {
                    strContents = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(strContents.Substring(1));
                }

                strTimeInfo = strFormatDate;

                GameObject obj = NGUITools.AddChild(m_cGrid.gameObject, m_gObjOriginSlot);
                if (obj != null)
                {
                    // A clone is only activated and filled when the time string has more than one
                    // character, but it is added to m_listObjs either way so the next Init
                    // destroys it.
                    if (strTimeInfo.Length > 1)
                    {
                        obj.SetActive(true);

                        UIEventInfoSlot cSlot = obj.GetComponent<UIEventInfoSlot>();
                        if (cSlot != null)
                        {
                            if( i == (int)eEventBuffType.ATTENDANCE )
                            {
                                // The slot receives the buff's m_nCode as its attendance index.
                                // Every other type falls back to the default 0 and ignores clicks.
                                cSlot.SetInfoSlot(strTitle, strContents, strTimeInfo, listBuffValue[j].m_nCode );
                            }
                            else
                            {
                                cSlot.SetInfoSlot(strTitle, strContents, strTimeInfo);
                            }
                        }
                    }

                    m_listObjs.Add(obj);
                }
            }
        }

        // Asks the grid to lay out its children on its next update rather than right away.
        m_cGrid.repositionNow = true;

        m_gObjOriginSlot.SetActive(false);

        m_cScrollView.ResetPosition();
    }

    public override void OpenPopup()
    {
        base.OpenPopup();
        sAudioManager.getInstance().EffectSoundPlay("SOUND_EVENT_INFO_OPEN", true);
    }


    void OnClose(GameObject _gObjsender)
    {
        ClosePopup();
    }
}
