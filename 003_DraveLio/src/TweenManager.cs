/*
 * Holds template tweeners indexed by eTWEEN_TYPE and copies the one for a type onto another
 * GameObject, or returns null when out of range.
 */
using UnityEngine;
using Common;

public class TweenManager : MonoBehaviour {

    public UITweener[] m_arrTweener;
    
    public UITweener CopyTweenComponent(eTWEEN_TYPE _eType, GameObject _obj)
    {
        if (_eType < 0 || m_arrTweener.Length <= (int)_eType)
            return null;

        UITweener _Ins = Util.CopyComponent(m_arrTweener[(int)_eType], ref _obj) as UITweener;

        return _Ins;
    }

}
