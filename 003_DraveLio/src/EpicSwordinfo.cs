/*
 * Describes one epic sword entry: its identifier, atlas and texture names, and up to three item
 * identifiers placed by slot through AddItemUID. The three-slot array is created on the first
 * AddItemUID call. Before that, getItemList returns null, the count is 0 and getItemUID_by_Index
 * returns -1.
 */
using UnityEngine;

public class EpicSwordInfo
{
    public static int NUM_MAX_UID;

    public int m_nUID;
    int[] m_nItemUIDs;

    public string m_strAtlas;
    public string m_strTexName;

    public EpicSwordInfo()
    {
        m_nUID = 0;
        m_nItemUIDs = null;
        m_strAtlas = string.Empty;
        m_strTexName = string.Empty;
    }

    public int[] getItemList{ get{ return m_nItemUIDs; } }

    /// <summary>
    /// Reports the array length, so after any AddItemUID call it is 3 regardless of how many slots
    /// were filled.
    /// </summary>
    public int getItemUIDListCount{ get{
            if( m_nItemUIDs == null )
                return 0;
            return m_nItemUIDs.Length;
        } }

    ~EpicSwordInfo()
    {
        m_nUID = 0;
        m_strAtlas = string.Empty;
        m_strTexName = string.Empty;
        if (m_nItemUIDs != null)
        {
            for (int i = 0; i < m_nItemUIDs.Length; i++)
            {
                m_nItemUIDs[i] = 0;
            }
            m_nItemUIDs = null;
        }
    }

    public void AddItemUID( int _nIndex, int _nUID)
    {
        if (m_nItemUIDs == null)
            m_nItemUIDs = new int[3];


        // Indexes outside 0 to 2 are ignored. Any value, including 0 or a negative one, is stored.
        if (_nIndex < 0 || m_nItemUIDs.Length <= _nIndex)
            return;

        m_nItemUIDs[_nIndex] = _nUID;
    }

    /// <summary>
    /// -1 marks both a missing array and an index outside 0 to 2, whereas an unfilled slot returns
    /// 0.
    /// </summary>
    public int getItemUID_by_Index( int _nIndex)
    {
        if (m_nItemUIDs == null)
            return -1;

        if (0 > _nIndex || m_nItemUIDs.Length <= _nIndex)
            return -1;


        return m_nItemUIDs[_nIndex];
    }
}
