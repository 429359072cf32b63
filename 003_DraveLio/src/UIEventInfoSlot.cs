/*
 * One row in the event list. SetInfoSlot fills the three labels and stores an attendance index.
 * When the row is clicked and that index is non-zero, a sound plays and the main lobby opens the
 * event attendance popup for that index.
 */
using UnityEngine;

public class UIEventInfoSlot : MonoBehaviour 
{
    public UILabel m_lblTitle;
    public UILabel m_lblDesc;
    public UILabel m_lblRemainTime;

    /// <summary>
    /// Zero, the default, marks a row that ignores clicks; only attendance rows get a non-zero
    /// code.
    /// </summary>
    private int m_nAttendanceIndex;

    public void SetInfoSlot(string _strTitle, string _strContents, string _strRemainTime, int _nAttendanceIndex = 0)
    {
        m_nAttendanceIndex = _nAttendanceIndex;
        m_lblTitle.text = _strTitle;
        m_lblDesc.text = _strContents;
        m_lblRemainTime.text = _strRemainTime;
    }

    void OnClick()
    {
        if (m_nAttendanceIndex != 0)
        {
            sAudioManager.getInstance().EffectSoundPlay("SOUND_EVENT_SLOT_CLICK", true);
            UIMainLobby uiMainLobby = UI_Manager.Instance.GetUI_Script<UIMainLobby>(eUI_InstanceType.EUI_MAIN_LOBBY);
            if (uiMainLobby)
            {
                uiMainLobby.ShowAttendancePopupByType(eAttendanceType.EVENT, m_nAttendanceIndex);
            }
        }
    }

}
