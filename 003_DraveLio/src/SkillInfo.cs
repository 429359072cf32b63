/*
 * Holds one skill's table data: base stats paired with per-level growth factors, buff data in
 * m_cBuffInfo, and resource paths indexed by the IDX_RES_ constants. SetSkillLevel writes a level
 * into the fields once: it adds (level - 1) times each factor, rescales the probabilities and the
 * cooldown, then sets bSetSkillLevel. GetSkillDescription fills a localized format string, chosen
 * by SkillDesc.m_nType, with values from the private getters. While bSetSkillLevel is false those
 * getters compute base plus growth for the requested level; once it is true they return the
 * stored, already leveled fields. The type checks classify the skill from m_eType and the buff
 * type, and Clone copies the whole object through Common.Util.CloneObject.
 */
using System.Collections.Generic;
using System;

using UnityEngine;

[Serializable]
public class SkillInfo : ICloneable
{
    /// <summary>Skill group slots of an item's skill group (SkillGroupInfo.getSkillGroup): 1 holds the active
    /// skills, 2 the passive ones.</summary>
    public enum SKILL_SETTING_TYPE : byte
    {
        ACTIVE = 1,
        PASSIVE = 2,
    }

    /// <summary>
    /// Indices into m_strResPathList used by setResPath and getResPath; each must stay below
    /// NUM_OF_RES_PATH, which sizes the array when it is first allocated.
    /// </summary>
    static public int	IDX_RES_ACTMSG_EFF = 0;
    static public int	IDX_RES_PROJECTILE_EFF = 1;
    static public int	IDX_RES_ACTIVE_EFF = 2;
    static public int	IDX_RES_DAMAGE_EFF = 3;
    static public int	IDX_RES_ACTIVESOUND = 4;
    static public int	IDX_RES_DAMAGE_SOUND = 5;
    static public int	IDX_RES_ACTIVE_ANI = 6;
    static public int	IDX_RES_CAST_ANI = 7;
    static public int	IDX_RES_ICON_ATLAS = 8;
    static public int	IDX_RES_ICON_NAME = 9;
    static public int	IDX_RES_NAME = 10;
    /// <summary>
    /// Length of the resource path array; setResPath and getResPath reject any index outside 0 to
    /// NUM_OF_RES_PATH - 1, so a new index needs this count raised as well.
    /// </summary>
    static public int	NUM_OF_RES_PATH = 11;

    public int					m_nUID;
    public string				m_strName;
    public List<ObjectActor>	m_listSkillTarget;			// 발동 대상 (도착 이펙트용)
    public int					m_nGroup;					// 유닛의 스킬 사용상황은 이름이 같아도 그룹이 동일하다면 하나의 스킬로 사용한다.
    public eELEMENTTYPE			m_eElement;					//속성 
    public short				m_shLevel;					//레벨
    public short				m_shMaxLevel;				//최대레벨
    public eSKILLTYPE			m_eType;					//스킬발동,패시브 타입
    public eSKILLDAMAGETYPE		m_eDamageType;				//공격 타입
    public eDAMAGE_ABSOLUTEVALUETYPE	m_eDamageAbsoluteValueType;	// 절대값 데미지 공식(고정값, 액티브스킬 계수)
    public EQUIPMENTTYPE.eWEAPONHAND	m_eLimitHand;
    public int					m_nApplySkillLayer;			//스킬이 적용되는 레이어
    public eSKILLAPPLYTARGET	m_eApplyTarget;             //스킬 적용 대상
    public eSKILLAPPLYCONDITION m_eApplyCondition;          //스킬 적용 대상 조건
    public int					m_nBuffUID;                 //버프 코드
    public float				m_fBuffProb;			    //버프 적용확률 (10.5% = 105, 소수점 첫 자리까지 x 10)
    public float                m_fBuffPropertyFactor;      //버프 적용확률 상승
    public float				m_fBuffClearProb;			//버프 해제확률 (10.5% = 105, 소수점 첫 자리까지 x 10)
    public float                m_fBuffClearPropertyFactor; //버프 해제확률 상승
    public float				m_fDeBuffClearProb;			//디버프 해제확률 (10.5% = 105, 소수점 첫 자리까지 x 10)
    public float                m_fDebuffClearPropertyFactor;   //디버프 해제확률 상승
    public float				m_fCastTime;                //시전시간 초단위 소수 첫 번째 자리까지
    public float                m_fCastTimeFactor;          //시전시간 상승치
    public float				m_fCoolTime;                //쿨타임
    public float                m_fCoolTimeFactor;          //쿨타임 상승치
    public float				m_fGlobalCoolTime;			//글로벌 쿨타임
    public float                m_fGlobalCoolTimeFactor;    //글로벌 쿨타임 상승치
    public eSKILLDAMAGEACTIONTYPE   m_eDamageActionType;    //공격행동 형식
    public float				m_fDamageActionValue;       //공격행동 값 (ex: 넉백에는 밀려나는 정도..)
    public float                m_fActionValueFactor;       //공격행동 값 상승치
    public float				m_fDamageTick;              //피해틱 간격
    public float                m_fDamageTickFactor;        //피해틱 간격 상승치
    /// <summary>
    /// Base physical damage at level 1; SetSkillLevel adds (level - 1) * m_fDamageValueFactor, and
    /// IsHPSkill checks it together with the other three damage fields.
    /// </summary>
    public float				m_fDamageValue;             //기본 데미지 값
    public float                m_fDamageValueFactor;       //기본 데미지 값 상승치
    public float                m_fMagicDamageValue;
    public float                m_fMagicDamageValueFactor;
    public float                m_fDamageAbsoluteValue;             //기본 절대값 데미지 값
    public float                m_fDamageAbsoluteValueFactor;       //기본 절대값 데미지 값 상승치
    public float                m_fMagicDamageAbsoluteValue;
    public float                m_fMagicDamageAbsoluteValueFactor;
    public float				m_fDamageActiveDelay;       //스킬 이펙트 재생시간 후 데미지 발동 시간
    public float				m_fProjMoveSpeed;			//투사체 스킬 이펙트 이동 속도
    public float                m_fProjMoveSpeedFactor;     //투사체 스킬 이펙트 이동 속도 상승치
    public string				m_strActMsg;				//스킬 영문 애니메이션 적 발동 이펙트
	public float				m_fActiveEffDelay;			//스킬 발동 이펙트 delay
    public float				m_fDamageEffDelay;			//피해 이펙트 delay
	public float				m_fViewDuration;			//화면에 보여지는 시간
    public int					m_nUniqueKey;               //SkillList.xml 고유키
    public BuffInfo				m_cBuffInfo;                //버프 정보
    public float				m_fPrefabLocalPosX;			//프리팹 로컬 포지션 x값
    public string				m_strAbillityDesc;			//스킬레벨 상승시에만 보이는 능력치 보너스 텍스트
    public string				m_strDesc;					//스킬 설명(마지막 스킬 정보 팝업에 들어갈 설명)
    public ObjectActor			m_cActor;					//해당 스킬의 주인 유닛 정보 혹은 캐스팅한 유닛
    public bool					m_bIsCastTimingInvoke;      //시전 완료타이밍에 발동하는 스킬인지(캐스팅 끝났을 때 쓰는 스킬타입에서 사용함)
    public string				m_strSkillSoundKey;			//스킬 사운드 키값(Common/Sounds depth의 접미사 값) ex: snd_skill_sound 라면 m_strSkillSoundKey는 skill_sound)
    public int					m_nBasicLearnCost;			//습득에 기본으로 필요한 골드
    public int					m_nBasicCostFactor;			//습득에 기본으로 필요한 골드 성장치
    /// <summary>
    /// Allocated on the first setResPath call, so it stays null for a skill that never had a path
    /// set, and getResPath then returns null for every index.
    /// </summary>
    protected string[]			m_strResPathList;           //필요한 리소스들의 경로들의 정보
    public bool					m_bIsTeamSkill;             //어비스 본목표용도인지 구별하기 위함
    public string m_strProjectileEffKey;	//프로젝타일 루프이펙트 파일명
    //쿨타임 %
    public float m_fSkillCoolDown_Per = 0f;
    /// <summary>
    /// Key passed to SkillManager by GetSkillLevelUpInfo together with the next level.
    /// </summary>
    public int m_nSkillLevelUpUID;
    public string m_strInGameSkillDesc;
    public eSPECIAL_PASSIVE_TYPE m_eSpecialPassiveType;
    /// <summary>
    /// Raw integer trigger value for special passives; invokePassiveValue scales it for display
    /// according to m_eSpecialPassiveType.
    /// </summary>
    public int m_nInvokePassiveValue;
    public int m_nApplyTargetCount;
    public string m_strProgressAni;
    public int m_nEliSkillRequirement;
    public int m_nChargePoint;
    public int m_nChargePointSkillLevel;
    /// <summary>
    /// Set by SetSkillLevel once level growth has been written into the fields; while it is true
    /// the description getters stop adding growth and return the stored values. init clears it.
    /// </summary>
    bool bSetSkillLevel;


    public SkillInfo()
	{
		// init returns true, so the error log is reached only if init is made to report a failure.
		if( !init() )
			Debug.LogError( "SkillInfo init Faield!!!!!!!!!!!!!!!!!!!!!!!" );
	}

	object ICloneable.Clone()
	{
		// Common.Util.CloneObject does the copying; the public Clone below reaches it through this
		// interface method.
		return	Common.Util.CloneObject( this );
	}

	public bool	IsProjectileDamage()
	{
		return	( eSKILLDAMAGETYPE.SKILLDAMAGETYPE_PROJECTILEDAMAGE == m_eDamageType );
	}

    // 보스에게는 적용되지 않는 토큰
    public bool BossExceptToken()
    {
        // Without buff data there is no token to check, so false is returned.
        if (m_cBuffInfo == null)
            return false;

        if (m_cBuffInfo.m_eToken == eCONDITION_TOKEN.PULL ||
            m_cBuffInfo.m_eToken == eCONDITION_TOKEN.CHAOS)
            return true;
        else
            return false;
    }

	// 객체 소멸자
	~SkillInfo()
	{
		init();
	}

	public bool	init()
	{
		// Resets fields to defaults: level 1, unknown enum values, zero numbers, empty strings and
		// null references. Fields not listed here, such as m_fSkillCoolDown_Per,
		// m_nInvokePassiveValue, m_eSpecialPassiveType, m_strProjectileEffKey and
		// m_listSkillTarget, keep their current values.
		m_nUID				= 0;
		m_strName			= "";
		m_nGroup			= 0;
		m_eElement			= eELEMENTTYPE.Normal;
		m_shLevel			= 1;
		m_shMaxLevel		= 1;
		m_eType				= eSKILLTYPE.SKILLTYPE_UNKOWN;
		m_eDamageType		= eSKILLDAMAGETYPE.SKILLDAMAGETYPE_UNKNOWN;
		m_eDamageAbsoluteValueType = eDAMAGE_ABSOLUTEVALUETYPE.NONE;
		m_eLimitHand		= EQUIPMENTTYPE.eWEAPONHAND.UNKNOWN;
		m_nApplySkillLayer	= 0;
		m_eApplyTarget		= eSKILLAPPLYTARGET.SKILLAPPLYTARGET_UNKNOWN;
		m_eApplyCondition	= eSKILLAPPLYCONDITION.SKILLAPPLYCONDITION_UNKNOWN;
		m_nBuffUID			= 0;
		m_fBuffProb			= 0.0f;
        m_fBuffPropertyFactor   = 0.0f;
		m_fBuffClearProb	= 0.0f;
        m_fBuffClearPropertyFactor = 0.0f;
		m_fDeBuffClearProb	= 0.0f;
        m_fDebuffClearPropertyFactor = 0.0f;
		m_fCastTime			= 0.0f;
		m_fCastTimeFactor	= 0.0f;
		m_fCoolTime			= 0.0f;
        m_fCoolTimeFactor	= 0.0f;
		m_fGlobalCoolTime	= 0.0f;
        m_fGlobalCoolTimeFactor = 0.0f;
		m_eDamageActionType	= eSKILLDAMAGEACTIONTYPE.SKILLDAMAGEACTIONTYPE_UNKNOWN;
		m_fDamageActionValue = 0.0f;
        m_fActionValueFactor = 0.0f;
		m_fDamageTick		= 0.0f;
        m_fDamageTickFactor = 0.0f;
        m_fDamageValue      = 0.0f;
        m_fDamageValueFactor = 0.0f;
        m_fMagicDamageValue = 0.0f;
        m_fMagicDamageValueFactor = 0.0f;
        m_fDamageAbsoluteValue = 0.0f;
        m_fDamageAbsoluteValueFactor = 0.0f;
        m_fMagicDamageAbsoluteValue = 0.0f;
        m_fMagicDamageAbsoluteValueFactor = 0.0f;
		m_fDamageActiveDelay = 0.0f;
		m_fProjMoveSpeed	= 0.0f;
        m_fProjMoveSpeedFactor = 0.0f;
		m_strActMsg			= "";
		m_fActiveEffDelay   = 0.0f;
        m_fDamageEffDelay   = 0.0f;
		m_nUniqueKey		= 0;
		m_cBuffInfo			= null;
		m_fPrefabLocalPosX	= 0.0f;
		m_strAbillityDesc	= "";
		m_strDesc			= "";
		m_cActor			= null;
		m_bIsCastTimingInvoke = false;
		m_strSkillSoundKey	= "";
		m_nBasicLearnCost	= 0;
		m_nBasicCostFactor	= 0;
		m_strResPathList	= null;
        m_bIsTeamSkill      = false;
		m_fViewDuration		= 0f;
        m_nSkillLevelUpUID  = 0;
        // Clearing the flag makes the description getters add level growth again, which matches
        // fields that now hold unleveled values.
        bSetSkillLevel      = false;

        return true;
	}

	public SkillInfo Clone()
	{
		ICloneable copier = (ICloneable)this;
		// The as cast yields null instead of throwing if the copy is not a SkillInfo.
		return	copier.Clone() as SkillInfo;
	}

	public void setResPath(int _nIdx, string _strPath)
	{
		// An out-of-range index is ignored without an error.
		if (_nIdx < 0 || _nIdx >= NUM_OF_RES_PATH)
			return;

		if( null == m_strResPathList )
			m_strResPathList = new string[ NUM_OF_RES_PATH ];

		m_strResPathList[ _nIdx ] = _strPath;
	}

	public string[]	getResPathClone()
	{
		// Array.Clone makes a new array holding the same strings, so callers can replace entries
		// without changing this skill's list.
		return	(string[])m_strResPathList.Clone();
	}

	public string getResPath(int _nIdx)
	{
		if (_nIdx < 0 || _nIdx >= NUM_OF_RES_PATH)
			return null;
		
		// A skill with no path set yet has no array, so every index reads as null.
		if (m_strResPathList == null)
			return null;
		
		return	m_strResPathList[ _nIdx ];
	}

    // 스킬레벨 상승 버프일 때 스킬정보
    public bool isBuff_Debuff_PassiveSkill()
    {
        // True only when the type is SKILLTYPE_BUFF_DEBUFF_PASSIVE and buff data is attached,
        // whatever the buff's own type is.
        if (m_eType == eSKILLTYPE.SKILLTYPE_BUFF_DEBUFF_PASSIVE && null != m_cBuffInfo)
            return true;
        
		return	false;
    }

	// 패시브 스킬 판정(_isPassive) - eSKILLBUFFTYPE.SKILL_BUFFTYPE_PASSIVE
	public bool isPassiveSkill()
	{
        // if the type of skill is buff or debuff or passive, check the buff type which has to be SKILL_BUFFTYPE_PASSIVE

		if (m_eType == eSKILLTYPE.SKILLTYPE_BUFF_DEBUFF_PASSIVE && null != m_cBuffInfo)
		{
			// Only a buff typed SKILL_BUFFTYPE_PASSIVE makes the skill passive; isActiveSkill
			// treats any other buff type as active, and a SKILLTYPE_BUFF_DEBUFF_PASSIVE skill
			// without buff data is neither passive nor active.
			if (m_cBuffInfo.m_eBuffType == eSKILLBUFFTYPE.SKILL_BUFFTYPE_PASSIVE)
				return true;
		}

		return	false;
	}

    public bool isSpecialPassive()
    {
        if (m_eType == eSKILLTYPE.SKILLTYPE_SPECIAL_PASSIVE)
            return true;

        return false;
    }

	// 액티브 스킬 판정(_isActive)
	public bool	isActiveSkill()
	{
		// SKILLTYPE_ACTIVE counts as active whether or not buff data is present.
		if( eSKILLTYPE.SKILLTYPE_ACTIVE == m_eType )
			return true;

		if( eSKILLTYPE.SKILLTYPE_BUFF_DEBUFF_PASSIVE == m_eType && null != m_cBuffInfo )		
		{			
			if( eSKILLBUFFTYPE.SKILL_BUFFTYPE_PASSIVE != m_cBuffInfo.m_eBuffType )			
			{
				return true;			
			}		
		}		
		
		return false;
	}

    public void GetDescription(ref string _strFinal)
    {
        // Looks up the localized text keyed by m_strDesc; on a null or empty result _strFinal
        // keeps whatever the caller passed in.
        string temp = MultiTypeBaseListManager<StringsManager>.getInstance().getDescriptions(m_strDesc);
        if (temp == null || temp.Length <= 0)
            return;

        // #b becomes the current physical damage, for example 140 after SetSkillLevel(3) on base
        // 100 with factor 20, and the escaped \n sequences in the table text become real line
        // breaks.
        temp = temp.Replace("#b", m_fDamageValue.ToString());
        temp = temp.Replace("\\n", "\n");
        _strFinal = temp;
    }

    /// <summary>
    /// Fails when there is no buff, when the buff chance is zero, or when the chance is below
    /// _fProb, and passes otherwise. _fProb is compared on the same scale as m_fBuffProb, which
    /// SetSkillLevel has multiplied by 10: chance 115 with 90 passes, and with 120 it fails.
    /// </summary>
    public static bool IsPassedProperty(SkillInfo _cSkillInfo, float _fProb)
    {
        //  스킬 발동 확률을 체크한다. 0이면 패스,
        if (_cSkillInfo.m_cBuffInfo == null || _cSkillInfo.m_fBuffProb == 0 || _cSkillInfo.m_fBuffProb < _fProb)
            return false;

        return true;
    }

    // 기본적으로 HP를 깍는 스킬이면 true를 반환한다. 데미지를 주던지 흡혈을 하던지 아무튼
    public bool IsHPSkill()
    {
        // Any of the four damage fields above zero makes this an HP skill; only when all four are
        // zero or below is false returned.
        if (0 >= m_fDamageValue && 0 >= m_fMagicDamageValue &&
            0 >= m_fDamageAbsoluteValue && 0 >= m_fMagicDamageAbsoluteValue)
            return false;

        return true;
    }

    // 1결합으로 설정된 스킬의 스킬레벨을 _shLevel레벨로 변경한다.
    public void SetSkillLevel(short _shLevel = 1)
    {
        // 기존 _shLevel == 1이 첫번째 스킬레벨이므로
        short stLevelOffset = (short)Mathf.Max(0, _shLevel - 1);

        // 스킬 레벨을 변경하며 적용 확률 등도 재계산
        m_shLevel = _shLevel;
        // stLevelOffset is level - 1, floored at 0, so level 1 or below adds no growth. Growth is
        // added before the multiply by 10: chance 10.5 with factor 0.5 at level 3 becomes (10.5 +
        // 2 * 0.5) * 10 = 115.
        m_fBuffProb += stLevelOffset * m_fBuffPropertyFactor;
        m_fBuffClearProb += stLevelOffset * m_fBuffClearPropertyFactor;
        m_fDeBuffClearProb += stLevelOffset * m_fDebuffClearPropertyFactor;
        m_fBuffProb *= 10.0f;
        m_fBuffClearProb *= 10.0f;
        m_fDeBuffClearProb *= 10.0f;
        m_fDamageValue += stLevelOffset * m_fDamageValueFactor;
        m_fMagicDamageValue += stLevelOffset * m_fMagicDamageValueFactor;
        // Absolute damage growth is truncated to a whole number before it is added, so offset 2
        // with factor 7.3 adds 14, not 14.6.
        m_fDamageAbsoluteValue += (int)(stLevelOffset * m_fDamageAbsoluteValueFactor);
        m_fMagicDamageAbsoluteValue += (int)(stLevelOffset * m_fMagicDamageAbsoluteValueFactor);
        m_fCastTime += stLevelOffset * m_fCastTimeFactor;
        m_fCoolTime += stLevelOffset * m_fCoolTimeFactor;
        //쿨타임 관련
        if (m_bIsTeamSkill == false)
        {
            if (m_fCoolTime > 0.0f)
            {
                // Applied after level growth, and only to non-team skills with a positive
                // cooldown; the global cooldown below is not scaled.
                m_fCoolTime = m_fCoolTime + (m_fCoolTime * (m_fSkillCoolDown_Per / 1000.0f));
            }
        }
        m_fGlobalCoolTime += stLevelOffset * m_fGlobalCoolTimeFactor;
        m_fDamageActionValue += stLevelOffset * m_fActionValueFactor;
        m_fDamageTick += stLevelOffset * m_fDamageTickFactor;
        m_fProjMoveSpeed += stLevelOffset * m_fProjMoveSpeedFactor;

        // 버프 정보도 레벨 업
        if (m_cBuffInfo != null)
        {
            m_cBuffInfo.m_fDurationTime += stLevelOffset * m_cBuffInfo.m_fDurationTimeFactor;
            m_cBuffInfo.m_fBuffTick += stLevelOffset * m_cBuffInfo.m_fBuffTickFactor;
            // Tick value growth is cast to short, which drops its fraction.
            m_cBuffInfo.m_shTickValue += (short)(stLevelOffset * m_cBuffInfo.m_fTickValueFactor);
            // Every buff value slot up to BuffInfo.MAX_BUFF_VALUE gets its base plus the offset
            // times its own factor, with no scaling by 10 here.
            for (int i = 0; i < BuffInfo.MAX_BUFF_VALUE; ++i)
            {
                float fVal = m_cBuffInfo.getBuffValue(i) + stLevelOffset * m_cBuffInfo.getBuffValueFactor(i);
                m_cBuffInfo.setBuffValue(i, fVal);
            }
        }

        // From here on the stored fields hold the leveled values. The method adds to them in
        // place, so a second call adds the growth again and multiplies the probabilities by 10
        // again.
        bSetSkillLevel = true;
    }

    // 스킬 레벨에 의거하여 스킬 설명을 동적으로 계산 해야 함.
    public string GetSkillDescription(short _shLv)
    {
        // Without an ability description key there is no text to build.
        if (m_strAbillityDesc == null || m_strAbillityDesc.Length <= 0)
            return string.Empty;

        // Fetches the SkillDesc entry for m_strAbillityDesc; its m_strFormat holds the
        // placeholders, and m_nType picks which level values fill them and in what order.
        SkillDesc curinfo = MultiTypeBaseListManager<StringsManager>.getInstance().getValueSkillDesc(2, m_strAbillityDesc);

        if (curinfo == null)
            return string.Empty;

        try
        {
            // Each case passes arguments in the order its format's placeholders expect; type 1,
            // for example, fills {0} with the duration, {1} with the first buff value and {2} with
            // the cooldown. A format that names more placeholders than its case supplies throws
            // FormatException, which is logged below.
            switch (curinfo.m_nType)
            {

                case 0:		// 증스턴만
                    return curinfo.m_strFormat;

                case 1:		// 버프 시간/버프값/쿨타임
                    return string.Format(curinfo.m_strFormat, durationTime(_shLv), buffValue(1, _shLv), coolTime(_shLv));

                case 2:		// 버프 시간/(버프값2개)/쿨타임
                    return string.Format(curinfo.m_strFormat, durationTime(_shLv), buffValue(1, _shLv), buffValue(2, _shLv), coolTime(_shLv));

                case 3:		// 버프 시간/(버프값3개)/쿨타임
                    return string.Format(curinfo.m_strFormat, durationTime(_shLv), buffValue(1, _shLv), buffValue(2, _shLv), buffValue(3, _shLv), coolTime(_shLv));

                case 4:		// 행동값/데미지 값/쿨타임
                    return string.Format(curinfo.m_strFormat, damageActionValue(_shLv), damageValue(_shLv), coolTime(_shLv));

                case 5:		// 버프 확률/시간/쿨타임
                    return string.Format(curinfo.m_strFormat, buffProperty(_shLv), durationTime(_shLv), coolTime(_shLv));

                case 6:		// 데미지/시간/쿨타임
                    return string.Format(curinfo.m_strFormat, damageValue(_shLv), durationTime(_shLv), coolTime(_shLv));

                case 7:		// 데미지/힛틱/행동값/쿨타임
                    return string.Format(curinfo.m_strFormat, damageValue(_shLv), damageTick(_shLv), damageActionValue(_shLv), coolTime(_shLv));

                case 8:		// 틱 데미지/쿨타임 (패시브)
                    return string.Format(curinfo.m_strFormat, tickValue(_shLv), coolTime(_shLv));

                case 9:		// 틱 데미지/틱딜레이/행동값, 지속시간, 쿨타임
                    return string.Format(curinfo.m_strFormat, damageValue(_shLv), damageTick(_shLv), damageActionValue(_shLv), durationTime(_shLv), coolTime(_shLv));

                case 10:	// 시간/쿨타임
                    return string.Format(curinfo.m_strFormat, durationTime(_shLv), coolTime(_shLv));

                case 11:	// 방어데미지/쿨타임
                    return string.Format(curinfo.m_strFormat, damageValue(_shLv), coolTime(_shLv));

                case 12:	// 버프 확률, 쿨타임
                    return string.Format(curinfo.m_strFormat, buffProperty(_shLv), coolTime(_shLv));

                case 13:
                    return string.Format(curinfo.m_strFormat, magicDamageValue(_shLv), coolTime(_shLv));

                case 14:
                    return string.Format(curinfo.m_strFormat, magicDamageValue(_shLv), durationTime(_shLv), coolTime(_shLv));

                case 15:	// 틱 단위 증가 감소
                    return string.Format(curinfo.m_strFormat, buffTick(_shLv), coolTime(_shLv));

                case 16:	// 마법데미지/틱딜레이/행동값/쿨타임
                    return string.Format(curinfo.m_strFormat, magicDamageValue(_shLv), damageTick(_shLv), damageActionValue(_shLv), coolTime(_shLv));

                case 17:
                    return string.Format(curinfo.m_strFormat, durationTime(_shLv), buffTick(_shLv), coolTime(_shLv));

                case 18:	// 밸류
                    return string.Format(curinfo.m_strFormat, buffValue(1, _shLv));

                case 19:	// 액션값/틱/물리 데미지/쿨다운
                    return string.Format(curinfo.m_strFormat, damageActionValue(_shLv), damageTick(_shLv), damageValue(_shLv), coolTime(_shLv));

                case 20:	// 시간/물리 데미지/쿨타임
                    return string.Format(curinfo.m_strFormat, durationTime(_shLv), damageValue(_shLv), coolTime(_shLv));

                case 21:
                    return string.Format(curinfo.m_strFormat, magicDamageValue(_shLv), damageTick(_shLv), damageActionValue(_shLv), durationTime(_shLv), coolTime(_shLv));

                case 22:
                    return string.Format(curinfo.m_strFormat, damageActionValue(_shLv), damageTick(_shLv), magicDamageValue(_shLv), coolTime(_shLv));

                case 23:	// 물리 데미지/쿨타임
                    return string.Format(curinfo.m_strFormat, damageAbsoluteValue(_shLv), coolTime(_shLv));

                case 24:	// 마법 데미지/쿨타임
                    return string.Format(curinfo.m_strFormat, magicDamageAbsoluteValue(_shLv), coolTime(_shLv));

                case 25:
                    return string.Format(curinfo.m_strFormat, durationTime(_shLv), buffTick(_shLv), tickValue(_shLv), coolTime(_shLv));

                case 26:	// 템스탯 + 시간 + 받은 대미지
                    // Types 26 to 31 start with the special passive trigger value from
                    // invokePassiveValue, which does not depend on the level.
                    return string.Format(curinfo.m_strFormat, invokePassiveValue(), durationTime(_shLv), buffValue(1, _shLv));

                case 27:	// 템스탯 + 받은 대미지
                    return string.Format(curinfo.m_strFormat, invokePassiveValue(), buffValue(1, _shLv));

                case 28:	// 템스탯 + 틱 뎀지
                    return string.Format(curinfo.m_strFormat, invokePassiveValue(), tickValue(_shLv));

                case 29:	// 템스탯
                    return string.Format(curinfo.m_strFormat, invokePassiveValue());

                case 30:	// 템스탯 + 시간
                    return string.Format(curinfo.m_strFormat, invokePassiveValue(), durationTime(_shLv));

                case 31:	// 템스탯 + 틱
                    return string.Format(curinfo.m_strFormat, invokePassiveValue(), buffTick(_shLv));

                case 32:     // 물리 데미지
                    return string.Format(curinfo.m_strFormat, damageAbsoluteValue(_shLv));

                case 33:
                    return string.Format(curinfo.m_strFormat, durationTime(_shLv), damageActionValue(_shLv), coolTime(_shLv));

                case 34:
                    return string.Format(curinfo.m_strFormat, damageAbsoluteValue(_shLv), damageActionValue(_shLv));

                case 35:
                    return string.Format(curinfo.m_strFormat, magicDamageValue(_shLv));
            }

        }
        catch (FormatException fe)
        {
            Debug.LogError(fe);
        }

        // Reached after a logged FormatException or for an m_nType that no case matches; the
        // caller then gets the key string itself.
        return m_strAbillityDesc;
    }

    public static float GetSkillCoolPer(AbillityInfo _Abillity)
    {
        // Net cooldown modifier, the increase stat minus the decrease stat of the given abilities:
        // 300 - 100 gives 200.
        return (float)((_Abillity.getStatValue(ITEMTYPE.eOPTION.SKILLCOOLTIME_INCREASE_PER)) -
                _Abillity.getStatValue(ITEMTYPE.eOPTION.SKILLCOOLTIME_DECREASE_PER));
    }

    public SkillLevelUpInfo GetSkillLevelUpInfo()
    {
        // Asks SkillManager for the entry one level above the current m_shLevel under
        // m_nSkillLevelUpUID.
        return ManagerBase<SkillManager>.getInstance().getSkillLevelUpInfo(m_nSkillLevelUpUID, (short)(m_shLevel + 1));
    }


#region Skill Description getter
    /// <summary>
    /// Buff duration for _shLevel: base plus (level - 1) * factor while the fields are unleveled
    /// and the level is positive, and otherwise the stored duration. With no buff it logs and
    /// returns 0.
    /// </summary>
    float durationTime(short _shLevel)
    {
        if (m_cBuffInfo == null)
        {
            Debug.LogError("BuffInfo is null : ID-" + m_nBuffUID + ", Name-" + m_strName);
            return 0.0f;
        }

        if (_shLevel > 0 && !bSetSkillLevel)
            return m_cBuffInfo.m_fDurationTime + ((_shLevel - 1) * m_cBuffInfo.m_fDurationTimeFactor);

        return m_cBuffInfo.m_fDurationTime;
    }

    float buffValue(int _nIdx, short _shLevel)
    {
        if (m_cBuffInfo == null)
        {
            Debug.LogError("BuffInfo is null : ID-" + m_nBuffUID + ", Name-" + m_strName);
            return 0.0f;
        }

        // Description slots are numbered from 1, while BuffInfo slots start at 0.
        _nIdx -= 1;

        if (_shLevel > 0)
        {
			switch( (ITEMTYPE.eOPTION)m_cBuffInfo.getBuffType( _nIdx ) )
            {
				// These stat options show the stored value as is. Every other option type is
				// stored in tenths and divided by 10, so value 55 with factor 5 at level 3 shows
				// 5.5 + 2 * 0.5 = 6.5.
				case ITEMTYPE.eOPTION.SKILL_LV_UP:
				case ITEMTYPE.eOPTION.MAGIC_POWER:
				case ITEMTYPE.eOPTION.MAGIC_DEFENSE:
				case ITEMTYPE.eOPTION.SKILL_TOTAL_LV_UP:
				case ITEMTYPE.eOPTION.ATTRIBUTE_CHANGE:
				case ITEMTYPE.eOPTION.ATTRIBUTE_IMMUNE:
                case ITEMTYPE.eOPTION.CONDITION_IMMUNE:
				case ITEMTYPE.eOPTION.WEAPON_PHYSICAL_POWER:
				case ITEMTYPE.eOPTION.WEAPON_MAGIC_POWER:
				case ITEMTYPE.eOPTION.ARMOR_PHYSICAL_DEFENSE:
				case ITEMTYPE.eOPTION.ARMOR_MAGIC_DEFENSE:
				case ITEMTYPE.eOPTION.STRENGTH:
				case ITEMTYPE.eOPTION.DEXTERITY:
				case ITEMTYPE.eOPTION.INTELLIGENCE:
				case ITEMTYPE.eOPTION.CONSTITUTION:
				case ITEMTYPE.eOPTION.PHYSICAL_POWER:
				case ITEMTYPE.eOPTION.PHYSICAL_DEFENSE:
				case ITEMTYPE.eOPTION.HEALTH_POINT:
				case ITEMTYPE.eOPTION.MOVE_SPEED:
				case ITEMTYPE.eOPTION.ATTACK_SPEED:
                    if (!bSetSkillLevel)
					    return m_cBuffInfo.getBuffValue( _nIdx ) + ((_shLevel - 1) * m_cBuffInfo.getBuffValueFactor(_nIdx));

					// After SetSkillLevel the listed stats leave the switch and return the raw
					// stored value below.
					break;

				default:
                    if (!bSetSkillLevel)
					    return ( m_cBuffInfo.getBuffValue( _nIdx ) / 10.0f) + ((_shLevel - 1) * (m_cBuffInfo.getBuffValueFactor(_nIdx) / 10.0f));
                    else
                        return (m_cBuffInfo.getBuffValue(_nIdx) / 10.0f);
			}
        }
        // A level of 0 or below also returns the raw slot value, without the divide by 10.
        return m_cBuffInfo.getBuffValue( _nIdx );
    }

    float coolTime(short _shLevel)
    {
        if (_shLevel > 0 && !bSetSkillLevel)
        {
            // Growth and the per-mille cooldown modifier are applied here only while the fields
            // are unleveled; leveled fields carry whatever SetSkillLevel applied.
            var coolTime = m_fCoolTime + ((_shLevel - 1) * m_fCoolTimeFactor);
            coolTime += coolTime * (m_fSkillCoolDown_Per / 1000);
            // Rounds to one decimal place: 12.345 becomes RoundToInt(123.45) = 123, then 12.3.
            return Mathf.RoundToInt(coolTime * 10) / 10.0f;
        }
        else
            return Mathf.RoundToInt(m_fCoolTime * 10) / 10.0f;
    }

    float buffTick(short _shLevel)
    {
        if (m_cBuffInfo == null)
        {
            Debug.LogError("BuffInfo is null : ID-" + m_nBuffUID + ", Name-" + m_strName);
            return 0.0f;
        }
        float shTickVal = 0;
        if (_shLevel > 0 && !bSetSkillLevel)
        {
            shTickVal = m_cBuffInfo.m_fBuffTick + ((_shLevel - 1) * m_cBuffInfo.m_fBuffTickFactor);
        }
            
        else
        {
            shTickVal = m_cBuffInfo.m_fBuffTick;
        }

        switch (m_cBuffInfo.m_eToken)
        {
            case eCONDITION_TOKEN.REVIVAL:
                {

                    // For the REVIVAL token the tick is shown multiplied by 100, so 0.25 displays
                    // as 25.
                    return  shTickVal * 1000 / 10;
                }
        }

        return shTickVal;
    }

    /// <summary>
    /// Uses the same level rule as durationTime: base 100 with factor 20 gives 140 at level 3
    /// before SetSkillLevel, and after it the stored value is returned as is.
    /// </summary>
    float damageValue(short _shLevel)
    {
        if (_shLevel > 0 && !bSetSkillLevel)
            return m_fDamageValue + ((_shLevel - 1) * m_fDamageValueFactor);
            
            
        else
            return m_fDamageValue;
    }

    float magicDamageValue(short _shLevel)
    {
        if (_shLevel > 0 && !bSetSkillLevel)
            return m_fMagicDamageValue + ((_shLevel - 1) * m_fMagicDamageValueFactor);
            
        else
            return m_fMagicDamageValue;
    }

    float tickValue(short _shLevel)
    {
        if (m_cBuffInfo == null)
        {
            Debug.LogError("BuffInfo is null : ID-" + m_nBuffUID + ", Name-" + m_strName);
            return 0.0f;
        }

        float shTickVal = 0;
        if (_shLevel > 0 && !bSetSkillLevel)
        {
            // Uses the float factor directly, so the fractional part of the growth is kept here,
            // whereas SetSkillLevel truncates it to a short.
            shTickVal =  m_cBuffInfo.m_shTickValue + ((_shLevel - 1) * m_cBuffInfo.m_fTickValueFactor);
        }
        else
        {
            shTickVal = m_cBuffInfo.m_shTickValue;
        }

        switch (m_cBuffInfo.m_eToken)
        {
            case eCONDITION_TOKEN.IL_SEOM:
            case eCONDITION_TOKEN.DOT_HEAL_PER:
            case eCONDITION_TOKEN.TELEPORT_ATTACK:
			case eCONDITION_TOKEN.RISING:
                {
                    // These tokens show tick values in tenths, so 35 displays as 3.5.
                    return shTickVal / 10;
                }		
        }

        return shTickVal;
    }

    float damageActionValue(short _shLevel)
    {
        if (_shLevel > 0 && !bSetSkillLevel)
            return m_fDamageActionValue + ((_shLevel - 1) * m_fActionValueFactor);
            
        return m_fDamageActionValue;
    }

    float damageTick(short _shLevel)
    {
        if (_shLevel > 0 && !bSetSkillLevel)
            return m_fDamageTick + ((_shLevel - 1) * m_fDamageTickFactor);
            
        else
            return m_fDamageTick;
    }

    /// <summary>
    /// Before SetSkillLevel this returns the chance in its table form; afterwards it returns the
    /// tenfold form, because SetSkillLevel multiplies m_fBuffProb by 10.
    /// </summary>
    float buffProperty(short _shLevel)
    {
        if (_shLevel > 0 && !bSetSkillLevel)
            return m_fBuffProb + ((_shLevel - 1) * m_fBuffPropertyFactor);
            
        return m_fBuffProb;
    }

    float magicDamageAbsoluteValue(short _shLevel)
    {
        if (_shLevel > 0 && !bSetSkillLevel)
            return m_fMagicDamageAbsoluteValue + ((_shLevel - 1) * m_fMagicDamageAbsoluteValueFactor);
            
        else
            return m_fMagicDamageAbsoluteValue;
    }

    /// <summary>
    /// Adds untruncated growth here, whereas SetSkillLevel adds the growth cast to int, so the two
    /// can differ by the dropped fraction.
    /// </summary>
    float damageAbsoluteValue(short _shLevel)
    {
        if (_shLevel > 0 && !bSetSkillLevel)
            return m_fDamageAbsoluteValue + ((_shLevel - 1) * m_fDamageAbsoluteValueFactor);
            
        else
            return m_fDamageAbsoluteValue;
    }

    float debuffClearProperty(short _shLevel)
    {
        if (_shLevel > 0 && !bSetSkillLevel)
            return m_fDeBuffClearProb + ((_shLevel - 1) * m_fDebuffClearPropertyFactor);
            
        return m_fDeBuffClearProb;
    }

    // 이벤트 패시브 밸류 타입별 수치변화 정리
    float invokePassiveValue()
    {
        // Divides the integer trigger value by 1000 or by 10 depending on the special passive
        // type: 1500 under KILL_SUCCESS shows 1.5, and 35 under CHECK_HP shows 3.5. Any other type
        // shows the integer unchanged.
        float invokePassiveValue = m_nInvokePassiveValue;
        switch (m_eSpecialPassiveType)
        {
            case eSPECIAL_PASSIVE_TYPE.KILL_SUCCESS: invokePassiveValue /= 1000.0f; break;
            case eSPECIAL_PASSIVE_TYPE.CHECK_HP: invokePassiveValue /= 10.0f; break;
            case eSPECIAL_PASSIVE_TYPE.MELEE_COLLISION: invokePassiveValue /= 10.0f; break;
            case eSPECIAL_PASSIVE_TYPE.ALIVE_ALLY_HIGH: invokePassiveValue /= 1000.0f; break;
            case eSPECIAL_PASSIVE_TYPE.HP_LOW_SUCCESS_BY_ATTACK: invokePassiveValue /= 10.0f; break;
            case eSPECIAL_PASSIVE_TYPE.SPECIAL_PROJECTILE: invokePassiveValue /= 10.0f; break;
            case eSPECIAL_PASSIVE_TYPE.ALIVE_ENEMY: invokePassiveValue /= 1000.0f; break;
            case eSPECIAL_PASSIVE_TYPE.CHECK_HP_ALLY: invokePassiveValue /= 10.0f; break;
            case eSPECIAL_PASSIVE_TYPE.ALIVE_ALLY_LOW: invokePassiveValue /= 1000.0f; break;
            default: break;
        }

        return invokePassiveValue;
    }
#endregion Skill Description getter
}
