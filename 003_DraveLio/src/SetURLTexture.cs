/*
 * Downloads an image by URL through NetManager and passes it, with the name given to GetTexture,
 * to the handlers on m_cBaseDelegate. The response callback then destroys this component, so each
 * instance serves one request.
 */
using System;
using UnityEngine;

public class SetURLTexture : MonoBehaviour
{
    public BaseDelegate m_cBaseDelegate;

    public string m_strName;

    void Awake()
    {
        // Handlers must be attached after Awake, since this line replaces the delegate.
        m_cBaseDelegate = new BaseDelegate();
    }

    public void GetTexture(string name, string _url)
    {
        m_strName = name;
        NetManager.Instance.addRequest(NetManager.eMETHODTYPE.GET, _url, null, null, recvTextureInfo);
        NetManager.Instance.start(NetManager.eNETSYNCTYPE.SYNCHRONOUS);
    }

    private void recvTextureInfo(NetManager.RequestInfo _cInfo)
    {
        try
        {
            m_cBaseDelegate.executionDelegate(m_strName, _cInfo.getWWW.texture);
        }
        catch (FormatException _e)
        {
            Debug.Log(_e.ToString());
        }

        Destroy(this);
    }

    public void OnDestroy()
    {
        Common.Util.Del(ref m_cBaseDelegate);
        Common.Util.Del(ref m_strName);
    }
}
