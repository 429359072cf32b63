using UnityEngine;
using System.Collections.Generic;

/// @ingroup Structs
/// 디펜스 모드 스테이지 정보
public class DefenceStageInfo{
	/// 스테이지 고유 번호(=1~8)
	public int m_nUID;
	/// 제한 시간(분 단위)
	public short m_shLimitTime;
	/// 성채 체력 값
	public int m_nObjectHP;
	/// 영웅 레벨 제한 값(이 레벨 보다 낮은 영웅들만 선택 가능)
	public short m_shLimitLevel;
	/// 기본 보상 값(보유골드 단위)
	public int m_nBasicReward;
	/// 스테이지 클리어 기준 타격 수치(방어한 시간으로 변경됨.)
	public int m_nDamageValue;
	/// 스테이지 클리어 기준 타격 수치시 받는 보상 값(보유골드 단위)
	public int m_nDamageReward;
	/// 재 생산(젠) 그룹 번호 리스트
	public List<int> m_nRespawnGroupUIDList;
	/// 일정 시간 제한 보상 획득 수
	public int m_nLimitRewardCount;
	/// 배경 리소스 키
	public string m_strResKeyBG;
	/// 배경음악
	public string m_strResKeyBGM;
	/// 디펜스 대상 물리 방어력
	public float m_fPhysicalDefence;
	/// 디펜스 대상 마법 방어력
	public float m_fMagicDefence;
}
/// @ingroup Structs
/// 몬스터 젠(재 생산) 정보
public class DefenceRespawnInfo{
	/// 그룹 번호 튜플
	public int m_nUID;
	/// 젠 그룹 시작 시간(=0~180)
	public short m_shStartTime;
	/// 젠 그룹 종료 시간(=0~180)
	public short m_shEndTime;
	/// 젠 그룹 발생 간격 시간
	public short m_shIntervalTime;
	/// 상세 몬스터 리스트
	public List<int> m_nMonsterUIDList;
}
