/*
 * Shows the 3D loading scene, choosing the arena view in PVP game mode and the normal
 * random-character view otherwise. SetShow(false) resets the PVP and arena parts and hides both
 * views, so the next show starts fresh.
 */
using UnityEngine;
using Common;

public class UILoading3DHero : UILoadingBase
{
    public GameObject m_gObj3DCam;

    public UILoading3DHero_Normal m_cNormal;
    public UILoading3DHero_PVP m_cPVP;
    public UILoadingArena m_cArena;

    public override void Init()
    {
        m_cPVP.Init();
        m_cArena.Reset();
    }

    public override void SetShow(bool _bShow)
    {
        if(_bShow)
        {
            if(GlobalVariables.g_eGameMode == eGAMEMODE.PVP)
            {
                // In PVP only the arena object is activated; its content comes from
                // StartPVPLoading and StartPVPCharacterTalk.
                m_cArena.gameObject.SetActive(_bShow);
            }
            else
            {
                m_cNormal.gameObject.SetActive(_bShow);           
                // Showing the normal view loads a new random character each time.
                m_cNormal.SetShow(_bShow);
            }   
        }
        else
        {
            m_cPVP.Reset();
            m_cArena.Reset();
            m_cNormal.gameObject.SetActive(_bShow);        
            m_cNormal.SetShow(_bShow);
            m_cArena.gameObject.SetActive(_bShow);
        }

       

        
        
    }

    public void StartPVPLoading()
    {
        m_cArena.SetInfo();
    }

    public void StartPVPCharacterTalk()
    {
        m_cArena.SetVSTalk();
    }


    public override void OnDestroy()
    {
        Util.Del<GameObject>(ref m_gObj3DCam);
        Util.Del<UILoading3DHero_Normal>(ref m_cNormal);
    }

}
