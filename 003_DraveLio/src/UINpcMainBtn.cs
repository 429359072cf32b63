/*
 * Sets up one NPC menu button. SetBtn activates it, fills its UIOneButtonInstance with the event
 * target, event name and index, sets the icon sprite, and takes the label text from StringsManager
 * by key. The SetNewMark overloads show or hide the badge; the bool overload leaves the count
 * empty.
 */
using UnityEngine;

public class UINpcMainBtn : MonoBehaviour
{
    public UIOneButtonInstance m_btnInstance;
    public UISprite m_sprIcon;
    public UILabel m_label;
    public GameObject m_gObjNew;
    public UILabel m_lblNewCount;

    public void SetBtn(GameObject _gObjTarget, string _strEvent, int _nBtnIndex, string _strSpriteName, string _strLabel)
    {
        gameObject.SetActive(true);
        m_btnInstance.m_gObjEventTarget = _gObjTarget;
        m_btnInstance.m_strEvent = _strEvent;
        m_btnInstance.m_nBtnIndex = _nBtnIndex;
        m_sprIcon.spriteName = _strSpriteName;
        m_label.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(_strLabel);
    }

    public void SetNewMark(bool _bActive)
    {
        m_gObjNew.SetActive(_bActive);
        m_lblNewCount.text = string.Empty;
    }

    public void SetNewMark(int _nCount)
    {
        m_gObjNew.SetActive(_nCount > 0);
        // Counts above 9 show "N", 5 shows "5", and 0 or below hides the badge.
        m_lblNewCount.text = (_nCount > 9) ? "N" : _nCount.ToString();
    }

    public void OnDestroy()
    {
        Common.Util.Del(ref m_btnInstance);
        Common.Util.Del(ref m_sprIcon);
        Common.Util.Del(ref m_label);
        Common.Util.Del(ref m_gObjNew);
    }
}
