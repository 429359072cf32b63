/*
 * Loads the pause UI prefab and registers its UIInGamePause on the in-game main. In one scene,
 * chosen by name, the reset button is destroyed. The resume button then takes the back button's
 * position, and the back button is destroyed too.
 */
using System;

using UnityEngine;
using App.StaticHolders;

/// <summary>
/// Dummy타입의 AttachInGameSystem클래스.
/// </summary>
public class InGamePauseAttachDummy : InGameAttachUIParent
{
    /// <summary>
    /// 더미 오브젝트 프리팹을 불러오는 함수.
    /// </summary>
    public override void LoadPrefab()
    {
        m_strPrefabPath = StringTable.Get(133050);
        base.LoadPrefab();

        GameObject pauseUI = m_gObjPrefab;
        if (pauseUI != null)
        {
            InGameLoader.m_cInGameMain.m_cPauseUI = pauseUI.GetComponent<UIInGamePause>();
            if (Application.loadedLevelName.Equals(StringTable.Get(113423)))
            {
                GameObject _goBack = Common.Util.getFindChild(pauseUI, StringTable.Get(133182));
                GameObject _goResetBtn = Common.Util.getFindChild(pauseUI, StringTable.Get(133211));
                GameObject _goResumeBtn = Common.Util.getFindChild(pauseUI, StringTable.Get(133246));

                // The buttons change only when both the back and reset buttons were found.
                if(_goBack != null)
                    if(_goResetBtn != null)
                    {
                        GameObject.Destroy(_goResetBtn);
                        _goResumeBtn.transform.localPosition = _goBack.transform.localPosition;
                        GameObject.Destroy(_goBack);
                    }
            }
        }
    }

    /// <summary>
    /// 오브젝트 제거처리시 호출되는 콜백함수.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
}
