/*
 * Holds one reward entry: item UID, count and the chance value m_fProperty. Each value sits in a
 * wrapper behind a property; getters read 0 while a wrapper is null, and setters create it.
 */
using UnityEngine;
using TORRALOR;

public class Reward
{
    public TorraLorInt m_svUID;
    public int m_nUID
    {
        get { return (m_svUID != null) ? m_svUID.get() : 0; }
        set
        {
            if (m_svUID == null)
                m_svUID = new TorraLorInt();

            m_svUID.set(value);
        }
    }

    public TorraLorInt m_svCount;
    public int m_nCount
    {
        get { return (m_svCount != null) ? m_svCount.get() : 0; }
        set
        {
            if (m_svCount == null)
                m_svCount = new TorraLorInt();

            m_svCount.set(value);
        }
    }

    public TorraLorFloat m_svProperty;
    public float m_fProperty
    {
        get { return (m_svProperty != null) ? m_svProperty.get() : 0f; }
        set
        {
            if (m_svProperty == null)
                m_svProperty = new TorraLorFloat();

            m_svProperty.set(value);
        }
    }

    /// <summary>
    /// Both constructors set every property, so all three wrappers exist after construction.
    /// </summary>
    public Reward()
    {
        m_nUID = 0; 
        m_nCount = 0; 
        m_fProperty = 0; 
    }

    /// <summary>
    /// RewardInfo.getRewardResultList builds its result copies through this constructor.
    /// </summary>
    public Reward(int _nItemUID, int _nCount, float _fProperty)
    {
        m_nUID = _nItemUID;
        m_nCount = _nCount;
        m_fProperty = _fProperty;
    }

    ~Reward()
    {
        m_svUID = null;
        m_svCount = null;
        m_svProperty = null;
    }
}
