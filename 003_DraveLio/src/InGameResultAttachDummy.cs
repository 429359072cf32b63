using UnityEngine;
using App.StaticHolders;

/// <summary>
/// Dummy타입의 AttachInGameSystem클래스.
/// </summary>
public class InGameResultAttachDummy : InGameAttachUIParent
{
    /// <summary>
    /// 더미 오브젝트 프리팹을 불러오는 함수.
    /// </summary>
    public override void LoadPrefab()
    {
        m_strPrefabPath = StringTable.Get(133277);
        base.LoadPrefab();

        // If the prefab failed to load, m_cResultUI keeps its previous value.
        if (m_gObjPrefab != null)
        {
            InGameLoader.m_cInGameMain.m_cResultUI = m_gObjPrefab.GetComponent<UIInGameResult>();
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
