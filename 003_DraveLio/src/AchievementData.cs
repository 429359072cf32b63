/*
 * Holds one achievement, challenge or daily-mission record: its identity and chaining UIDs, unlock
 * level, completion condition, reward, and the player's progress flags. AchievementListSlot reads
 * these fields to draw a row and sends m_nUID when claiming a reward. Copy assigns every instance
 * field from another record, and the defaults are UNKNOWN enums, zeros, -1 and empty strings.
 */
using UnityEngine;


public class AchievementData
{
	//Public : - Script -----------------------------
	public static int						NUM_OF_RES_PATH;
	public static int						IDX_ICON_ATLAS;
	public static int						IDX_ICON_SPRITE;

	/// <summary>
	/// This is progress toward m_nConditionCount; the list slot shows it as count/condition and
	/// scales its progress bar by that ratio.
	/// </summary>
	public	int								m_nCount						= 0;
	/// <summary>
	/// The list slot also sends this value as the key of its reward request.
	/// </summary>
	public  int								m_nUID							= 0;			//! 도전과제 / 데일리 UID (판단기준)
	public	eACHIEVEMENT_TYPE				m_eType							= eACHIEVEMENT_TYPE.UNKNOWN;
	public	int								m_nLimitAccountLv				= 0;			//! 계정 필요 레벨
	public	int								m_nNextAchieveUID				= 0;			//? 다음 도전과제
	public	int								m_nPreAchieveUID				= 0;			//? 이전 도전과제
	public	string							m_strName						= string.Empty;	//! 도전과제 명칭
	public	string							m_strContents					= string.Empty;	//! 도전과제 내용
	public	string							m_strConditionType				= string.Empty;	//트리거
	public	int								m_nSubConditionType				= -1;			//upperID
	public	int								m_nConditionCount				= 0;			//! 도전과제 완료조건 카운트
	public	COMMONTYPE.eREWARDTYPE			m_eRewardType					= COMMONTYPE.eREWARDTYPE.UNKNOWN;	//! 도전과제 보상타입 (캐쉬, 코인)
	public	int								m_nRewardCode					= 0;			//보상 코드
	public	int								m_nRewardCount					= 0;			//보상 개수
	public	bool							m_bIsEnable						= false;		//! 활성화
	public	eACHIEVEMENT_TUTORIAL_LINK_TYPE	m_eAchieve_Tutorial_LinkType	= eACHIEVEMENT_TUTORIAL_LINK_TYPE.NONE;	//! 튜토리얼 연계타입
	public	string							m_strMarketAchieveId			= string.Empty;	//마켓 업적 ID

	/// <summary>
	/// The list slot treats a record as collected when either flag is true; completed hides the
	/// receive button, and reward-enabled lights the row and enables the button.
	/// </summary>
	public	bool							m_bIsRewardEnable				= false;		//! 보상가능여부
	public	bool							m_bIsCompleted					= false;		//! 완료여부
	/// <summary>
	/// It has two entries; the list slot passes index 0 as the atlas path and index 1 as the sprite
	/// name.
	/// </summary>
	public	string[]						m_arrIconPath					= new string[2];

	//Functions: - C.Functions-----------------------------
	public AchievementData()
	{
	
	}

	//_cAchievementData: 복사할 데이터
	//DB정보 복사
	public	void Copy(AchievementData _cAchievementData)
	{
		// All twenty instance fields are assigned one by one, and the static fields are left
		// alone.
		this.m_nCount					= _cAchievementData.m_nCount;
		this.m_nUID						= _cAchievementData.m_nUID;
		this.m_eType					= _cAchievementData.m_eType;
		this.m_nLimitAccountLv			= _cAchievementData.m_nLimitAccountLv;
		this.m_nNextAchieveUID			= _cAchievementData.m_nNextAchieveUID;
		this.m_nPreAchieveUID			= _cAchievementData.m_nPreAchieveUID;
		this.m_strName					= _cAchievementData.m_strName;
		this.m_strContents				= _cAchievementData.m_strContents;
		this.m_strConditionType			= _cAchievementData.m_strConditionType;
		this.m_nSubConditionType		= _cAchievementData.m_nSubConditionType;
		this.m_nConditionCount			= _cAchievementData.m_nConditionCount;
		this.m_eRewardType				= _cAchievementData.m_eRewardType;
		this.m_nRewardCode				= _cAchievementData.m_nRewardCode;
		this.m_nRewardCount				= _cAchievementData.m_nRewardCount;
		this.m_bIsEnable				= _cAchievementData.m_bIsEnable;
		this.m_eAchieve_Tutorial_LinkType = _cAchievementData.m_eAchieve_Tutorial_LinkType;
		this.m_strMarketAchieveId		= _cAchievementData.m_strMarketAchieveId;

		this.m_bIsRewardEnable			= _cAchievementData.m_bIsRewardEnable;
		this.m_bIsCompleted				= _cAchievementData.m_bIsCompleted;
		// Only the array reference is assigned, so both records then share one array and an
		// element changed through either shows in both.
		this.m_arrIconPath				= _cAchievementData.m_arrIconPath;
	}

	public void OnDestroy()
	{

	}
}
