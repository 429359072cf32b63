/*
 * Routes tab clicks in the post window to its UIPost root and updates each tab's new-mail badge. A
 * clicked tab's button index is cast straight to ePostType and passed to TabUpdate, so button
 * indexes must match the enum values. The badge is a child named "NewMark", and its count label is
 * a child named "New_Xqty" under it.
 */
using UnityEngine;

public class UIPostTab : MonoBehaviour
{
    public UIImageTabButtonInstance[]   m_lTabs;
    public UIPost                       m_cRoot;

    public void OnTabClicked(GameObject _gObjSender)
    {
        UIImageTabButtonInstance cButton = _gObjSender.GetComponent<UIImageTabButtonInstance>();
        if( null != cButton )
        {
            ePostType eType = (ePostType)cButton.m_nBtnIdx;
            if (null != m_cRoot)
            {
                m_cRoot.TabUpdate(eType);
            }
        }
    }

    /// <summary>
    /// Returns null when the tab array is missing or the index is past its end.
    /// </summary>
    public GameObject GetButton(int _nIndex)
    {
        if (null != m_lTabs && m_lTabs.Length > _nIndex)
        {
            return m_lTabs[_nIndex].gameObject;
        }
        return null;
    }

    public void ActiveNewMark(int _nIdx, bool _bActive)
    {
        // Shows or hides the badge and blanks its count label.
        if (m_lTabs.Length > _nIdx)
        {
            Transform cTmpTrans = m_lTabs[_nIdx].transform.FindChild("NewMark");
            if (null != cTmpTrans)
            {
                cTmpTrans.gameObject.SetActive(_bActive);
            }

            cTmpTrans = (null != cTmpTrans) ? cTmpTrans.FindChild("New_Xqty") : null;
            if (null != cTmpTrans)
            {
                UILabel lblXqty = cTmpTrans.GetComponent<UILabel>();
                lblXqty.text = string.Empty;
            }
        }
    }

    public void ActiveNewMarkCount(int _nIdx, int _nCount)
    {
        if (m_lTabs.Length > _nIdx)
        {
            Transform cTmpTrans = m_lTabs[_nIdx].transform.FindChild("NewMark");
            if (null != cTmpTrans)
            {
                cTmpTrans.gameObject.SetActive(0 < _nCount);
            }

            cTmpTrans = (null != cTmpTrans) ? cTmpTrans.FindChild("New_Xqty") : null;
            if (null != cTmpTrans)
            {
                UILabel lblXqty = cTmpTrans.GetComponent<UILabel>();
                // Counts above nine read "X9+" and others show the bare number, so 12 gives "X9+"
                // and 3 gives "3"; a count of zero also hides the badge above.
                lblXqty.text = (9 < _nCount) ? "X9+" : "" + _nCount;
            }
        }
    }

    public void OnDestroy()
    {
        Common.Util.Del<UIImageTabButtonInstance>(ref m_lTabs);
        Common.Util.Del<UIPost>(ref m_cRoot);
    }
}
