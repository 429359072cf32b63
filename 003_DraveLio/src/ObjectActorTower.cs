/*
 * A defense-mode tower actor has health but no actions. InitDefenseObject builds its stats, state
 * machine and HP bar and caches the defense main. SetLeftState swaps the child images that show
 * how much of the tower is left, and Update only runs the global cooldown.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 
/// Tower 몬스터의 속성을 갖는 Actor 클래스
/// 
/// </summary>
public class ObjectActorTower : ObjectActor
{
	public enum eTowerLeftState
	{
		NONE = -1,
		FULL = 0,
		HALF = 1,
		EMPTY = 2
	}

	List<Transform> m_trLeftStateObjectList;
	eTowerLeftState m_eLeftState = eTowerLeftState.NONE;

	InGameMainDefense m_cMain;

	public void InitDefenseObject(bool _bAlly, float _fHP)
	{
		if (m_trLeftStateObjectList == null)
		{
			m_trLeftStateObjectList = new List<Transform>();

			// Children are added in Full, Harf, None order and only when found, so list index
			// matches the eTowerLeftState value only if all three exist.
			Transform temp = transform.FindChild("img_Tower_Full");

			if (temp != null)
				m_trLeftStateObjectList.Add(temp);

			temp = transform.FindChild("img_Tower_Harf");
			if (temp != null)
				m_trLeftStateObjectList.Add(temp);

			temp = transform.FindChild("img_Tower_None");
			if (temp != null)
				m_trLeftStateObjectList.Add(temp);
		}

		m_cCharInfo = new CharacterBase();

		m_bIsAlly = _bAlly;
		m_cAbillityInfo.m_fTotalHealthPoint = _fHP;

		m_cAbillityInfo.setStatValue(ITEMTYPE.eOPTION.HEALTH_POINT, _fHP);
		m_cAbillityInfo.setStatValue(ITEMTYPE.eOPTION.ATTACK_DISTANCE, 1.0f);

		refreshTotalAbillity(true);

		// 타워는 타워 타입을 갖자~
		m_eHeroType = eACTOR_INGAME_TYPE.TOWER;

		bool bInit = this.init();

		m_cStateMachine.SetState(COMMONTYPE.eSTATE.IDLE, "");

		m_bIsKnockBackAble = false;

		SetHpBarTransform();
		CreateHP_Plane(true);

		m_cCharInfo.m_eAttr = eELEMENTTYPE.Normal;

		// 메인 받아서 HP 갱신
		if (m_cMain == null)
		{
			m_cMain = InGameLoader.m_cInGameMain as InGameMainDefense;

			// An enemy tower stores its starting HP on the defense main.
			if (!_bAlly)
				m_cMain.m_fEnemyTowerPrevHP = _fHP;
		}

		// AI 타워는 체력만, 행동 구현하지 않음
	}

	public bool SetLeftState(eTowerLeftState _eType)
	{
		if (m_trLeftStateObjectList == null)
			return false;

		if (m_eLeftState == _eType)
			return false;

		for (int i = 0; i < m_trLeftStateObjectList.Count; i++)
			m_trLeftStateObjectList[i].gameObject.SetActive(i == (int)_eType ? true : false);

		m_eLeftState = _eType;

		return true;
	}

	void Update()
	{
		GlobalCoolUpdate();
	}
}
