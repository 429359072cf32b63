/*
 * Copies tween components onto this object once. Init loads a template prefab and asks its
 * TweenManager to copy one tweener per listed type onto this GameObject. It keeps the copies that
 * succeed and destroys the template. GetTweener then returns a copy by its position.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;

public class TweenCopyObject : MonoBehaviour 
{
    public eTWEEN_TYPE[] m_arrTweenType;

    private List<UITweener> m_listTweener;

    private bool m_bInit;
    
    public void Init()
    {
        // Init finishes only once, but an early return before the flag is set lets a later call
        // retry.
        if(m_bInit)
            return;

        if (m_arrTweenType == null)
            return;

        if (m_arrTweenType.Length <= 0)
            return;

        GameObject tempGameObj = Common.Util.LoadGameObject(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_OBJECT, null, "Popup_Common/" + MultiTypeBaseListManager<ResourceManager>.getInstance().getValue(6, "Tween"), "Popup_Common/Tween", true);

        if (tempGameObj == null)
            return;

        TweenManager _Ins = tempGameObj.GetComponent<TweenManager>();

        if (_Ins == null)
        {
            GameObject.Destroy(tempGameObj);
            return;
        }

        if (m_listTweener == null)
            m_listTweener = new List<UITweener>();

        // Failed copies are skipped, so list positions can differ from positions in
        // m_arrTweenType.
        for (int i = 0; i < m_arrTweenType.Length; i++)
        {
            UITweener _tweener = _Ins.CopyTweenComponent(m_arrTweenType[i], this.gameObject);

            if (_tweener != null)
                m_listTweener.Add(_tweener);
        }

        m_bInit = true;
        GameObject.Destroy(tempGameObj);
    }

    /// <summary>
    /// This takes a list position, not an eTWEEN_TYPE.
    /// </summary>
    public UITweener GetTweener(int _nTypeIdx)
    {
        if (m_listTweener == null || 0 > _nTypeIdx || m_listTweener.Count <= _nTypeIdx)
            return null;

        return m_listTweener[_nTypeIdx];
    }
}
