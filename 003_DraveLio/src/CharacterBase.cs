/*
 * Holds a character's class, element, grade and per-level stat growth, and turns incoming attacks
 * into damage numbers. Each getTotal*Damage method takes the attacking actor plus defender values
 * and applies, in order, a dodge roll, an ignore-defence roll, a defence-scaled base formula, a
 * critical roll and a shield roll, unless the monster test skips some of them. IsDodge stores the
 * level gap and resets the lerp deviation, and the later steps of the same hit read both values,
 * so dodge has to run first. Every roll draws from one static System.Random shared by all
 * instances.
 */
using UnityEngine;
using System;

public class CharacterBase : ObjectStats
{
	/// <summary>Sound slots of a character (ObjectStats.IDX_SOUND_*).</summary>
	public enum eSOUNDPATH
	{
		ATTACK = 0,
		DEATH = 1,
		SELECT = 2,
	}

	/// <summary>Path of the death effect; empty when the character has none.</summary>
	public string getDeadEffectPath()
	{
		string strPath = getResPath(IDX_RES_DEAD_EFFECT);
		return strPath ?? string.Empty;
	}

	public static readonly int NUM_OF_SKILL = (int)4;

	/// <summary>
	/// One generator shared by every instance and every roll in this class; System.Random is not
	/// safe for concurrent use, so rolls should stay on one thread.
	/// </summary>
	private static readonly System.Random s_oRandom = new System.Random();

	// 캐릭터 설정
	public COMMONTYPE.eCLASS m_eClassType = COMMONTYPE.eCLASS.UNKNOWN;
	public COMMONTYPE.eATTACK m_eAttackType = COMMONTYPE.eATTACK.UNKNOWN;

	// 데미지 처리관련
	protected bool m_bIsDodge;
	public bool isDodge { get { return m_bIsDodge; } }

	/// <summary>
	/// Result of the most recent critical roll; it is also forced to false when the attacker's
	/// critical damage is zero or negative.
	/// </summary>
	protected bool m_bIsCritical;
	public bool isCritical { get { return m_bIsCritical; } }

	/// <summary>
	/// Stats live in TorraLor wrappers. Each property below reads 0, or a default enum, while its
	/// wrapper is null, and creates the wrapper on its first write.
	/// </summary>
	public TORRALOR.TorraLorFloat m_svLevelPerStrength = null;
	public TORRALOR.TorraLorFloat m_svLevelPerDexterity = null;
	public TORRALOR.TorraLorFloat m_svLevelPerIntelligence = null;
	public TORRALOR.TorraLorFloat m_svLevelPerConstitution = null;
	public TORRALOR.TorraLorInt m_svDefaultEquipItemUID = null;
	public TORRALOR.TorraLorByte m_svAttr = null;
	public TORRALOR.TorraLorByte m_svEnchant = null;
	public TORRALOR.TorraLorByte m_svGrade = null;
	public TORRALOR.TorraLorFloat m_svLvDeviation = null;
	public TORRALOR.TorraLorFloat m_svLerpLvDeviation = null;

	/// <summary>
	/// Attacker level minus defender level, written by IsDodge. IsCritical adds it directly to the
	/// critical chance, and paths that skip IsDodge keep the value from the previous call.
	/// </summary>
	public float m_fLvDeviation 
	{
		get
		{
			if(m_svLvDeviation == null)
				return 0;

			return m_svLvDeviation.get();
		}
		set
		{
			if(m_svLvDeviation == null)
				m_svLvDeviation = new TORRALOR.TorraLorFloat();

			m_svLvDeviation.set(value);
		}
	}

	/// <summary>
	/// Fractional damage bonus applied as damage * (1 + value) in both Second damage steps; IsDodge
	/// resets it to 0.
	/// </summary>
	public float m_fLerpLvDeviation
	{
		get
		{
			if(m_svLerpLvDeviation == null)
				return 0;

			return m_svLerpLvDeviation.get();
		}
		set
		{
			if(m_svLerpLvDeviation == null)
				m_svLerpLvDeviation = new TORRALOR.TorraLorFloat();

			m_svLerpLvDeviation.set(value);
		}
	}

	public float m_fLevelPerStrength
	{
		get
		{
			if(m_svLevelPerStrength == null)
				return 0;

			return m_svLevelPerStrength.get();
		}
		set
		{
			if(m_svLevelPerStrength == null)
				m_svLevelPerStrength = new TORRALOR.TorraLorFloat();

			m_svLevelPerStrength.set(value);
		}
	}

	public float m_fLevelPerDexterity
	{
		get
		{
			if(m_svLevelPerDexterity == null)
				return 0;

			return m_svLevelPerDexterity.get();
		}
		set
		{
			if(m_svLevelPerDexterity == null)
				m_svLevelPerDexterity = new TORRALOR.TorraLorFloat();

			m_svLevelPerDexterity.set(value);
		}
	}

	public float m_fLevelPerIntelligence
	{
		get
		{
			if(m_svLevelPerIntelligence == null)
				return 0;

			return m_svLevelPerIntelligence.get();
		}
		set
		{
			if(m_svLevelPerIntelligence == null)
				m_svLevelPerIntelligence = new TORRALOR.TorraLorFloat();

			m_svLevelPerIntelligence.set(value);
		}
	}

	public float m_fLevelPerConstitution
	{
		get
		{
			if(m_svLevelPerConstitution == null)
				return 0;

			return m_svLevelPerConstitution.get();
		}
		set
		{
			if(m_svLevelPerConstitution == null)
				m_svLevelPerConstitution = new TORRALOR.TorraLorFloat();

			m_svLevelPerConstitution.set(value);
		}
	}

	public int m_nDefaultEquipItemUID
	{
		get
		{
			if(m_svDefaultEquipItemUID == null)
				return 0;

			return m_svDefaultEquipItemUID.get();
		}
		set
		{
			if(m_svDefaultEquipItemUID == null)
				m_svDefaultEquipItemUID = new TORRALOR.TorraLorInt();

			m_svDefaultEquipItemUID.set(value);
		}
	}

	/// <summary>
	/// The getter's fallback is Normal, but the constructor writes UNKNOWN, so a constructed
	/// character reads UNKNOWN until it is set.
	/// </summary>
	public eELEMENTTYPE m_eAttr
	{
		get
		{
			if(m_svAttr == null)
				return eELEMENTTYPE.Normal;

			return (eELEMENTTYPE)m_svAttr.get();
		}
		set
		{
			if(m_svAttr == null)
				m_svAttr = new TORRALOR.TorraLorByte();

			m_svAttr.set((byte)value);
		}
	}

	/// <summary>
	/// Stored as a byte: in C#'s default unchecked context, values outside 0..255 wrap, so writing
	/// 256 reads back as 0.
	/// </summary>
	public int m_nEnchant
	{
		get
		{
			if(m_svEnchant == null)
				return 0;

			return m_svEnchant.get();
		}
		set
		{
			if(m_svEnchant == null)
				m_svEnchant = new TORRALOR.TorraLorByte();

			m_svEnchant.set((byte)value);
		}
	}

	public COMMONTYPE.eGRADE m_eGrade
	{
		get
		{
			if(m_svGrade == null)
				return COMMONTYPE.eGRADE.UNKNOWN;

			return (COMMONTYPE.eGRADE)m_svGrade.get();
		}
		set
		{
			if(m_svGrade == null)
				m_svGrade = new TORRALOR.TorraLorByte();

			m_svGrade.set((byte)value);
		}
	}

	/// <summary>
	/// Writes go through the property setters, so every wrapper except the two deviation wrappers
	/// exists once construction ends.
	/// </summary>
	public CharacterBase()
	{
		// *. Character

		m_eClassType = COMMONTYPE.eCLASS.UNKNOWN;
		m_eAttackType = COMMONTYPE.eATTACK.UNKNOWN;

		m_eAttr = eELEMENTTYPE.UNKNOWN;

		m_fLevelPerStrength = 0.0f;
		m_fLevelPerDexterity = 0.0f;
		m_fLevelPerIntelligence = 0.0f;
		m_fLevelPerConstitution = 0.0f;

		m_nDefaultEquipItemUID = 0;
		m_nEnchant = 0;

		m_eGrade = COMMONTYPE.eGRADE.NORMAL;

		// 회피처리
		m_bIsDodge = false;
		m_bIsCritical = false;

		// *. Status

		InitValue(ITEMTYPE.eOPTION.PHYSICAL_POWER_MIN);
		InitValue(ITEMTYPE.eOPTION.PHYSICAL_POWER_MAX);

		InitValue(ITEMTYPE.eOPTION.MAGIC_POWER_MIN);
		InitValue(ITEMTYPE.eOPTION.MAGIC_POWER_MAX);

		InitValue(ITEMTYPE.eOPTION.PROJECTILE_MOVE_SPEED);
	}

	/// <summary>
	/// Decides whether the defender evades. Evade is scaled by 1/10, and each level the attacker
	/// has over the defender lowers the chance by 0.01 points. The method also records the level
	/// gap for the critical and damage steps that follow.
	/// </summary>
	protected bool IsDodge(int _nAttackerLv, int _nDefenderLv, float _fEvade)
	{
		m_bIsDodge = false;

		m_fLvDeviation = _nAttackerLv - _nDefenderLv;
		m_fLerpLvDeviation = 0;

		// Example: evade 200, attacker level 15, defender level 10 gives 20 - 0.05 = 19.95, so
		// rolls 0..19 dodge, which is 20 chances in 100.
		float fEvade = (_fEvade / 10)           // Defence
		- (m_fLvDeviation/ 100);         // Defence

		// A negative chance returns without consuming a roll; a chance of exactly 0 still dodges
		// on a roll of 0.
		if (fEvade < 0.0f)
		{
			return false;
		}
		else
		{
			System.Random oRandom = s_oRandom;
			float UsingRand = (float)oRandom.Next(100);

			if (fEvade >= UsingRand)
			{
				m_bIsDodge = true;
			}
			else
			{
				m_bIsDodge = false;
			}
		}

		return m_bIsDodge;
	}

	public bool IsCritical(float _fAttackerCritical)
	{
		// 크리레벨-방어레벨 치명타율
		float fCritical = (int)((_fAttackerCritical / 10) + (m_fLvDeviation * 1f));	// Defence

		System.Random oRandom = s_oRandom;
		// Next() is non-negative, so the remainder is 0..99.
		int nCritical = (int)(oRandom.Next() % 100);

		if (fCritical >= nCritical)
		{
			m_bIsCritical = true;
		}
		else
		{
			m_bIsCritical = false;
		}

		return m_bIsCritical;
	}

	/// <summary>
	/// Per-mille chance: a rate of 250 succeeds on rolls 0..250, which is 251 in 1000.
	/// </summary>
	public bool IsShieldRate(float _fShieldRate)
	{
		System.Random oRandom = s_oRandom;

		if (_fShieldRate >= oRandom.Next() % 1000)
		{
			return true;
		}

		return false;
	}

	protected float DamageCalculateFirst(float _fTotalPow, float _fTotalDef)
	{
		// Defence gives diminishing reduction: defence 100 and power 500 give 100/200 * 500 = 250.
		return 100 / (100 + _fTotalDef) * _fTotalPow;
	}

	protected float DamageCalculateSecond(float _fTotalPow, float _fTotalDef)
	{
		float fDamage = DamageCalculateFirst(_fTotalPow, _fTotalDef);
		return fDamage + (fDamage * m_fLerpLvDeviation);
	}

	/// <summary>
	/// Critical damage is in per mille: 1500 turns 400 damage into 400 * 1.5 = 600.
	/// </summary>
	protected float DamageCalculateCritical(out bool _bIsCritical, float _fAttackerCritical, float _fAttackerDamage, float _fAttackerCriticalDamage)
	{
		_bIsCritical = IsCritical(_fAttackerCritical);

		// The critical roll has already been drawn from the shared generator; this check only
		// discards its result.
		if (0f >= _fAttackerCriticalDamage)
		{
			_bIsCritical = false;
			m_bIsCritical = false;
		}

		if (_bIsCritical)
		{
			return _fAttackerDamage * (_fAttackerCriticalDamage / 1000f);
		}

		return _fAttackerDamage;
	}

	/// <summary>
	/// A successful shield roll halves the damage; otherwise the damage passes through unchanged.
	/// Either way the result goes into _fTotalDmg.
	/// </summary>
	protected bool DamageCalculateShieldRate(float _fShieldRate, float _fAttackerDamage, ref float _fTotalDmg)
	{
		if (IsShieldRate(_fShieldRate))
		{
			_fTotalDmg = _fAttackerDamage / 2.0f;
			return true;
		}

		_fTotalDmg = _fAttackerDamage;
		return false;
	}

	public float getTotalDamage(
		out bool _bIsCritical,
		out bool _bIsShieldRate,
		ObjectActor _cAtkActor,
		int _nDefenderLv,
		float _fShieldRate,
		float _fTotalPow,
		float _fTotalDef,
		float _fEvade,
		float _fIgnoreDefense)
	{
		// A hero's inventory level is used when present; otherwise the level comes from the
		// character info.
		int nLv = _cAtkActor.m_cInvenHeroInfo == null ? _cAtkActor.m_cCharInfo.m_nLevel : _cAtkActor.m_cInvenHeroInfo.level;
		_bIsShieldRate = false;

		// Non-allies count as monsters when the penalty type is one of the last two POWER_PENALTY
		// entries. Monster attacks skip dodge, ignore-defence and shield, but still roll critical;
		// with no dodge roll, the dodge of an earlier hit is cleared (isDodge is read after the hit).
		// The same test appears in each damage method below.
		bool isMonster = !_cAtkActor.m_bIsAlly && (int)Settings.POWER_PENALTY_TYPE >= Settings.POWER_PENALTY.Length-2;
		if (isMonster) m_bIsDodge = false;

		if (!isMonster)
		{
			// A dodge ends the hit at 0 damage before any further random draws.
			if (IsDodge(nLv, _nDefenderLv, _fEvade))
			{
				_bIsCritical = false;
				return 0.0f;
			}

			System.Random oRandom = s_oRandom;
			// Ignore-defence is per mille: a value of 100 zeroes defence on rolls 0..100, 101 in
			// 1000, before the base formula runs.
			float UsingRand = (float)oRandom.Next(1000);

			if (_fIgnoreDefense >= UsingRand)
			{
				_fTotalDef = 0;
			}
		}

		// Pipeline: base damage with the level-lerp bonus, then the critical multiplier using the
		// attacker's own critical stats, then the shield roll below.
		float fDamage = DamageCalculateCritical(out _bIsCritical, _cAtkActor.InGameAblillity.getStatValue(ITEMTYPE.eOPTION.CRITICAL_PER), DamageCalculateSecond(_fTotalPow, _fTotalDef), _cAtkActor.InGameAblillity.getStatValue(ITEMTYPE.eOPTION.CRITICAL_DAMAGE_PER));
		float fResultDamage = 0;
		if (isMonster)
		{
            fResultDamage = fDamage;
        }
        else if (DamageCalculateShieldRate(_fShieldRate, fDamage, ref fResultDamage))
        {
			_bIsShieldRate = true;
        }

		return fResultDamage;
	}

	public float getTotalMagicDamage(
		out bool _bIsCritical,
		out bool _bIsShieldRate,
		ObjectActor _cAtkActor,
		int _nDefenderLv,
		float _fShieldRate,
		float _fTotalPow,
		float _fTotalDef,
		float _fIgnoreDefense)
	{
		int nLv = _cAtkActor.m_cInvenHeroInfo == null ? _cAtkActor.m_cCharInfo.m_nLevel : _cAtkActor.m_cInvenHeroInfo.level;
		_bIsShieldRate = false;

		bool isMonster = !_cAtkActor.m_bIsAlly && (int)Settings.POWER_PENALTY_TYPE >= Settings.POWER_PENALTY.Length-2;
		if (isMonster) m_bIsDodge = false;

		if (!isMonster)
		{
			// Magic hits pass zero evade, so dodging depends only on levels: at equal levels the
			// chance is 0 and only a roll of 0 dodges (1 in 100); 20 levels below the defender
			// gives 0.2, still only a roll of 0.
			if (IsDodge(nLv, _nDefenderLv, 0))
			{
				_bIsCritical = false;
				return 0.0f;
			}

			System.Random oRandom = s_oRandom;
			float UsingRand = (float)oRandom.Next(1000);

			if (_fIgnoreDefense >= UsingRand)
			{
				_fTotalDef = 0;
			}
		}

		float fDamage = DamageCalculateCritical(out _bIsCritical, _cAtkActor.InGameAblillity.getStatValue(ITEMTYPE.eOPTION.CRITICAL_PER), DamageCalculateSecond(_fTotalPow, _fTotalDef), _cAtkActor.InGameAblillity.getStatValue(ITEMTYPE.eOPTION.CRITICAL_DAMAGE_PER));
		float fResultDamage = 0;
		if (isMonster)
		{
            fResultDamage = fDamage;
        }
        else if (DamageCalculateShieldRate(_fShieldRate, fDamage, ref fResultDamage))
        {
			_bIsShieldRate = true;
        }

		return fResultDamage;
	}

	// skill
	protected float SKillDamageCalculateFirst(float _fTotalPow, float _fTotalDef, float _fSkillPow)
	{
		// Skill defence counts one tenth as much as in the basic formula: defence 100, power 500
		// and skill power 1.2 give 100/110 * 600 ≈ 545.45.
		return 100 / (100 + _fTotalDef / 10) * _fTotalPow * _fSkillPow;
	}

	protected float SKillDamageCalculateSecond(float _fTotalPow, float _fTotalDef, float _fSkillPow)
	{
		float fDamage = SKillDamageCalculateFirst(_fTotalPow, _fTotalDef, _fSkillPow);
		return fDamage + (fDamage * m_fLerpLvDeviation);
	}

	protected float SkillDamageCalculateThread(float _fTotalPow, float _fTotalDef, float _fSkillPow, float _fSkillAttrResist)
	{
		float fDamage = SKillDamageCalculateSecond(_fTotalPow, _fTotalDef, _fSkillPow);
		// Resistance is scaled by skill power and subtracted after the level bonus, so a large
		// resistance can drive the result below zero.
		return fDamage - (_fSkillPow * _fSkillAttrResist);
	}

	/// <summary>
	/// Ignores defence entirely: the result is power times skill power.
	/// </summary>
	protected float HealDamageCalculateSecond(float _fTotalPow, float _fTotalDef, float _fSkillPow)
	{
		return _fTotalPow * _fSkillPow;
	}

	protected float SKillDamageCalculateCritical(out bool _bIsCritical, float _fAttackerCritical, float _fAttackerDamage, float _fAttackerCriticalDamage)
	{
		_bIsCritical = IsCritical(_fAttackerCritical);

		if (0f >= _fAttackerCriticalDamage)
		{
			_bIsCritical = false;
			m_bIsCritical = false;
		}

		if (_bIsCritical)
		{
			return _fAttackerDamage * (_fAttackerCriticalDamage / 1000f);
		}

		return _fAttackerDamage;
	}

	public float getTotalSKillDamage(
		out bool _bIsCritical,
		out bool _bIsShieldRate,
		ObjectActor _cAtkActor,
		int _nDefenderLv,
		float _fShieldRate,
		float _fTotalPow,
		float _fTotalDef,
		float _fSkillPow,
		float _fSkillAttrResist,
		float _fEvade,
		float _fIgnoreDefense)
	{
		int nLv = _cAtkActor.m_cInvenHeroInfo == null ? _cAtkActor.m_cCharInfo.m_nLevel : _cAtkActor.m_cInvenHeroInfo.level;
		_bIsShieldRate = false;

		bool isMonster = !_cAtkActor.m_bIsAlly && (int)Settings.POWER_PENALTY_TYPE >= Settings.POWER_PENALTY.Length-2;
		if (isMonster) m_bIsDodge = false;

		if (!isMonster)
		{
			if (IsDodge(nLv, _nDefenderLv, _fEvade))
			{
				_bIsCritical = false;
				return 0.0f;
			}

			System.Random oRandom = s_oRandom;
			float UsingRand = (float)oRandom.Next(1000);

			if (_fIgnoreDefense >= UsingRand)
			{
				_fTotalDef = 0;
			}
		}


		// Same order as basic damage, but the base comes from the skill formula with resistance
		// applied before the critical multiplier.
		float fDamage = SKillDamageCalculateCritical(out _bIsCritical, _cAtkActor.InGameAblillity.getStatValue(ITEMTYPE.eOPTION.CRITICAL_PER), SkillDamageCalculateThread(_fTotalPow, _fTotalDef, _fSkillPow, _fSkillAttrResist), _cAtkActor.InGameAblillity.getStatValue(ITEMTYPE.eOPTION.CRITICAL_DAMAGE_PER));
		float fResultDamage = 0;

		if (isMonster)
		{
            fResultDamage = fDamage;
        }
        else if (DamageCalculateShieldRate(_fShieldRate, fDamage, ref fResultDamage))
        {
			_bIsShieldRate = true;
        }

		return fResultDamage;
	}

	public float getTotalSKillMagicDamage(
		out bool _bIsCritical,
		out bool _bIsShieldRate,
		ObjectActor _cAtkActor,
		int _nDefenderLv,
		float _fShieldRate,
		float _fTotalPow,
		float _fTotalDef,
		float _fSkillPow,
		float _fSkillAttrResist,
		float _fEvade,
		float _fIgnoreMagicDefense)
	{
		int nLv = _cAtkActor.m_cInvenHeroInfo == null ? _cAtkActor.m_cCharInfo.m_nLevel : _cAtkActor.m_cInvenHeroInfo.level;
		_bIsShieldRate = false;

		bool isMonster = !_cAtkActor.m_bIsAlly && (int)Settings.POWER_PENALTY_TYPE >= Settings.POWER_PENALTY.Length-2;
		if (isMonster) m_bIsDodge = false;

		if (!isMonster)
		{
			if (IsDodge(nLv, _nDefenderLv, _fEvade))
			{
				_bIsCritical = false;
				return 0.0f;
			}

			System.Random oRandom = s_oRandom;
			float UsingRand = (float)oRandom.Next(1000);

			// The magic ignore-defence stat plays the same per-mille role here as ignore-defence
			// does in the physical paths.
			if (_fIgnoreMagicDefense >= UsingRand)
			{
				_fTotalDef = 0;
			}
		}
		float fDamage = SKillDamageCalculateCritical(out _bIsCritical, _cAtkActor.InGameAblillity.getStatValue(ITEMTYPE.eOPTION.CRITICAL_PER), SkillDamageCalculateThread(_fTotalPow, _fTotalDef, _fSkillPow, _fSkillAttrResist), _cAtkActor.InGameAblillity.getStatValue(ITEMTYPE.eOPTION.CRITICAL_DAMAGE_PER));
		float fResultDamage = 0;

		if (isMonster)
		{
            fResultDamage = fDamage;
        }
        else if (DamageCalculateShieldRate(_fShieldRate, fDamage, ref fResultDamage))
        {
			_bIsShieldRate = true;
        }

		return fResultDamage;
	}

	public float getTotalHealDamage(out bool _bIsCritical, ObjectActor _cActor, int _nDefenderLv, float _fTotalPow, float _fSkillPow)
	{
		// Heals skip dodge, defence and shield; they only scale power by skill power and then roll
		// a critical.
		float stepOne = _fTotalPow * _fSkillPow;

		// The critical chance still adds m_fLvDeviation, which holds whatever the last IsDodge
		// call on this object stored.
		float stepTwo = SKillDamageCalculateCritical(out _bIsCritical, _cActor.InGameAblillity.getStatValue(ITEMTYPE.eOPTION.CRITICAL_PER), stepOne, _cActor.InGameAblillity.getStatValue(ITEMTYPE.eOPTION.CRITICAL_DAMAGE_PER));
		return stepTwo;
	}

	public float getTotalHealMagicDamage(out bool _bIsCritical, ObjectActor _cActor, int _nDefenderLv, float _fTotalPow, float _fSkillPow)
	{
		float stepOne = _fTotalPow * _fSkillPow;

		float stepTwo = SKillDamageCalculateCritical(out _bIsCritical, _cActor.InGameAblillity.getStatValue(ITEMTYPE.eOPTION.CRITICAL_PER), stepOne, _cActor.InGameAblillity.getStatValue(ITEMTYPE.eOPTION.CRITICAL_DAMAGE_PER));
		return stepTwo;
	}
}
