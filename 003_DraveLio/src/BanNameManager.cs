/*
 * Checks names entered by players against an allowed-character pattern and a per-language list of
 * banned words, and loads a slang list into ChatManager. Banned words come from a table named
 * after the client language. They are stored lower-cased in one list per language index taken from
 * GlobalVariables.m_eLanguageCode. IsBanString fills the current language's list on first use,
 * then tests the pattern and finally the banned words. setSLangList reads a separate slang table
 * and passes each word to ChatManager instead of keeping it here.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Data;
using System.Xml.Serialization;
using System.Text.RegularExpressions;

public class BanWord
{
    public string m_strWord;
}

public class BanNameManager : ManagerBase<BanNameManager>
{
    /// <summary>
    /// Result of IsBanString; a pattern failure is reported before any banned-word hit is checked.
    /// </summary>
    public enum eBanNameType
    {
        EBNT_NONE = 0,      //. 정상
        EBNT_PATTERN,       //. 패턴에 맞지 않음.
        EBNT_KEYWARD,       //. 금지어에 해당
    }

    /// <summary>
    /// Number of per-language lists; the language code is used directly as the index into them.
    /// </summary>
    static int TYPE_MAX = 16;

    /// <summary>
    /// One list per language index. clearValues sets the array to null, and IsBanString rebuilds it
    /// when it finds it null.
    /// </summary>
    public List<BanWord>[] m_BanNameList;

    //. 생성자
    public BanNameManager()
    {
        if (m_BanNameList == null)
        {
            m_BanNameList = new List<BanWord>[TYPE_MAX];
            for (int nCnt = 0; nCnt < TYPE_MAX; nCnt++)
                m_BanNameList[nCnt] = new List<BanWord>();
        }
    }

    //. 소멸자
    ~BanNameManager()
    {
        clearValues();
    }

    public override void clearValues()
    {
        base.clearValues();

        if (m_BanNameList != null)
        {
            for (int i = 0; i < m_BanNameList.Length; i++)
                m_BanNameList[i].Clear();

            m_BanNameList = null;
        }
    }

    /// <summary>
    /// Adds the word to the current language's list; the same BanWord object is not added twice.
    /// </summary>
    public void AddFilterList(BanWord _strValue)
    {
        int nLangType = (int)GlobalVariables.m_eLanguageCode;

        if (null == m_BanNameList)
            return;

        if (m_BanNameList[nLangType].Contains(_strValue))
            return;

        m_BanNameList[nLangType].Add(_strValue);
    }

    public eBanNameType IsBanString(string _strValue)
    {
        int nLangType = (int)GlobalVariables.m_eLanguageCode;
        if (null == m_BanNameList)
        {
            m_BanNameList = new List<BanWord>[TYPE_MAX];
            for (int nCnt = 0; nCnt < TYPE_MAX; nCnt++)
                m_BanNameList[nCnt] = new List<BanWord>();
        }

        // An empty list for the current language triggers a load from the reserved-word table, so
        // the first check in each language reads the database.
        if(  0 >= m_BanNameList[nLangType].Count )
            setBanNameList<string, BanWord>();

        string strConditional = _strValue.ToLower();
        // The test runs on the lower-cased name and passes only characters from this class; an
        // empty string matches because of the * quantifier.
        string strPattern = @"^[0-9,a-z,A-Z,가-힣,@]*$";
        if (!Regex.IsMatch(strConditional, strPattern))
            return eBanNameType.EBNT_PATTERN;

        // Each character is also lower-cased and tested on its own against the same pattern.
        char[] chs = _strValue.ToCharArray();
        for (int i = 0; i < chs.Length; i++)
        {
            strConditional = chs[i].ToString().ToLower();
            if (!Regex.IsMatch(strConditional, strPattern))
                return eBanNameType.EBNT_PATTERN;
        }

        strConditional = _strValue.ToLower();
        if (null != m_BanNameList && null != m_BanNameList[nLangType])
        {
            for (int i = 0; i < m_BanNameList[nLangType].Count; i++)
            {
                // This is a substring match: a stored word such as "abc" flags the name "xabcy".
                if (0 <= strConditional.IndexOf(m_BanNameList[nLangType][i].m_strWord.ToLower()))
                    return eBanNameType.EBNT_KEYWARD;
            }
        }

        return eBanNameType.EBNT_NONE;
    }

    /// <summary>
    /// Loads the reserved-word table for the client language; a language setting of "en-US" gives
    /// the table name system_reserved_word_en_us. Nothing changes if the language index is outside
    /// the list array, or if the table is missing or empty.
    /// </summary>
    public void setBanNameList<K, T>() where T : new()
    {
        DataTable dtList = null;

        int nLangType = (int)GlobalVariables.m_eLanguageCode;
        if (0 > nLangType || m_BanNameList.Length <= nLangType)
            return;


        string strTableName = string.Format("system_reserved_word_{0}", Settings.CLIENT_LANGUAGE.ToLower());
        strTableName = strTableName.Replace("-", "_");
        if (SQLiteManager.getInstance.isExistTable(strTableName))
        {
            if (SQLiteManager.getInstance.getData(ref dtList, string.Format("SELECT * FROM {0} ", strTableName)))
            {
                if (null == dtList || 0 == dtList.Rows.Count)
                    return;

                K keyData = default(K);
                T outData = default(T);

                for (int i = 0; i < dtList.Rows.Count; i++)
                {
                    if (null == dtList.Rows[i])
                        continue;

                    // parsingDetailBanName both builds the BanWord and adds it to the list; the
                    // returned key is only checked for null.
                    keyData = (K)parsingDetailBanName<T>(ref outData, dtList.Rows[i], nLangType);
                    if (null == keyData)
                        continue;
                }
            }
        }
    }

    /// <summary>
    /// Returns the raw WORD text as the key but stores a lower-cased copy, so IsBanString compares
    /// lower case with lower case.
    /// </summary>
    public object parsingDetailBanName<T>(ref T _out, DataRow _cDataRow, int _nType = 0) where T : new()
    {
        object nRet = _cDataRow["WORD"].ToString();

        _out = new T();

        BanWord cInfo = _out as BanWord;
        if (null != cInfo)
        {
            cInfo.m_strWord = nRet.ToString().ToLower();
        }

        AddFilterList(cInfo);

        return nRet;
    }

    public void setSLangList<K, T>() where T : new()
    {
        DataTable dtList = null;

        int nLangType = (int)GlobalVariables.m_eLanguageCode;

        string strTableName = string.Format("system_slang_{0}", Settings.CLIENT_LANGUAGE.ToLower());
        strTableName = strTableName.Replace("-", "_");
        if (SQLiteManager.getInstance.isExistTable(strTableName))
        {
            if (SQLiteManager.getInstance.getData(ref dtList, string.Format("SELECT * FROM {0} ", strTableName)))
            {
                if (null == dtList || 0 == dtList.Rows.Count)
                    return;

                K keyData = default(K);
                T outData = default(T);

                // The chat filter is cleared only after rows are found, so a missing or empty
                // slang table leaves the previous chat filter in place.
                SingletonTemplate<ChatManager>.Instance.ClearFilterList();

                for (int i = 0; i < dtList.Rows.Count; i++)
                {
                    if (null == dtList.Rows[i])
                        continue;

                    keyData = (K)parsingDetailSLang<T>(ref outData, dtList.Rows[i], nLangType);
                    if (null == keyData)
                        continue;
                }
            }
        }
    }

    public object parsingDetailSLang<T>(ref T _out, DataRow _cDataRow, int _nType = 0) where T : new()
    {
        object nRet = _cDataRow["WORD"].ToString();

        _out = new T();

        BanWord cInfo = _out as BanWord;
        if (null != cInfo)
        {
            cInfo.m_strWord = nRet.ToString().ToLower();
        }

        // Slang words go to ChatManager lower-cased and are not kept in m_BanNameList.
        SingletonTemplate<ChatManager>.Instance.AddFilterList(cInfo.m_strWord);

        return nRet;
    }
}
