using UnityEngine;

public class TutorialInfo{
	#region enum
	/// <summary>
	/// Values run on from INTRO = 1, so inserting mid-list shifts every later value. The run ends
	/// at USE_ATTR_SKILL = 47, leaving 48–50 free before TEMP_A, which is pinned at 51; TEMP_Z is
	/// 76.
	/// </summary>
	public enum eIndex{
		NONE = 0,

		INTRO = 1,
		NO_USE_REWARD_EQUIP_SKILL_ARMOR,
		EQUIP_SKILL_ARMOR,
		USE_ATTR_SKILL_AND_EQUIP,
		REWARD_AUTO_EQUIP,
		AUTO_EQUIP,
		DEPLOY_ARCHER_A,
		DEPLOY_ARCHER_B,
		REWARD_HERO_HOUSE,
		HERO_HOUSE,
		HERO_HOUSE_COMPLETE,
		DEFENCE_MODE,
		RECEIVE_YELLOW_STARS,
		EQUIP_JEWEL_A,
		EQUIP_JEWEL_B,
		REWARD_ENCHANT_ITEM,
		ENCHANT_ITEM,
		UPGRADE_ITEM,
		DAILY_MISSION,
		RAID,
		REWARD_ARENA,
		ARENA,
		INFINITY_TOWER,
		REWARD_APPLY_ATTRIBUTE,
		APPLY_ATTRIBUTE_ENCHANT,
		APPLY_ATTRIBUTE_UPGRADE,
		GUILD,
		HELPER,
		REWARD_SKILL_LEVEL,
		SKILL_LEVEL,
		REWARD_POLISHING,
		POLISHING,
		EXP_ATTR_INCOMPATIBLE,
		DIRECT_EQUIP_JEWEL,				//보석 착용 유도
		DIRECT_ATTRIBUTE_SKILL,			//속성 스킬 설정 유도
		DIRECT_ENCHANT_ITEM,			//장비 강화 유도
		DIRECT_MARDON_DUNGEON,			//마르돈의 고뇌 유도
		DIRECT_ENCHNAT_SKILL_ARMOR,		//영혼갑주 강화 유도
		DIRECT_POLISHING,				//장비 연마 유도
		CREATE_EPICSWORD,				//에픽/레어아이템 제작
		DIRECT_NEXT_STAGE,				//스테이지 유도
		STORE,							//우편함 유도

		AUTO_EQUIP_II,					//자동장착 (2차)
		REWARD_RAID,
		REWARD_TRAINING,				//4서클 이후 지점장 파견
		TRAINING,						//4서클 이후 지점장 파견
		USE_ATTR_SKILL,					//속성스킬 유도
	                      
	                      
		TEMP_A = 51,                 
		TEMP_B,          
		TEMP_C,          
		TEMP_D,          
		TEMP_E,          
		TEMP_F,          
		TEMP_G,          
		TEMP_H,          
		TEMP_I,          
		TEMP_J,          
		TEMP_K,          
		TEMP_L,          
		TEMP_M,          
		TEMP_N,          
		TEMP_O,          
		TEMP_P,          
		TEMP_Q,          
		TEMP_R,          
		TEMP_S,          
		TEMP_T,          
		TEMP_U,          
		TEMP_V,          
		TEMP_W,          
		TEMP_X,          
		TEMP_Y,          
		TEMP_Z,
	}

	public enum eKind{
		NONE = 0,
		ON_INTRO,			//전부 멈춤
		ON_TUTORIAL,		//미니맵만 조작 가능, 그 외 조작 될 경우 튜토넘어감.
										//전투 속도,	타임 스캐일 가능하게
		MOVE_TO_NEXT_ACTION,		//터치 조작 가능
		/// <summary>
		/// GetPriorGroup stops collecting steps after the first TERMINATE step.
		/// </summary>
		TERMINATE,			//튜토리얼 종료시		--> 그 외 값은 모두 종료
		FOR_REWARD,			//튜토리얼 보상시
	}

	public enum eTarget{
		NONE = -1,
		NOTHING = 0,
		ALLY_1,
		ALLY_2,
		ALLY_3,
		ALLY_4,
		ENEMY_1,
		ENEMY_2,
		ENEMY_3,
		ENEMY_4,
		HELPER,
		OBJECT_PATH,
		/// <summary>
		/// Left and right variants share a magnitude and differ by sign, for example LADIN_L = -11
		/// and LADIN_R = 11. They start at 11, so they never collide with NONE, NOTHING or the 0–10
		/// targets.
		/// </summary>
		LADIN_L = -11,
		DALBAM_L = -12,
		AMA_L = -13,
		DABI_L = -14,
		RUSE_L = -15,
		LADIN_R = 11,
		DALBAM_R = 12,
		AMA_R = 13,
		DABI_R = 14,
		RUSE_R = 15,
	}

	public enum eConditionType{
		NONE = -1,
		NOTHING = 0,
		CLEAR_STAGE_1_3,			//스테이지 1-3 클리어 => 1
		CLEAR_STAGE_1_6,			//스테이지 1-6 클리어 => 2
		CLEAR_STAGE_1_7,			//스테이지 1-7 클리어 => 3
		CLEAR_STAGE_1_8,			//스테이지 1-8 클리어 => 4
		CLEAR_STAGE_1_9,			//스테이지 1-9 클리어 => 5
		CLEAR_STAGE_1_10,			//스테이지 1-10 클리어 => 6
		CLEAR_STAGE_1_12,			//스테이지 1-12 클리어 => 7
		CLEAR_STAGE_1_14,			//스테이지 1-14 클리어 => 8
		OBTAIN_ITEM,				//아이템 획득시	=> 9

		CLEAR_STAGE_1_16,			//스테이지 1-16 클리어 => 10
		CLEAR_STAGE_2_1,			//스테이지 2-1 클리어 => 11 
		CLEAR_STAGE_2_3,			//스테이지 2-3 클리어 => 12
		CLEAR_STAGE_2_4,			//스테이지 2-4 클리어 => 13
		OPEN_ANY_RAID,				//레이드 구역 벗어날 시	=> 14
		CLEAR_STAGE_2_6,			//스테이지 2-6 클리어 => 15
		CLEAR_STAGE_2_12,			//스테이지 2-12 클리어 => 16
		CLEAR_STAGE_2_16,			//스테이지 2-16 클리어 => 17
		CLEAR_STAGE_3_6,			//스테이지 3-6 클리어 => 18
		AFTER_GUILD,				//어비스 종료 이후 => 19
		
		/// <summary>
		/// Numbering continues from AFTER_GUILD = 19: CLEAR_STAGE_3_16 is 20, up to
		/// NOT_EXIST_ATTR_EXP = 31.
		/// </summary>
		CLEAR_STAGE_3_16,
		CLEAR_STAGE_1_6_DEPLOY,
		CLEAR_STAGE_4_1_DEPLOY,
		FAIL_STAGE_2_1_TO_2_8,
		FAIL_STAGE_2_9_TO_2_16,
		FAIL_STAGE_3_1_TO_3_9,
		FAIL_STAGE_3_10_TO_3_16,
		FAIL_STAGE_4_1_TO_4_16,
		FAIL_STAGE_5_1_TO_5_16,
		TEAM_LEVEL_45,
		CLEAR_STAGE_2_9,
		NOT_EXIST_ATTR_EXP,			//속성 경험치가 활성화 돼 있지 않은 상태 --> 스테이지 1-8, 2-12, 3-6 타격 후
	}

	public enum eType{
		NONE = 0,
		BUBBLE_SPEECH,
		TOUCH,
		ETC,
		IMAGE_TIP_A,
		DIALOG,
	}

	public enum eRewardType{
		NONE = -1,
		NOTHING = 0,
		GOLD,
		CASH,
		ARENA_POINT,
		DAILY_DUNGEON_POINT,
		SKILL_POINT,
		STACKABLE_ITEM,
		EQUIPMENT_ITEM,
		NEW_PEER,				//용병 추가	
		OBTAIN_ATTRIBUTE,		///< 보유 속성 증가.
	}
	#endregion enum

	#region structor
	public struct sCondition{
		public eConditionType m_eType;
		public int m_nValue;
		
		/// <summary>
		/// Both NONE (-1) and NOTHING (0) are invalid, so a default-initialised struct counts as no
		/// condition.
		/// </summary>
		public bool IsValid() {
			return	(m_eType != eConditionType.NONE && m_eType != eConditionType.NOTHING );
		}
	}
	public struct sReward{
		public eRewardType m_eType;
		public int m_nCode;		//pc, 장비/용병 일 경우 UID / 보상 1일 경우 용병 Code
		public int m_nValue;
		
		/// <summary>
		/// Same rule as conditions: a zeroed reward is invalid.
		/// </summary>
		public bool IsValid() {
			return	(m_eType != eRewardType.NONE && m_eType != eRewardType.NOTHING );
		}
	}
	#endregion

	#region member variable
	public eIndex m_eIndex;
	/// <summary>
	/// TutorialInfoGroup looks steps up by this value, so it should be unique within a group.
	/// </summary>
	public int m_nOrder;
	public int m_nApplyType;
	public eKind m_eKind;						///< 튜토리얼 내의 카테고리. ( 소개, 본게임 같은 ) 
	public eType m_eType;						///< 튜토리얼 타입. ( 이건 무슨 설명 하는거고, 카테고리는 무슨 카테고리인지 ) 
	public sCondition m_sConditionA;
	public sCondition m_sConditionB;
	public eTarget m_eTarget;
	public eEmotionType m_eEmotionType;
	public string m_strTargetValue;
	public sReward m_sRewardA;
	public sReward m_sRewardB;
	public sReward m_sRewardC;
	public sReward m_sRewardD;
	public sReward m_sRewardE;
	public bool m_bDone;
	public float m_fDelay;

	public UIMainLobby.eLobbyMenuType m_eBuilding;
	/// <summary>
	/// The only field with an initializer, so steps show the skip button unless set false.
	/// </summary>
	public bool			m_bNeedSkipButton = true;
	#endregion
}
