/*
 * Base stat record holding a UID, level, display names, description keys, and two fixed-size
 * string arrays of resource and sound paths addressed by the static slot constants. The
 * constructor sizes the arrays from NUM_OF_RES_PATH and NUM_OF_SOUND, and the slot methods check
 * each index against those counts, returning null or doing nothing when it is out of range.
 * Description getters turn stored keys into text through StringsManager.
 */
using TORRALOR;

/**
캐릭터 스텟 정보, 이걸 기본으로 각 상태에 따른 값을 가진다.
*/
public class ObjectStats : BaseStats
{
    public static int IDX_RES_CHAR              = 0;    // 이미지 리소스 캐릭터
    public static int IDX_WEAPON_RES            = 1;    // 이미지 리소스 무기
    public static int IDX_RES_PROJECTILE        = 2;    // 이미지 리소스 발사체
    public static int IDX_RES_WEAPON_EFFECT     = 3;    // 이미지 리소스 무기 이펙트 
    public static int IDX_RES_BODY_EFFECT       = 4;    // 이미지 리소스 몸체 이펙트
    public static int IDX_RES_ATK_EFFECT        = 5;    // 이미지 리소스 공격 이펙트
    public static int IDX_RES_DMG_EFFECT        = 6;    // 이미지 리소스 피격 이펙트
    public static int IDX_RES_DEAD_EFFECT       = 7;    // 이미지 리소스 사망 이펙트
    public static int IDX_RES_RUN_EFFECT        = 8;    // 이미지 리소스 이동 이펙트
    public static int IDX_RES_ICON_ATLAS        = 9;    // 아이콘 이미지 리소스 
    public static int IDX_RES_ICON              = 10;   // 이미지 리소스
    public static int IDX_RES_SKILL_CUTIN_ICON_1_ATLAS = 11;        // 스킬  컷인 이미지
    public static int IDX_RES_SKILL_CUTIN_ICON_1 = 12;
    public static int IDX_RES_SKILL_CUTIN_ICON_2_ATLAS = 13;        // 스킬  컷인 이미지
    public static int IDX_RES_SKILL_CUTIN_ICON_2 = 14; 
	
    /// <summary>
    /// Must stay one above the highest IDX_RES_ slot (14), because the arrays are allocated with it
    /// and every index check compares against it.
    /// </summary>
    public static int NUM_OF_RES_PATH       = 15;// 리소스 패스 최대.

    public static int IDX_SOUND_ATTACK = 0;                           // 공격
    public static int IDX_SOUND_DEAD = 1;                             // 죽었을때 
    public static int IDX_SOUND_SELECT = 2;                           // 선택 사용 하지 않음
    public static int NUM_OF_SOUND = 3;

    ///// Data Manager가 해주는 멤버 변수
    public int m_nUID;
    public TorraLorInt m_svLevel;
    /// <summary>
    /// The getter returns 0 until the wrapper exists; the constructor creates it by setting 0.
    /// </summary>
    public int m_nLevel
    {
        get { return (m_svLevel != null) ? m_svLevel.get() : 0; }
        set
        {
            if (m_svLevel == null)
                m_svLevel = new TorraLorInt();

            m_svLevel.set(value);
        }
    }

    public string m_strName;
    protected string[] m_strResPathList;
    protected string[] m_strSoundPathList;
    public string m_strDesc;

    public string m_strClassDesc;

    public string m_strCn;
    public string m_strUserNickName;

    public ObjectStats()
	{
        m_nUID              = 0;
        m_strName           = Constants.TPString.Empty;
        m_strUserNickName   = Constants.TPString.Empty;
		m_nLevel			= 0;
        m_strResPathList    = new string[NUM_OF_RES_PATH];
        m_strSoundPathList  = new string[NUM_OF_SOUND];
	}

    ~ObjectStats()
    {
        m_strDesc = Constants.TPString.Empty;
        m_strUserNickName = Constants.TPString.Empty;
        m_strCn = Constants.TPString.Empty;
        m_strName = Constants.TPString.Empty;
        m_svLevel = null;
        m_strResPathList = null;
        m_strSoundPathList = null;
    }

    #region Res_Path
    public void setResPath(string[] _strPathList)
    {
        // Stores the caller's array itself, not a copy, so later writes through either reference
        // are seen by both. getResPathClone is the copying counterpart.
        m_strResPathList = _strPathList;
    }

    public void setResPath(int _nIdx, string _strPath)
    {
        // 인덱스 체크
        if (_nIdx < 0 || _nIdx >= NUM_OF_RES_PATH) 
            return;

        // 포인터 체크
        if (m_strResPathList == null)
            m_strResPathList = new string[NUM_OF_RES_PATH];

        m_strResPathList[_nIdx] = _strPath;
    }

    /// <summary>
    /// Defaults to slot 0 (IDX_RES_CHAR). It returns null for an out-of-range index, a missing
    /// array or an empty slot, so callers need only one null test.
    /// </summary>
    public virtual string getResPath(int _nIdx = 0)
    {
        if (_nIdx < 0 || _nIdx >= NUM_OF_RES_PATH) 
            return null;

        if (m_strResPathList == null)
            return null;

        if (m_strResPathList[_nIdx] == null)
            return null;

        return m_strResPathList[_nIdx];
    }
    #endregion

    #region Sound_Path
    public void setSoundPathList(string[] _strSoundPathList)
    {
        m_strSoundPathList = _strSoundPathList;
    }

    public void setSoundPath(int _nIdx, string _strPath)
    {
        if (_nIdx < 0 || _nIdx >= NUM_OF_SOUND)
            return;

        // Unlike setResPath, this does not create a missing sound array, so the write is dropped.
        if (m_strSoundPathList == null)
            return;

        m_strSoundPathList[_nIdx] = _strPath;
    }
    
    public virtual string getSoundPath(int _nIdx)
    {
        if (_nIdx < 0 || _nIdx >= NUM_OF_SOUND) 
            return null;

        if (m_strSoundPathList == null || m_strSoundPathList[_nIdx] == null)
            return null;

        return m_strSoundPathList[_nIdx];
    }
    #endregion
	///// Data Manager가 해주는 멤버 변수
    public string[] getResPathClone()
    {
        // Array Clone makes a shallow copy, and since strings are immutable the copy is
        // independent of this object's array.
        return (string[])m_strResPathList.Clone();
    }
    public string[] getSoundPathClone()
    {
        return (string[])m_strSoundPathList.Clone();
    }
    public void setDescription(string _strDescKey)
    {
        m_strDesc = _strDescKey;
    }
    /// <summary>
    /// m_strDesc holds a key, not text. A null or empty key gives null; otherwise the key is
    /// resolved through StringsManager. getDescriptKey returns the raw key.
    /// </summary>
    public string getDescription()
    {
        if (string.IsNullOrEmpty(m_strDesc))
            return null;

        return StringsManager.getInstance().getDescriptions(m_strDesc);
    }

    public string getDescriptKey()
    {
        return m_strDesc;
    }

    public void setClassDescription(string _strValue)
    {
        m_strClassDesc = _strValue;
    }

    /// <summary>
    /// Resolved the same way as getDescription, from the key stored by setClassDescription.
    /// </summary>
    public string getClassDescription()
    {
        if (string.IsNullOrEmpty(m_strClassDesc))
            return null;

        return StringsManager.getInstance().getDescriptions(m_strClassDesc);
    }
}
