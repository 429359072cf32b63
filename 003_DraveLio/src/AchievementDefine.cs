/// <summary>
/// UNKNOWN is 0 and is the default. ALL is 6, one past the last real type.
/// </summary>
public enum eACHIEVEMENT_TYPE
{
	UNKNOWN = 0,
	DAILY_MISSION = 1,  //데일리 미션
	CHALLENGE_ASSIGNMENT = 2,   // 도전 과제
	ACHIEVEMENT = 3,    // 업적
	STAR_GAIN_ACHIEVEMENT = 4,  // 별획득 업적(2012.07.17 추가됨)
	ORDEAL_SEA = 5,  //모험의바다
	ALL = 6
}

/// <summary>
/// No member has an explicit number, so each value comes from its position: UNKOWN is 0, ACCOUNT is
/// 1 and ARENA is 36. Inserting or reordering a member renumbers every member after it, which
/// breaks any value stored or sent as an int. New keys belong at the end.
/// </summary>
public enum eAchieveKeyType
{     
	UNKOWN,   
	
	ACCOUNT,   //내부사용
	
	COUNT_ACCOUNT,   //계정레벨달성횟수
							
	CLEAR_NORM_CHAPTER,    //노말 챕터 클리어한 숫자
	
	COUNT_CLEAR_NORM_CHAPTER,   //노말 챕터 스테이지에서 클리어횟수
	
	COUNT_FAIL_NORM_CHAPTER,   //노말 챕터 실패횟수
	
	CLEAR_ELITE_CHAPTER,   //엘리트 최대 챕터 클리어한 숫자
	
	COUNT_CLEAR_ELITE_CHAPTER,   //엘리트 챕터 스테이지에서 클리어횟수
	
	COUNT_FAIL_ELITE_CHAPTER,   //엘리트 챕터 실패횟수
	
	CLEAR_ALL_CHAPTER,   //두가지챕터 클리어한 숫자 체크
	
	COUNT_CLEAR_ALL_CHAPTER,    //두 스테이지에서 모두 클리어 한  숫자          
	
	COUNT_FAIL_ALL_CHAPTER,    //두 스테이지에서 모두 실패한  숫자      
	
	COUNT_GAIN_STAR,     //지금까지 획득한 별의 수    
	
	GET_ITEM,      //아이템 획득   ---게임 내 만들어서 얻은 아이템도 포함됨.
	
	GET_GRADE_ITEM,   //일정 등급 이상 아이템 획득(마을에서 판매 버릴 아이템도 포함)
	
	COUNT_ENCHANT,     //현재까지 등급을 높인횟수(제물로 쓰려고 구매한 아이템도 카운팅에 포함)
	
	COUNT_UPGRADE,    //강화를 시도한 횟수
	
	COUNT_SUCCESS_UPGRADE,   //강화 성공 횟수
	
	COUNT_FAIL_UPGRADE,    //강화실패횟수
	
	COUNT_PURCHASE,   //구매 횟수(제작한 횟수는 갯수에 포함되지 않음)
	
	COUNT_PLAY_GAME,    //게임 게이트를 연 횟수(이후 게임 모드에 상관없이 게이트를 열었으면 1 증가)
	
	COUNT_CRAFT,    //제작해서 획득한 총 횟수
	
	EQUIP_ITEM,    //장비 아이템 장착
	
	BE_INVOLVED_GUILD,    //길드에 가입한상태

	/// <summary>
	/// Each weekly-dungeon group (join, clear, fail) lists EASY, NORM, HARD and ALL in the same
	/// order. Matching keys are therefore 4 apart: COUNT_JOIN_EASY is 24, COUNT_CLEAR_EASY is 28
	/// and COUNT_FAIL_EASY is 32.
	/// </summary>
	COUNT_JOIN_EASY_WEEKLY_DUNGEON, //주간던전보스 도전 횟수
	
	COUNT_JOIN_NORM_WEEKLY_DUNGEON, //주간던전보스 도전 횟수
	
	COUNT_JOIN_HARD_WEEKLY_DUNGEON, //주간던전보스 도전 횟수

	COUNT_JOIN_ALL_WEEKLY_DUNGEON, //주간던전보스 도전 횟수
	
	COUNT_CLEAR_EASY_WEEKLY_DUNGEON, //주간던전보스 클리어 횟수

	COUNT_CLEAR_NORM_WEEKLY_DUNGEON, //주간던전보스 클리어 횟수

	COUNT_CLEAR_HARD_WEEKLY_DUNGEON, //주간던전보스 클리어 횟수		

	COUNT_CLEAR_ALL_WEEKLY_DUNGEON, //주간던전보스 클리어 횟수	

	COUNT_FAIL_EASY_WEEKLY_DUNGEON, //주간던전보스 실패 횟수

	COUNT_FAIL_NORM_WEEKLY_DUNGEON, //주간던전보스 실패 횟수

	COUNT_FAIL_HARD_WEEKLY_DUNGEON, //주간던전보스 실패 횟수		

	COUNT_FAIL_ALL_WEEKLY_DUNGEON, //주간던전보스 실패 횟수	

	ARENA, // 아레나	

	COUNT_GAIN_TOWN_REWARD, // 마을주민보상 획득 횟수	

	COUNT_EXTEND_INVENTORY, // 인벤토리 확장 횟수	

	COUNT_GACHABOX, // 전설가챠 사용 횟수	

	COUNT_SKILLUP, // 스킬을 성장시킨 조각의 수 (새로운 스킬 획득시 제외)	

	COUNT_CLEAR_STAGE, // 해당 스테이지 p1~p5 까지 종합 클리어 횟수

	YELLOW_STAR_COUNT, // 황금별 개수 p3~p5 까지 종합. 2 스테이지 모두에서 1개면 2개로 카운트 

	RAINBOW_STAR_COUNT, // 무지개별 개수 p3~p5 까지 종합. 2 스테이지 모두에서 1개면 2개로 카운트 
	
	ACHIEVEMENT_COUNT, // 업적 개수 p4~p5 까지 종합. 2 스테이지 모두에서 1개면 2개로 카운트	

	ORDEALSEA_CLEAR, // 모험의바다보스 처치
	
	COUNT_JOIN_INFINITYSTAGE, // 무한의탑 스테이지 도전 횟수

	COUNT_CLEAR_INFINITYSTAGE, // 무한의탑 스테이지 클리어 횟수

	INFINITYSTAGE_CLEAR, // 무한의탑 특정 스테이지 클리어
	
	COUNT_JOIN_DEFENCESTAGE, // 수호모드 스테이지 도전 횟수

	COUNT_CLEAR_DEFENCESTAGE, // 수호모드 스테이지 클리어 횟수

	DEFENCESTAGE_CLEAR, // 수호모드 특정 스테이지 클리어
	
	HUNT_MONSTER_COUNT,	// 몬스터의 누적 처치 횟수

	DEFENCESTAGE_GET_GOLD, // 수호모드에서 획득한 금화 모두

	COUNT_JOIN_HEROHOUSE, // 영웅의집 단기,중기,장기 던전 도전횟수

	COUNT_CLEAR_HEROHOUSE_SHORT, // 영웅의집 단기 던전 클리어횟수

	COUNT_CLEAR_HEROHOUSE_MIDDLE, // 영웅의집 중기 던전 클리어횟수

	COUNT_CLEAR_HEROHOUSE_LONG, // 영웅의집 장기 던전 클리어횟수

	HEROHOUSE_GET_EXP, // 영웅의집에서 획득한 경험치 모두

	HEROHOUSE_GET_KEY, // 영웅의집에서 획득한 열쇠 모두

	HEROHOUSE_GET_GOLD, // 영웅의집에서 획득한 금화 모두

}
