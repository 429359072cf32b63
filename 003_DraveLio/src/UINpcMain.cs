/*
 * Manages the NPC screen: SetList collects the menu buttons under the grid, OpenNpc and CloseNpc
 * drive the talk panel, and PlayTweenButtonPosition replays the buttons' position tween.
 * m_cMainBtnList is filled only by SetList.
 */
using UnityEngine;
using System.Collections.Generic;

public class UINpcMain : MonoBehaviour
{
    [HideInInspector]
    public List<UINpcMainBtn> m_cMainBtnList;
    public UINpcTalk m_cNpcTalk;
    public UIScrollView m_cScrollView;
    public UINpcMainBtn m_cDummy;
    public UIGrid m_cGrid;
    public TweenPosition m_twButtonPosition;

    public void SetList(int _nCount)
    {
        m_cMainBtnList = new List<UINpcMainBtn>();
       
        for (int _i = 0; _i < _nCount; ++_i)
        {            
            // Buttons are grid children named "1", "2" and so on. For _nCount 3 this looks up "1"
            // to "3" and clones m_cDummy only for names not found; higher-numbered children are
            // left as they are.
            GameObject _ObjBtn = Common.Util.getFindChild(m_cGrid.gameObject, (_i + 1).ToString());
            if( _ObjBtn == null )
            {
                _ObjBtn = NGUITools.AddChild(m_cGrid.gameObject, m_cDummy.gameObject);
                _ObjBtn.name = (_i + 1).ToString();
            }
            
            UINpcMainBtn _cBtn = _ObjBtn.GetComponent<UINpcMainBtn>();

            m_cMainBtnList.Add(_cBtn);
        }
    }

    public void SetRandomDialog(UINpcTalk.stTalk[] _sTalk)
    {
        m_cNpcTalk.InitDialog();
        // One talk is picked at random and run as the only step between InitDialog and
        // StartDialog; an empty _sTalk leaves nothing to index.
        int _nRndDialogIndex = RandomGenerator.GetIntValue(null, 0, _sTalk.Length);
        UINpcTalk.stTalkStep _stStepInfo = new UINpcTalk.stTalkStep(_sTalk[_nRndDialogIndex]);
        m_cNpcTalk.AddStepInfo(_stStepInfo);
        m_cNpcTalk.StartDialog();
    }

    /// <summary>
    /// Omitted positions arrive as Vector3.zero, since new Vector3() is the only struct default C#
    /// allows here.
    /// </summary>
    public void OpenNpc(UINpcTalk.eNpcType _eNpcType, string _strNpcName, UINpcTalk.stTalk[] _sTalk, Vector3 _vPos = new Vector3(), Vector3 _vFacePos = new Vector3(), Vector3 _vNpcTouchArea = new Vector3(), Vector3 _vEmoticonPos = new Vector3())
    {
        m_cNpcTalk.gameObject.SetActive(true);
        m_cNpcTalk.Open();
        m_cNpcTalk.SetNpcEnv(_eNpcType, _strNpcName, _sTalk, _vPos, _vFacePos, _vNpcTouchArea, _vEmoticonPos);
        m_cScrollView.ResetPosition();
    }

    public void CloseNpc()
    {
        m_cNpcTalk.ForceClose();
        // Disabling stops the tween where it is; PlayTweenButtonPosition rewinds it before playing
        // again.
        m_twButtonPosition.enabled = false;
    }

    public void PlayTweenButtonPosition()
    {
        m_twButtonPosition.ResetToBeginning();
        m_twButtonPosition.PlayForward();
    }

    public void OnDestroy()
    {
        Common.Util.Del(ref m_cNpcTalk);
        Common.Util.Del(ref m_cScrollView);
        Common.Util.Del(ref m_cDummy);
        Common.Util.Del(ref m_cGrid);
        Common.Util.Del(ref m_twButtonPosition);
        m_cMainBtnList.Clear();
        m_cMainBtnList = null;        
    }
}
