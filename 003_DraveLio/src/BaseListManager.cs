/*
 * A generic keyed store with a lazily created shared instance: a subclass passes itself as C and
 * gets a Dictionary<K1, T> along with lookup, add, remove and clear helpers. init allocates the
 * dictionary and is virtual, so subclasses can add their own setup. Most helpers treat a null
 * dictionary as empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class BaseListManager<C, T, K1> where C : new()
{
    protected Dictionary<K1, T> m_dicList;

    static C m_pInstance;

    static readonly object INSTANCE_LOCK = new object();
    //. 인스턴스
    public static C getInstance()
    {
        if (m_pInstance == null)
        {
            // Double-checked lock: the null test is repeated inside the lock so two threads cannot
            // both create an instance. init runs once in the constructor and again here, and a
            // false result leaves the shared instance at default.
            lock (INSTANCE_LOCK)
            {
                if (m_pInstance == null)
                {
                    m_pInstance = new C();
                    if (!(m_pInstance as BaseListManager<C, T, K1>).init())
                        m_pInstance = default(C);
                }
            }
        }
        return m_pInstance;
    }

    /// <summary>
    /// Finalizing any instance resets the shared instance, so the next getInstance call creates a
    /// new one.
    /// </summary>
    ~BaseListManager()
    {
        m_pInstance = default(C);
    }

    //. 생성자
    public BaseListManager()
    {
        if(!init())
            Debug.LogError("!!! CREATE INSTANCE FAIL !!!");
    }

    //. init Base List
    public virtual bool init()
    {
        m_dicList           = new Dictionary<K1, T>();
        return true;
    }

    //. Get List
    public Dictionary<K1, T> getList()
    {
        return m_dicList;
    }

    //. 사이즈 체크
    public int Count()
    {
        if (null == m_dicList)
            return 0;

        return m_dicList.Count;
    }

    //. 키 값 존재 여부 확인
    public bool containsKey(K1 _lKey)
    {
        if (null == m_dicList)
            return false;

        return m_dicList.ContainsKey(_lKey);
    }

    //. Get Value With Key
    public T getValueWithKey(K1 _lKey)
    {

        if (null == m_dicList)
            return default(T);


        T ret;
        if (m_dicList.TryGetValue(_lKey, out ret))
        {
            return ret;
        }

        return default(T);
    }

    //. Get 과 Check 동시에 처리
    public bool getValueWithKey(K1 _lKey, out T ret)
    {
        if (m_dicList.TryGetValue(_lKey, out ret))
        {
            return true;
        }

        ret = default(T);

        return false;
    }

    //. Get Value With Key
    public void getValueWithKeyClass(K1 _lKey, ref T ResultClass)
    {

        // ResultClass is written only when the key exists; when the key is missing or the
        // dictionary is null, the caller's value stays as it was.
        if (null == m_dicList)
            return;

        T value;
        if (m_dicList.TryGetValue(_lKey, out value))
        {
            ResultClass = m_dicList[_lKey];
        }
    }

    //. Value 넣는 부분.
    public virtual void setValue(K1 _lKey, T _value)
    {
        if (null == m_dicList)
        {
            m_dicList = new Dictionary<K1, T>();
        }

        // The first value wins: a duplicate key is ignored instead of overwriting the stored
        // value, and a null dictionary is created on demand just before this check.
        if (m_dicList.ContainsKey(_lKey))
            return;

        m_dicList.Add(_lKey, _value);
    }

    public void removeValue(K1 _lKey)
    {
        if (null == m_dicList)
            return;

        bool bRet = m_dicList.Remove(_lKey);
    }

    //. Clear Values
    public void clearValues()
    {
        if (null == m_dicList)
            return;

        m_dicList.Clear();
    }
}
