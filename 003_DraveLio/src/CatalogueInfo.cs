/*
 * Holds one catalogue entry: an identifier, an achievement category and subcategory, a reward
 * count and up to ten item identifiers. AddItemUID stores identifiers by slot and creates the
 * ten-slot array on its first call. getItemUIDList, getItemUIDCount and HasItemUID read them back.
 * Until that first call the array is null: getItemUIDList then returns null, while getItemUIDCount
 * returns 0 and HasItemUID returns false.
 */
using UnityEngine;

public class CatalogueInfo
{
    public enum eTYPE : int
    {
        UNKNOWN = -1,
        HEROES = 0,      
        EPIC_AVATAR,
        WEAPON,
        ARMOR,
        EPIC_SWORD,
    }

    /// <summary>
    /// Values fall in three explicit bands: 1 to 4 for arena and daily dungeons, 5 to 19 for the
    /// fifteen chapters, and 101 to 115 for chapter collection, with MAX following as 116. So
    /// CHAPTER_n is 4 + n and COLLECT_CHAPTER_n is 100 + n.
    /// </summary>
    public enum eACHIEVEMENTTYPE : int
    {
        NONE = 0,
        // Arena
        ARENA = 1,
        DAILY_DUNGEON_EASY = 2,
        DAILY_DUNGEON_NORMAL,
        DAILY_DUNGEON_HARD,
        // Chapters
        CHAPTER_1 = 5,
        CHAPTER_2,
        CHAPTER_3,
        CHAPTER_4,
        CHAPTER_5,
        CHAPTER_6,
        CHAPTER_7,
        CHAPTER_8,
        CHAPTER_9,
        CHAPTER_10,
        CHAPTER_11,
        CHAPTER_12,
        CHAPTER_13,
        CHAPTER_14,
        CHAPTER_15,

        // Collect
        COLLECT_CHAPTER_1 = 101,
        COLLECT_CHAPTER_2,
        COLLECT_CHAPTER_3,
        COLLECT_CHAPTER_4,
        COLLECT_CHAPTER_5,
        COLLECT_CHAPTER_6,
        COLLECT_CHAPTER_7,
        COLLECT_CHAPTER_8,
        COLLECT_CHAPTER_9,
        COLLECT_CHAPTER_10,
        COLLECT_CHAPTER_11,
        COLLECT_CHAPTER_12,
        COLLECT_CHAPTER_13,
        COLLECT_CHAPTER_14,
        COLLECT_CHAPTER_15,
        MAX,

    }

    public enum eACHIEVEMENTSUBCATEGORY : int
    {
        NONE = 0,
        ARENA_STORE_WEAPON,
        ARENA_STORE_ARMOR,
        DAILY_DUNGEON_STORE_WEAPON,
        DAILY_DUNGEON_STORE_ARMOR,
        ADVENTURE_WEAPON,
        ADVENTURE_ARMOR,
        CRAFT_WEAPON,
        CRAFT_ARMOR
    }

    public static byte NUM_MAX_ITEM_UID;

    public int m_nUID;
    public eACHIEVEMENTTYPE m_eCategory;
    public eACHIEVEMENTSUBCATEGORY m_eSubCategory;
    /// <summary>
    /// Stays null until the first AddItemUID call, and slots that were never set hold 0.
    /// </summary>
    int[] m_nItemUIDs;
    public short m_shRewardCount;

    public CatalogueInfo()
    {
        m_nUID = 0;
        m_eCategory = eACHIEVEMENTTYPE.NONE;
        m_eSubCategory = eACHIEVEMENTSUBCATEGORY.NONE;
        m_nItemUIDs = null;
        m_shRewardCount = 0;
    }

    public int[] getItemUIDList{ get { return m_nItemUIDs; } }

    /// <summary>
    /// Counts only positive slots, so unfilled zero slots are skipped. With identifiers 7 and 12
    /// stored in slots 0 and 4 of the ten, the result is 2. It returns 0 when nothing was ever
    /// added.
    /// </summary>
    public int getItemUIDCount()
    {
        int nCount = 0;
        if (m_nItemUIDs == null)
            return nCount;
        for (int i = 0; i < m_nItemUIDs.Length; i++)
        {
            if (0 < m_nItemUIDs[i])
                nCount++;
        }
        return nCount;
    }

    ~CatalogueInfo()
    {
        m_nUID = 0;
        m_eCategory = eACHIEVEMENTTYPE.NONE;
        m_eSubCategory = eACHIEVEMENTSUBCATEGORY.NONE;
        m_shRewardCount = 0;
        if (m_nItemUIDs != null)
        {
            for (int i = 0; i < m_nItemUIDs.Length; i++)
            {
                m_nItemUIDs[i] = 0;
            }
            m_nItemUIDs = null;
        }
    }

    public void AddItemUID(int _nIndex, int _nUID)
    {
        // The array is created before the index and value are checked, so even a rejected call
        // leaves a ten-slot array of zeros behind.
        if (m_nItemUIDs == null)
            m_nItemUIDs = new int[10];


        if (_nIndex < 0 || m_nItemUIDs.Length <= _nIndex)
            return;

        // Zero and negative identifiers are ignored and the slot keeps its previous value, so only
        // positive identifiers ever enter the array, matching what getItemUIDCount counts.
        if (_nUID <= 0)
            return;

        // Writing the same index twice overwrites the earlier identifier.
        m_nItemUIDs[_nIndex] = _nUID;
    }

    /// <summary>
    /// Scans all ten slots in order. Passing 0 returns true whenever the array exists and any slot
    /// is still unfilled, because unfilled slots hold 0.
    /// </summary>
    public bool HasItemUID( int _nUID)
    {
        if (null == m_nItemUIDs)
            return false;

        for (int i = 0; i < m_nItemUIDs.Length; ++i)
        {
            if (m_nItemUIDs[i] == _nUID)
                return true;
        }

        return false;
    }

    public string getSubCategoryToString()
    {
        switch( m_eSubCategory)
        {
            case eACHIEVEMENTSUBCATEGORY.ARENA_STORE_WEAPON:
                break;
            case eACHIEVEMENTSUBCATEGORY.ARENA_STORE_ARMOR:
                break;
            case eACHIEVEMENTSUBCATEGORY.DAILY_DUNGEON_STORE_WEAPON:
                break;
            case eACHIEVEMENTSUBCATEGORY.DAILY_DUNGEON_STORE_ARMOR:
                break;
            case eACHIEVEMENTSUBCATEGORY.ADVENTURE_WEAPON:
                break;
            case eACHIEVEMENTSUBCATEGORY.ADVENTURE_ARMOR:
                break;
            case eACHIEVEMENTSUBCATEGORY.CRAFT_WEAPON:
                break;
            case eACHIEVEMENTSUBCATEGORY.CRAFT_ARMOR:
                break;
        }

        string strCategoryName = string.Empty;
        return strCategoryName;
    }
}
