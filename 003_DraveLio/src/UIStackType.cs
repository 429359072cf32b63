/*
 * Shows a stack count as "x{count}", blank for counts of one or less, and can hide the label by
 * alpha without changing its text.
 */
using UnityEngine;

public class UIStackType : MonoBehaviour
{
    public UILabel       m_lblCountNum; // 갯수 

    [HideInInspector]
    public int           m_nCount;

    public void SetActiveState(bool _bActive)
    {
        m_lblCountNum.alpha = _bActive ? 1.0f : 0.0f;
    }

    public void SetCountNum(int _nCount)
    {
        m_nCount = _nCount;

        // For example, 0 or 1 gives an empty label and 5 gives "x5"; m_nCount keeps the raw value
        // either way.
        if (_nCount <= 1)
        {
            m_lblCountNum.text = string.Empty;
            return;
        }

        m_lblCountNum.text = string.Format("x{0}", _nCount);
    }

    public void OnDestroy()
    {
        Common.Util.Del(ref m_lblCountNum);
    }
}
