using System.Collections.Generic;

/// <summary>
/// Hero-unlock event tied to a chapter, stage and wave. Every int starts at -1, meaning unset.
/// </summary>
public class HeroGetInfo
{
	public enum eDialogType
	{
		NONE = 0,
		BUBBLE_SPEECH,	// 말풍선
		DIALOG,			// 대화
	}
	int m_nUID;
	int m_nGroupID;
	int m_nChapter;	// 챕터
	int m_nStage;	// 스테이지
	int	m_nWave;	// 웨이브
	eDialogType m_eDialogType;
	int m_nDialogGroupID;	//m_eDialogType 이 DIALOG 일 경우 Helptooltip 의 그룹 ID, m_eDialogType 이 BUBBLE_SPEECH 일 경우 GAME.TB_BUBBLE_SPEECH 의 노드 인덱스
	int m_nGetHero;
	List< int > m_lMonters;	// 모든 몬스터를 잡아야만 이벤트가 발생한다.

	public HeroGetInfo()
	{
		m_nUID = -1;
		m_nGroupID = -1;
		m_nChapter = -1;
		m_nStage = -1;
		m_nWave = -1;
		m_eDialogType = eDialogType.NONE;
		m_nDialogGroupID = -1;
		m_nGetHero = -1;
		m_lMonters = new List<int>();
	}

	public int UID { get{ return m_nUID; } set{ m_nUID = value; } }

	public int GROUP_ID { get{ return m_nGroupID; } set{ m_nGroupID = value; } }

	public int CHAPTER { get{ return m_nChapter; } set{ m_nChapter = value; } }

	public int STAGE_COUNT { get{ return m_nStage; } set{ m_nStage = value; } }

	public int WAVE { get{ return m_nWave; } set { m_nWave = value; } }

	// 대화 타입
	public eDialogType DIALOG_TYPE { get{ return m_eDialogType; } set{ m_eDialogType = value; } }

	// DIALOG_TYPE 가 NONE 이면 -1
	// DIALOG_TYPE 가 DIALOG 이면 Helptooltip 의 그룹 ID
	// DIALOG_TYPE 가 BUBBLE_SPEECH 이면 GAME.TB_BUBBLE_SPEECH 의 USE_UID
	public int DIALOG_GROUP_ID { get{ return m_nDialogGroupID; } set{ m_nDialogGroupID = value; } }

	// 획득 항목
	public int GET_HERO { get{ return m_nGetHero; } set{ m_nGetHero = value; } }

	// 몬스터 세팅
	public void AddMonster( int _nUID )
	{
		// UIDs of 0 or below are skipped. Duplicates are kept.
		if( 0 >= _nUID )
		{
			return;
		}	

		m_lMonters.Add( _nUID );
	}

	// 몬스터 리스트 반환
	public List< int > GetMonsters()
	{
		// Returns the live list, so changes made by the caller alter this event.
		return m_lMonters;
	}
}
