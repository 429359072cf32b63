/*
 * Holds one monster's data and turns its pattern UIDs into drops and AI. Integer values each live
 * in a wrapper object behind an int property. These include money, score, chapter, stage index and
 * the reward, spoil and AI pattern UIDs. Each property reads 0 until first set and creates its
 * wrapper on that first write. The reward and spoil methods look up a RewardInfo by UID in
 * RewardManager and leave the rolling or listing to it, with spoils split into separate weapon,
 * armor and jewel patterns. getAIPattern resolves the AI UID through AIPatternManager, and
 * IsAvatarMonster reads only the resource key.
 */
using UnityEngine;
using System.Collections.Generic;
using TORRALOR;

public class MonsterInfo : CharacterBase
{
    /// <summary>
    /// Resource path slots of the frame-animated monster UI (see ObjectStats' slots); 0, 9 and 10
    /// stay the model and icon paths.
    /// </summary>
    public enum eResourcePath
    {
        CAST_ALTAS = 1,
        PROGRESS_ALTAS = 2,
        PROGRESS_SPRITE = 3,
        FRAMEANIM = 4,
        EFFECT_ALTAS = 5,
        EFFECT_SPRITE_NAME = 6,
        ICON = 7,
        BODY_ATLAS = 8,
        FRAME1 = 11,
        FRAME2 = 12,
        FRAME3 = 13,
        FRAME4 = 14,
    }

    /// <summary>Sound slots; slot 0 holds the native animation sound.</summary>
    public enum eSoundpath
    {
        eNATIVE = 0,
        eATTACK = 1,
    }

    public bool     m_bIsBoss = false;

    public eMonsterAppearMode m_eAppearMode;

    public COMMONTYPE.eDifficultyOfStage m_eDifficult;

    public int m_nWaveIdx;

    public int m_nFormation;

    public static readonly int NUM_OF_REWARD_ITEM_SLOT = 1;

    public static readonly int NUM_OF_SKILL_AI_SLOT = 5;

    /// <summary>
    /// Every wrapped value below follows this pattern. The getter returns 0 while the wrapper is
    /// null, so an unset value and a stored 0 look the same to callers. The setter creates the
    /// wrapper on its first write.
    /// </summary>
    public TorraLorInt m_svGameMoney;
    public int m_nGameMoney
    {
        get { return (m_svGameMoney != null) ? m_svGameMoney.get() : 0; }
        set
        {
            if (m_svGameMoney == null)
                m_svGameMoney = new TorraLorInt();

            m_svGameMoney.set(value);
        }
    }
    public TorraLorInt m_svScore;
    public int m_nScore
    {
        get { return (m_svScore != null) ? m_svScore.get() : 0; }
        set
        {
            if (m_svScore == null)
                m_svScore = new TorraLorInt();

            m_svScore.set(value);
        }
    }

    /// <summary>
    /// Reward pattern UID looked up by getReward, getRewardResultList and getRewardAllList. A value
    /// of 0 or below makes the two list methods return null without any lookup.
    /// </summary>
    public TorraLorInt m_svRewardPatternID;
    public int m_nRewardPatternID
    {
        get { return (m_svRewardPatternID != null) ? m_svRewardPatternID.get() : 0; }
        set
        {
            if (m_svRewardPatternID == null)
                m_svRewardPatternID = new TorraLorInt();

            m_svRewardPatternID.set(value);
        }
    }

    /// <summary>
    /// Spoil pattern UIDs, picked in getSpoilReward by type 0 (weapon), 1 (armor) or 2 (jewel), and
    /// merged in that same order by getSpoilRewardList.
    /// </summary>
    public TorraLorInt m_svSpoilWeaponRewardPatternID;
    public int m_nSpoilWeaponRewardPatternID
    {
        get { return (m_svSpoilWeaponRewardPatternID != null) ? m_svSpoilWeaponRewardPatternID.get() : 0; }
        set
        {
            if (m_svSpoilWeaponRewardPatternID == null)
                m_svSpoilWeaponRewardPatternID = new TorraLorInt();

            m_svSpoilWeaponRewardPatternID.set(value);
        }
    }    
    public TorraLorInt m_svSpoilArmorRewardPatternID;
    public int m_nSpoilArmorRewardPatternID
    {
        get { return (m_svSpoilArmorRewardPatternID != null) ? m_svSpoilArmorRewardPatternID.get() : 0; }
        set
        {
            if (m_svSpoilArmorRewardPatternID == null)
                m_svSpoilArmorRewardPatternID = new TorraLorInt();

            m_svSpoilArmorRewardPatternID.set(value);
        }
    }
    public TorraLorInt m_svSpoilJewelRewardPatternID;
    public int m_nSpoilJewelRewardPatternID
    {
        get { return (m_svSpoilJewelRewardPatternID != null) ? m_svSpoilJewelRewardPatternID.get() : 0; }
        set
        {
            if (m_svSpoilJewelRewardPatternID == null)
                m_svSpoilJewelRewardPatternID = new TorraLorInt();

            m_svSpoilJewelRewardPatternID.set(value);
        }
    }

    /// <summary>
    /// UID read by getAIPattern; 0 or below means the monster has no AI pattern.
    /// </summary>
    public TorraLorInt m_svAIPatternInfoUID;
    public int m_nAIPatternInfoUID
    {
        get { return (m_svAIPatternInfoUID != null) ? m_svAIPatternInfoUID.get() : 0; }
        set
        {
            if (m_svAIPatternInfoUID == null)
                m_svAIPatternInfoUID = new TorraLorInt();

            m_svAIPatternInfoUID.set(value);
        }
    }

    public TorraLorInt m_svChapter;
    public int m_nChapter
    {
        get { return (m_svChapter != null) ? m_svChapter.get() : 0; }
        set
        {
            if (m_svChapter == null)
                m_svChapter = new TorraLorInt();

            m_svChapter.set(value);
        }
    }
    public TorraLorInt m_svStageIdx;
    public int m_nStageIdx
    {
        get { return (m_svStageIdx != null) ? m_svStageIdx.get() : 0; }
        set
        {
            if (m_svStageIdx == null)
                m_svStageIdx = new TorraLorInt();

            m_svStageIdx.set(value);
        }
    }

    public string m_strResKey;

    public bool IsAvatarMonster
    {
        get 
        {
            // Needs m_strResKey to be non-null, which the constructor ensures by setting it to
            // empty. For example, "AVATAR_BODY" gives true, "AVATAR_HEAD" gives false and an empty
            // key gives false.
            return (m_strResKey.StartsWith("AVATAR") && !m_strResKey.EndsWith("HEAD"));
        }
    }

	/// <summary>
	/// Assigning through the properties creates the money, score and AI wrappers right away; the
	/// other wrappers stay null until they are set.
	/// </summary>
	public MonsterInfo()
	{		
		m_bIsBoss				= false;		
		m_nGameMoney			= 0;
		m_nScore				= 0;		
		m_nAIPatternInfoUID		= 0;
        m_strResKey             = string.Empty;
	}

	/// <summary>
	/// Runs only when the garbage collector finalizes the object, and only clears references.
	/// </summary>
	~MonsterInfo()
	{
		m_svGameMoney               = null;
		m_svScore                   = null;
		m_svLvDeviation             = null;
		m_svLerpLvDeviation         = null;
		m_svRewardPatternID         = null;
		m_svSpoilWeaponRewardPatternID      = null;
		m_svSpoilArmorRewardPatternID       = null;
		m_svSpoilJewelRewardPatternID       = null;
		m_svAIPatternInfoUID        = null;
		m_svChapter                 = null;
		m_svStageIdx                = null;
		m_strResKey                 = null;
	}

    /// <summary>
    /// Rolls one drop from the reward pattern into _sReward. It returns false only when no pattern
    /// has the stored UID. A true result means the lookup succeeded, not that an item dropped,
    /// because a missed roll leaves _sReward unchanged.
    /// </summary>
    public bool getReward(ref Reward _sReward, System.Random _cRandom, int _nIdx, float _fItemBonus)
    {
        RewardInfo sRewardPatton = RewardManager.getInstance().getItem<RewardInfo>(RewardManager.eSEARCH_TYPE.SEARCH_UID, m_nRewardPatternID);

        if (sRewardPatton == null)
            return false;

        object cItem = sRewardPatton.getReward(ref _sReward, _cRandom);

        return true;
    }

    /// <summary>
    /// Rolls every entry of the pattern separately and returns the hits as new Reward objects. Null
    /// means the UID is unset or unknown; an empty list means nothing was hit.
    /// </summary>
    public List<Reward> getRewardResultList(System.Random _cRandom)
    {
        if (m_nRewardPatternID <= 0)
            return null;

        RewardInfo sRewardPatton = RewardManager.getInstance().getItem<RewardInfo>(RewardManager.eSEARCH_TYPE.SEARCH_UID, m_nRewardPatternID);

        if (sRewardPatton == null)
            return null;

        return sRewardPatton.getRewardResultList(_cRandom);
    }

    /// <summary>
    /// Returns the pattern's own stored list, not a copy, so changes made by callers reach the
    /// pattern. It returns null when the UID is unset or unknown, or when the pattern has no
    /// entries yet.
    /// </summary>
    public List<Reward> getRewardAllList()
    {
        if (m_nRewardPatternID <= 0)
            return null;

        RewardInfo sRewardPatton = RewardManager.getInstance().getItem<RewardInfo>(RewardManager.eSEARCH_TYPE.SEARCH_UID, m_nRewardPatternID);

        if (sRewardPatton == null)
            return null;

        if (sRewardPatton.getRewardList() == null)
            return null;

        return sRewardPatton.getRewardList();
    }

    /// <summary>
    /// Works like getReward but on one spoil pattern chosen by _nType. Any type other than 0, 1 or
    /// 2 leaves the pattern null and returns false.
    /// </summary>
    public bool getSpoilReward(ref Reward _sReward, System.Random _cRandom, int _nIdx, int _nType)
    {
        RewardInfo sSpoilRewardPatton = null;

        switch(_nType)
        {
            case 0:
                sSpoilRewardPatton = RewardManager.getInstance().getItem<RewardInfo>(RewardManager.eSEARCH_TYPE.SEARCH_UID, m_nSpoilWeaponRewardPatternID);
                break;            

            case 1:
                sSpoilRewardPatton = RewardManager.getInstance().getItem<RewardInfo>(RewardManager.eSEARCH_TYPE.SEARCH_UID, m_nSpoilArmorRewardPatternID);
                break;

            case 2:
                sSpoilRewardPatton = RewardManager.getInstance().getItem<RewardInfo>(RewardManager.eSEARCH_TYPE.SEARCH_UID, m_nSpoilJewelRewardPatternID);
                break;
        }

        if (sSpoilRewardPatton == null)
            return false;

        object cItem = sSpoilRewardPatton.getReward(ref _sReward, _cRandom);

        return true;
    }

    /// <summary>
    /// Merges the weapon, armor and jewel spoil lists into one new list, skipping entries already
    /// added. Reward does not override Equals, so Contains compares references. Only the same
    /// object shared by two patterns is skipped, not two entries with equal UIDs. A missing pattern
    /// is passed over, and with none found the result is empty.
    /// </summary>
    public List<Reward> getSpoilRewardList()
    {
        List<Reward> aSpoilRewardList = new List<Reward>();
        List<Reward> aSpoilRewardPattonList = new List<Reward>();
        RewardInfo sRewardPatton = null;

        sRewardPatton = RewardManager.getInstance().getItem<RewardInfo>(RewardManager.eSEARCH_TYPE.SEARCH_UID, m_nSpoilWeaponRewardPatternID);
        if (sRewardPatton != null)
        {
            aSpoilRewardPattonList = sRewardPatton.getRewardList();

            foreach (Reward sReward in aSpoilRewardPattonList)
            {
                if (aSpoilRewardList.Contains(sReward))
                    continue;

                aSpoilRewardList.Add(sReward);
            }
        }

        sRewardPatton = RewardManager.getInstance().getItem<RewardInfo>(RewardManager.eSEARCH_TYPE.SEARCH_UID, m_nSpoilArmorRewardPatternID);
        if (sRewardPatton != null)
        {
            aSpoilRewardPattonList = sRewardPatton.getRewardList();

            foreach (Reward sReward in aSpoilRewardPattonList)
            {
                if (aSpoilRewardList.Contains(sReward))
                    continue;

                aSpoilRewardList.Add(sReward);
            }
        }

        sRewardPatton = RewardManager.getInstance().getItem<RewardInfo>(RewardManager.eSEARCH_TYPE.SEARCH_UID, m_nSpoilJewelRewardPatternID);
        if (sRewardPatton != null)
        {
            aSpoilRewardPattonList = sRewardPatton.getRewardList();

            foreach (Reward sReward in aSpoilRewardPattonList)
            {
                if (aSpoilRewardList.Contains(sReward))
                    continue;

                aSpoilRewardList.Add(sReward);
            }
        }

        return aSpoilRewardList;
    }

    /// <summary>
    /// Returns null without a lookup when the UID is 0 or below; otherwise returns whatever
    /// AIPatternManager finds for that UID.
    /// </summary>
    public AIPatternInfo getAIPattern()
    {
        if (m_nAIPatternInfoUID <= 0)
            return null;

        return AIPatternManager.getInstance().getItem<AIPatternInfo>(AIPatternManager.eSEARCH_TYPE.SEARCH_UID,
                m_nAIPatternInfoUID);
    }
}
