using UnityEngine;
using TORRALOR;

public struct PropertyInfo<T>
{
    public T m_Data;

    public TorraLorInt m_svProperty;
    public int m_nProperty
    {
        get { return (m_svProperty != null) ? m_svProperty.get() : 0; }
        set
        {
            if (m_svProperty == null)
                m_svProperty = new TorraLorInt();

            m_svProperty.set(value);
        }
    }

    public PropertyInfo(T _Data, int _nProperty)
    {
        m_Data = _Data;
        // A struct constructor must assign every field. The wrapper starts null and is created by the
        // m_nProperty setter, and once created the wrapper is shared by copies of the struct.
        m_svProperty = null;
        m_nProperty = _nProperty;
    }   
}
