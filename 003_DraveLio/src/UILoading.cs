/*
 * Holds the loading UI parts and shows or hides them by eLoadingType. InitLoading builds the
 * type-to-part map once, then inits and hides every mapped part. StartLoading and EndLoading
 * toggle the listed types and set IsLoading, while AllLoadingUIHide hides every mapped part at
 * once. Only the progress bar, centre round, image cut, 3D character and unit animation are in the
 * map, so any other type passed in is skipped.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;

public class UILoading : MonoBehaviour {

    bool m_bLoading;

    /// <summary>
    /// Set true by any StartLoading with a non-null array, and false by any EndLoading or
    /// AllLoadingUIHide, whichever types remain shown.
    /// </summary>
    public bool IsLoading
    {
        get { return m_bLoading; }
    }

    Dictionary<eLoadingType, UILoadingBase> m_dicLoading;

    // Loading Types
    public UILoadingProgressBar m_cProgressBar;
    public UILoadingCenterRound m_cCenterRound;
    public UILoadingImageCut m_cUILoadingImageCut;
    public UILoadingUnitAnimation m_cUnitAnimation;

    public UILoadingTextureBG m_cTextureBG;
    public UILoading3DHero m_c3dHero;
    public UILoadingGameTip m_cGameTip;

    public UILoadingBaseType_1 m_cBaseType_1;

    public GameObject m_gObj3DCam;

    void Awake()
    {
        InitLoading();
    }

    public void InitLoading()
    {
        m_bLoading = false;

        // The map is built once; later calls, such as from LoadingInstance.Init, only re-init and
        // hide the parts.
        if(m_dicLoading == null)
        {
            m_dicLoading = new Dictionary<eLoadingType, UILoadingBase>();
            m_dicLoading.Add(eLoadingType.LT_PROGRESS_ASYNC,        m_cProgressBar);
            m_dicLoading.Add(eLoadingType.LT_CENTER_ROUND,          m_cCenterRound);
            m_dicLoading.Add(eLoadingType.LT_IMAGE_CUT,             m_cUILoadingImageCut);
            m_dicLoading.Add(eLoadingType.LT_3D_CHARACTER,          m_c3dHero);
            m_dicLoading.Add(eLoadingType.LT_UNIT_ANIMATION,        m_cUnitAnimation);
        }

        // 전체 항목 초기화 및 숨김 처리.
        foreach(KeyValuePair<eLoadingType, UILoadingBase> item in m_dicLoading )
        {
            // Each mapped field must be assigned in the Inspector, since Init and SetShow are
            // called on it without a null check.
            item.Value.Init();
            item.Value.SetShow(false);
        }
    }

    // 시작 함수.
    public void StartLoading(params eLoadingType[] _arrLoadingType)
    {
        // A null array leaves IsLoading unchanged.
        if(_arrLoadingType == null)
        {
            return;
        }

        m_bLoading = true;

        for (int i = 0; i < _arrLoadingType.Length; i++ )
        {
            // LoadingType 항목에서 찾아서 있으면 Show 처리.
            if(m_dicLoading.ContainsKey(_arrLoadingType[i]))
            {
                m_dicLoading[_arrLoadingType[i]].SetShow(true);
            }
        }
    }

    // 종료 함수.
    public void EndLoading(params eLoadingType[] _arrLoadingType)
    {
        if(_arrLoadingType == null)
        {
            return;
        }

        for (int i = 0; i < _arrLoadingType.Length; i++ )
        {
            // LoadingType 항목에서 찾아서 있으면 Hide 처리.
            if(m_dicLoading.ContainsKey(_arrLoadingType[i]))
            {
                m_dicLoading[_arrLoadingType[i]].SetShow(false);
            }
        }

        // Cleared even when other types are still shown.
        m_bLoading = false;
    }


    // 강제 모든 로딩 끄기.
    public void AllLoadingUIHide()
    {
        foreach(KeyValuePair<eLoadingType, UILoadingBase> item in m_dicLoading )
        {
            item.Value.SetShow(false);
        }

        m_bLoading = false;
    }



    // 프로그래스 바를 조절하는 함수.
    public void SetProgress(int _nPercent)
    {
        // Goes straight to the progress bar, whether or not it is shown.
        m_cProgressBar.SetPercent(_nPercent);
    }

    public void ShowLoadingText(string _str)
    {
        m_cUnitAnimation.ShowLoadingText(_str);
    }

    public void OnDestroy()
    {
        Util.Del<UILoadingProgressBar>(ref m_cProgressBar);
        Util.Del<UILoadingCenterRound>(ref m_cCenterRound);
        Util.Del<UILoadingImageCut>(ref m_cUILoadingImageCut);

        Util.Del<UILoadingTextureBG>(ref m_cTextureBG);
        Util.Del<UILoading3DHero>(ref m_c3dHero);
        Util.Del<UILoadingGameTip>(ref m_cGameTip);
        Util.Del<UILoadingBaseType_1>(ref m_cBaseType_1);

        Util.Del<GameObject>(ref m_gObj3DCam);
                
        if(m_dicLoading != null)
        {
            // Clearing the map drops its references to the loading parts.
            m_dicLoading.Clear();
            m_dicLoading = null;
        }
    }
}
