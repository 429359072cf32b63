using UnityEngine;
using System.Collections;

/// <summary>
/// Scene-level entry point that forwards loading calls to m_cLoading. Each call is skipped while
/// m_cLoading is unassigned.
/// </summary>
public class LoadingInstance : SingletonTemplate<LoadingInstance> {
	/// <summary>Loading-bar percents of the steps of entering a battle.</summary>
	public enum eProgressPercent {
		DM_InGameMainBaseStartGame = 90,
	}


    public UILoading m_cLoading;

    void Awake()
    {
        m_pInstance = this;
        m_gObj      = gameObject;
    }

    public void Init(params object[] _arglist)
    {
        if(m_cLoading != null)
        {
            m_cLoading.InitLoading();
        }

        // The next LOGIN step runs even without m_cLoading, so the login sequence is never held up
        // here.
        InOrderDelegateManager.Instance.CallNext(eInOrderType.LOGIN);
    }

    // Loading/LogIn/Lobby/Adventure 에 따른 Position 변경
    public void ApplyPosition()
    {
        Transform tmpParent = transform.parent;
        
        if(SceneManager.Instance.CUR_SCENE == "03_Login" || SceneManager.Instance.CUR_SCENE == "04_Scenes")
        {
            if(tmpParent != null)
            {
                // On the login scenes the parent moves to x=30. The UI camera then recentres on
                // this object, keeping its own z, and chat follows. Every other scene puts the
                // parent and chat back at the origin.
                tmpParent.position = new Vector3(30, 0, 0);
                UICamera.mainCamera.transform.position = new Vector3( transform.position.x, transform.position.y, UICamera.mainCamera.transform.position.z);

                // ChatManager update
                if(ChatManager.Instance != null)
                  ChatManager.Instance.MovePosition(tmpParent.position);
              
            }
        }
        else
        {
            // Login 화면 이 아니면 위치 초기화 시킨다.
            if(tmpParent != null)
            {
                tmpParent.position = Vector3.zero;
            }

            // ChatManager update
            if(ChatManager.Instance != null)
                    ChatManager.Instance.MovePosition(Vector3.zero);
        }

    }

    public void StartLoading(params eLoadingType[] _arrType)
    {
        // Tutorial positions are refreshed before any loading part is shown.
        if(TutorialManager.Instance != null)
            TutorialManager.Instance.ApplyPosition();     

        if(m_cLoading != null)
        {
            m_cLoading.StartLoading(_arrType);
        }
    }

    public void EndLoading(params eLoadingType[] _arrType)
    {
        if(m_cLoading != null)
        {
            m_cLoading.EndLoading(_arrType);
        }
    }

    /// <summary>
    /// _arrType is ignored; every loading part is hidden.
    /// </summary>
    public void AllEndLoading(params eLoadingType[] _arrType)
    {
        if(m_cLoading != null)
        {
            m_cLoading.AllLoadingUIHide();
        }
    }

    // Spinner requests by key (or without one): the centre spinner stays up while any is open.
    private readonly System.Collections.Generic.HashSet<string> m_setLoadingKey = new System.Collections.Generic.HashSet<string>();

    /// <summary>
    /// Shows the centre spinner for the key; _strKey may name the request or its image.
    /// </summary>
    public void StartLoading(string _strKey)
    {
        m_setLoadingKey.Add(_strKey ?? string.Empty);
        StartLoading(eLoadingType.LT_CENTER_ROUND);
    }

    /// <summary>
    /// Hides the centre spinner once no key is left open.
    /// </summary>
    public void EndLoading(string _strKey)
    {
        m_setLoadingKey.Remove(_strKey ?? string.Empty);
        if (m_setLoadingKey.Count == 0)
            EndLoading(eLoadingType.LT_CENTER_ROUND);
    }

    /// <summary>
    /// The centre spinner, with the game tip when _bShowTip is set.
    /// </summary>
    public void StartLoading(bool _bShowTip)
    {
        if (_bShowTip)
            StartLoading(eLoadingType.LT_CENTER_ROUND, eLoadingType.LT_GAMETIP);
        else
            StartLoading(eLoadingType.LT_CENTER_ROUND);
    }

    public void EndLoading(bool _bShowTip)
    {
        if (_bShowTip)
            EndLoading(eLoadingType.LT_CENTER_ROUND, eLoadingType.LT_GAMETIP);
        else
            EndLoading(eLoadingType.LT_CENTER_ROUND);
    }

    public void EndLoading(int _nType)
    {
        EndLoading((eLoadingType)_nType);
    }

    /// <summary>
    /// Hides every loading part and forgets the open keys.
    /// </summary>
    public void AllEndLoading(bool _bKeepKeys)
    {
        if (_bKeepKeys == false)
            m_setLoadingKey.Clear();
        AllEndLoading();
    }

    public void InitLoading()
    {
        if(m_cLoading != null)
        {
            m_cLoading.InitLoading();
        }
    }

	public void SetProgress(int _nPercent)
    {
        if(m_cLoading != null)
        {
            m_cLoading.SetProgress(_nPercent);
        }
    }


    /// <summary>
    /// Coroutine that yields one frame at a time until the scene manager reports done. It never
    /// finishes while IsDone stays false.
    /// </summary>
    public IEnumerator waitForEnd()
    {
        while(!SceneManager.Instance.IsDone)
        {
            yield return null;
        }

    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }
}
