using System;
using UnityEngine;


/// <summary>
/// Buff, Debuff Information Class
/// </summary>
[System.Serializable]
public class BuffInfo : ICloneable
{
	/// <summary>Number of BuffType/BuffValue slots (the table columns 1..5).</summary>
	public const int DEF_MAX_BUFFTYPEVALUE = 5;
	public const int MAX_BUFF_VALUE = DEF_MAX_BUFFTYPEVALUE;

	public	static int	MAX_BUFFTYPE;

	public int			m_nUID;

	public eSKILLBUFFTYPE	m_eBuffType;									// Buff, Debuff Type
	public float			m_fDurationTime;								// Buff, Debuff Duration Time [sec]
	public float			m_fDurationTimeFactor;							// Buff, Debuff Duration Time Factor
	public float			m_fBuffTick;									// Buff, Debuff Duration Time, between ticks [sec] (ex. 6 [sec] active buff, tick = 2 [sec], Buff's Tick Value is shTickValue, so 2 [sec] * n = shTickValue)
	public float			m_fBuffTickFactor;								// Buff, Debuff Tick Factor
	public short			m_shTickValue;									// Buff, Debuff Tick Value
	public float			m_fTickValueFactor;								// Buff, Debuff Tick Value Factor
	public eCONDITION_TOKEN	m_eToken;										// Buff, Debuff's Special Action Token
	public string			m_strBodyEff;									// Buff, Debuff's Body Effect Filename
	public string			m_strIconResAtlas;								// Buff, Debuff's Atlas (SpriteAtlas)
	public string			m_strIconRes;									// Buff, Debuff's Icon Image File (mid format)
	private short[]			m_shBuffTypeList		= null;					// Buff, Debuff for Status:
	private float[]			m_fBuffValueList		= null;					// Buff, Debuff for Status
	private float[]			m_fBuffValueFactorList	= null;					// Buff, Debuff for Status Factor

	public BuffInfo()
	{
		if( !init() )
		{
			Debug.LogError( Define.GetMsg( 432 ) );
			return;
		}
	}

	object ICloneable.Clone()
	{
		return Common.Util.CloneObject( this );
	}

	~BuffInfo()
	{
	}

	public bool init()
	{
		m_nUID				= 0;
		m_eBuffType			= eSKILLBUFFTYPE.SKILL_BUFFTYPE_UNKNOWN;
		m_fDurationTime		= 0.0f;
		m_fDurationTimeFactor	= 0.0f;
		m_fBuffTick			= 0.0f;
		m_fBuffTickFactor	= 0.0f;
		m_shTickValue		= 0;
		m_fTickValueFactor	= 0.0f;
		m_eToken			= eCONDITION_TOKEN.NONE;
		m_strBodyEff		= string.Empty;
		m_strIconResAtlas	= string.Empty;
		m_strIconRes		= string.Empty;
		// The three stat lists stay null until a setter allocates them, and the getters read 0 at
		// any index meanwhile.
		m_shBuffTypeList	= null;
		m_fBuffValueList	= null;
		m_fBuffValueFactorList	= null;

		return true;
	}

	public BuffInfo Clone()
	{
		return (this as ICloneable).Clone() as BuffInfo;
	}
    public int getBuffType(int _nIndex)
	{
        if (m_shBuffTypeList == null)
        {
            return 0;
        }

        return m_shBuffTypeList[_nIndex];
    }

    public void setBuffType(int _nIndex, short _shValue)
    {
		if (m_shBuffTypeList == null)
		{
            // Type, value and factor lists are each allocated at five slots on first set, so
            // indexes run 0 to 4. Slot i of each list describes the same stat.
            m_shBuffTypeList = new short[5];// short.MaxValue을 사용하면 되지만.. 메모리 낭비가...;
		}

        m_shBuffTypeList[_nIndex] = _shValue;
    }

    public float getBuffValue(int _nIndex)
    {

        if (m_fBuffValueList == null)
        {
            return 0.0f;
        }

        return m_fBuffValueList[_nIndex];
    }

    public void setBuffValue(int _nIndex, float _fValue)
    {

		if (m_fBuffValueList == null)
		{
			m_fBuffValueList = new float[5];
		}

        m_fBuffValueList[_nIndex] = _fValue;
    }

    public float getBuffValueFactor(int _nIndex)
    {

        if (m_fBuffValueFactorList == null)
        {
            return 0.0f;
        }

        return m_fBuffValueFactorList[_nIndex];
    }

    public void setBuffValueFactor(int _nIndex, float _fValue)
    {

		if (m_fBuffValueFactorList == null)
		{
			m_fBuffValueFactorList = new float[5];
		}

        m_fBuffValueFactorList[_nIndex] = _fValue;
    }


    // Get Buff Type, using equipment option
    public int getBuffValueFromOption(ITEMTYPE.eOPTION _eOption)
    {
        // Returns -1 when the type list is unset or no slot matches. A stored value of -1 looks
        // the same as no match.
        if (m_shBuffTypeList == null)
        {
            return -1;
        }

        // Unfilled slots hold 0, so an option equal to 0 matches the first unfilled slot.
        for (int i = 0; i < m_shBuffTypeList.Length; ++i)
        {
            if (m_shBuffTypeList[i] == (int)_eOption)
            {
                // 찾았으면 실수를 정수로 형변환해서 리턴
                return (int)m_fBuffValueList[i];
            }
        }

        return -1;
    }

    // List에 추가할 버프, 디버프, 패시브가 적용되는지 확인
    public bool IsAddListTargetBuffDebuffPassive()
    {
        // 일단, 흡수 토큰은 리스트에 추가하지 않는다
        switch (m_eToken)
        {
            case eCONDITION_TOKEN.IL_SEOM:
                return false;

            default:
                break;
        }

        // Every token except IL_SEOM is added, NONE included.
        return true;
    }
}
