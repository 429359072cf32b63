using UnityEngine;
using App.StaticHolders;

/// <summary>
/// Dummy타입의 AttachInGameSystem클래스.
/// </summary>
public class InGameTeamSkillUIAttachDummy : InGameAttachUIParent
{
    /// <summary>
    /// 더미 오브젝트 프리팹을 불러오는 함수.
    /// </summary>
    public override void LoadPrefab()
    {
        // Skipped when the team skill UI is not in use, which leaves m_cTeamSkillDirection unset.
        if (!SingletonTemplate<GlobalGameObject>.Instance.IsUse(eINGAME_ELEMENTS.TEAMSKILL_UI))
            return;

        m_strPrefabPath = StringTable.Get(133546);
        base.LoadPrefab();        

        // A new TeamSkillDirectionMachine is added to the loaded prefab and published on the main.
        InGameLoader.m_cInGameMain.m_cTeamSkillDirection = m_gObjPrefab.AddComponent<TeamSkillDirectionMachine>();

        // 웨이브팻말 포지션 연출 추가.        
        TweenPosition tweenPosition = m_gObjPrefab.GetComponent<TweenPosition>();
        // The prefab's TweenPosition joins the main's wave tween only when one exists.
        if(tweenPosition != null)
            InGameLoader.m_cInGameMain.m_cWaveTweenPosition.AddTweenPos(tweenPosition);
    }

    /// <summary>
    /// 오브젝트 제거처리시 호출되는 콜백함수.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
}
