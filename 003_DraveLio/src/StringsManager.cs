using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class StringsManager : MultiTypeBaseListManager<StringsManager>
{
	public static int IDX_STRINGS = 0;
	public static int IDX_DESCRIPTIONS = 1;
	public static int IDX_ABILLITYDESC = 2;
	public static int IDX_GAME_TIPS = 3;
	public static int IDX_ACHIEVEMENT = 4;
	public static int IDX_BUFFLIST = 5;
	public static int IDX_CHAPTERDATA = 6;
	public static int IDX_COST_ETC = 7;

	public static int IDX_ETC = 8;
	public static int IDX_GACHA = 9;
	public static int IDX_HERO = 10;
	public static int IDX_ITEM = 11;
	public static int IDX_MONSTER = 12;
	public static int IDX_RAID = 13;
	public static int IDX_SHOPDATA = 14;
	public static int IDX_SKILL = 15;
	public static int IDX_TUTORIAL = 16;
	public static int IDX_SETOPTION = 17;
	public static int IDX_ADVICE = 18;

	public static int NUMBER_OF_DATA = 19;


	private string m_strLanguage;

	/// <summary>Strings keys of the push-notice option messages.</summary>
	public const string STRING_SET_PUSH_NOTICE_ON = "STRING_SET_PUSH_NOTICE_ON";
	public const string STRING_SET_PUSH_NOTICE_OFF = "STRING_SET_PUSH_NOTICE_OFF";
	public const string STRING_SET_PUSH_NOTICE_WEEK = "STRING_SET_PUSH_NOTICE_WEEK";

	/// <summary>First number of the event Strings keys (read as getStrings(number)); these files give no value.</summary>
	public static int COMMON_STRING_EVENT_KEY_START;

	/// <summary>Folder of the world boss effect prefabs; a path equal to it names no effect.</summary>
	public const string PATH_WORLDBOSS_PREFIX = "Prefabs/Effect/WorldBoss/";

	/// <summary>
	/// The atlas path of an eATLAS key, read from the resource atlas table; the key itself when the
	/// table has no entry.
	/// </summary>
	public static string getAtlasName(string _strAtlasKey)
	{
		if (string.IsNullOrEmpty(_strAtlasKey))
			return string.Empty;
		return MultiTypeBaseListManager<ResourceManager>.getInstance().getValueAtlasPath(_strAtlasKey) ?? _strAtlasKey;
	}

	/// <summary>
	/// The sprite name of an eATLAS_SP key, read from the resource atlas table; the key itself when
	/// the table has no entry.
	/// </summary>
	public static string getAtlasSP(string _strSpriteKey)
	{
		if (string.IsNullOrEmpty(_strSpriteKey))
			return string.Empty;
		return MultiTypeBaseListManager<ResourceManager>.getInstance().getValueSpriteName(_strSpriteKey) ?? _strSpriteKey;
	}

	/// <summary>The Strings entry for the key, from the loaded instance.</summary>
	public static string GetString(string _strKey)
	{
		return getInstance().getStrings(_strKey);
	}

	/// <summary>The Strings entry whose key is the number.</summary>
	public static string GetString(int _nKey)
	{
		return getInstance().getStrings(_nKey);
	}

	public StringsManager() : base()
	{
		if(!init())
		{
			Debug.LogError("데이타 리스트 데이타 확인 요망");
		}
	}
	private static string[] STR_ANIMATION = new string[(int)eANIMATIONCLIP.MAX];
	public override bool init()
	{
		// Every init call resets the language to this value, whatever setLanguage stored before.
		m_strLanguage = "korean";

		// Slots are inserted in ascending order 0 to 18. ArrayList.Insert only accepts an index up
		// to Count, so reordering these lines throws. Each slot number must match its IDX_
		// constant, and the count must stay equal to NUMBER_OF_DATA.
		m_pData = new ArrayList(NUMBER_OF_DATA);


		// IDX_STRINGS
		m_pData.Insert(0, new Dictionary<string, string>());
		// IDX_DESCRIPTIONS
		m_pData.Insert(1, new Dictionary<string, string>());
		// IDX_ABILLITYDESC
		m_pData.Insert(2, new Dictionary<string, SkillDesc>());
		// IDX_GAME_TIPS
		m_pData.Insert(3, new Dictionary<string, string>());
		// IDX_ACHIEVEMENT
		m_pData.Insert(4, new Dictionary<string, string>());
		// IDX_BUFFLIST
		m_pData.Insert(5, new Dictionary<string, string>());
		// IDX_CHAPTERDATA
		m_pData.Insert(6, new Dictionary<string, string>());
		// IDX_COST_ETC
		m_pData.Insert(7, new Dictionary<string, string>());

		// IDX_ETC
		m_pData.Insert(8, new Dictionary<string, string>());
		// IDX_GACHA
		m_pData.Insert(9, new Dictionary<string, string>());
		// IDX_HERO
		m_pData.Insert(10, new Dictionary<string, string>());
		// IDX_ITEM
		m_pData.Insert(11, new Dictionary<string, string>());
		// IDX_MONSTER
		m_pData.Insert(12, new Dictionary<string, string>());
		// IDX_RAID
		m_pData.Insert(13, new Dictionary<string, string>());
		// IDX_SHOPDATA
		m_pData.Insert(14, new Dictionary<string, string>());
		// IDX_SKILL
		m_pData.Insert(15, new Dictionary<string, string>());
		// IDX_TUTORIAL
		m_pData.Insert(16, new Dictionary<string, string>());
		// IDX_SETOPTION
		m_pData.Insert(17, new Dictionary<string, string>());
		// IDX_ADVICE
		m_pData.Insert(18, new Dictionary<string, string>());

		return true;
	}


	/// <summary>
	/// This must run before GetAnimationString, or every entry it returns is still null.
	/// </summary>
	public void InitAnimationString()
	{
		for (int i = 0; i < (int)eANIMATIONCLIP.MAX; ++i)
			STR_ANIMATION[i] = ((eANIMATIONCLIP)i).ToString();
	}

	public static string GetAnimationString(eANIMATIONCLIP _eClip)
	{
		// ERROR and MAX are excluded, so only clips strictly between them index the cached names.
		if (_eClip <= eANIMATIONCLIP.ERROR || _eClip >= eANIMATIONCLIP.MAX)
			return "ERROR";

		return STR_ANIMATION[(int)_eClip];
	}

	public void setValue(int _nTypeIdx, string _strKey, string _strValue)
	{
		if (m_pData == null)
			return;

		if (_nTypeIdx >= NUMBER_OF_DATA || 0 > _nTypeIdx)
			return;

		if (m_pData[_nTypeIdx] == null)
			return;

		// On a duplicate key the first value is kept and the new one is only logged.
		if ((m_pData[_nTypeIdx] as Dictionary<string, string>).ContainsKey(_strKey))
		{
			Debug.Log("already add this _strKey" + _strKey);
			return;
		}
		(m_pData[_nTypeIdx] as Dictionary<string, string>).Add(_strKey, _strValue);
	}

	public void setValueSkillDesc(int _nTypeIdx, string _strKey, int _nType, string _strValue)
	{
		if (m_pData == null)
			return;

		if (_nTypeIdx >= NUMBER_OF_DATA || 0 > _nTypeIdx)
			return;

		if (m_pData[_nTypeIdx] == null)
			return;

		// Game tips hold plain strings, so the SkillDesc cast is refused for that slot.
		if (_nTypeIdx == IDX_GAME_TIPS)
			return;
		if ((m_pData[_nTypeIdx] as Dictionary<string, SkillDesc>).ContainsKey(_strKey))
			{
				Debug.LogError("already add this _strKey" + _strKey);
				return;
			}
			(m_pData[_nTypeIdx] as Dictionary<string, SkillDesc>).Add(_strKey, new SkillDesc(_nType, _strValue));
	}

	///////////////////////////////////////////////////////////////////////////////////////////////////////
	// getter
	/// <summary>
	/// 기본 값을 얻어온다.
	/// </summary>
	/// <param name="_strKey"></param>
	/// <returns></returns>
	public string getValue(int _nIndex, string _strKey)
	{
		if (m_pData == null)
			return "data null";

		if (_nIndex >= NUMBER_OF_DATA || 0 > _nIndex)
			return "index error :" + _nIndex;

		if (m_pData[_nIndex] == null)
			return "data none :" + _strKey;

		// Unlike the other getters, a missing key throws KeyNotFoundException here instead of
		// returning error text.
		return (m_pData[_nIndex] as Dictionary<string, string>)[_strKey];
	}

	/// <summary>
	/// 기본 값을 얻어온다.
	/// </summary>
	/// <param name="_strKey"></param>
	/// <returns></returns>
	public SkillDesc getValueSkillDesc(int _nIndex, string _strKey)
	{
		if (m_pData == null)
			return null;

		if (_nIndex >= NUMBER_OF_DATA || 0 > _nIndex)
			return null;

		if (m_pData[_nIndex] == null)
			return null;

		if (!(m_pData[_nIndex] as Dictionary<string, SkillDesc>).ContainsKey(_strKey))
			return null;

		return (m_pData[_nIndex] as Dictionary<string, SkillDesc>)[_strKey];
	}

	/// <summary>
	/// 게임팁 항목에 있는 어미를 얻어온다.
	/// </summary>
	/// <param name="_strKey"></param>
	/// <returns></returns>
	public string getGameTips(string _strKey)
	{
		if (m_pData == null)
			return "";

		// When the table is not loaded at all, this returns an empty string rather than error
		// text.
		if (m_pData[IDX_GAME_TIPS] == null)
			return "m_pData[IDX_GAME_TIPS] null";

		if (!(m_pData[IDX_GAME_TIPS] as Dictionary<string, string>).ContainsKey(_strKey))
			return "not found";

		return (m_pData[IDX_GAME_TIPS] as Dictionary<string, string>)[_strKey];
	}

	/// <summary>
	/// 지역화된 스트링 중 Stirngs에 있는 문자열을 얻어온다.
	/// </summary>
	/// <param name="_strKey"></param>
	/// <returns></returns>
	public string getStrings(string _strKey)
	{
		if (m_pData == null)
			return "data null";

		if (m_pData[IDX_STRINGS] == null)
			return "data none :" + _strKey;

		// A null or empty key returns text and never reaches ContainsKey, which would throw on
		// null.
		if (_strKey == null || _strKey.Length <= 0)
			return "_key is null";

		if (!(m_pData[0] as Dictionary<string, string>).ContainsKey(_strKey))
			return "data none :" + _strKey;

		return (m_pData[0] as Dictionary<string, string>)[_strKey];
	}

	/// <summary>
	/// The Strings entry whose key is the number.
	/// </summary>
	public string getStrings(int _nKey)
	{
		return getStrings(_nKey.ToString());
	}

	/// <summary>
	/// Every failure returns null here, so callers can tell that the text is absent. getStrings
	/// returns visible error text instead.
	/// </summary>
	public string getServerFailStrings(string _strKey)
	{
		if (m_pData == null)
			return null;

		if (m_pData[IDX_STRINGS] == null)
			return null;

		if (_strKey == null || _strKey.Length <= 0)
			return null;

		if (!(m_pData[0] as Dictionary<string, string>).ContainsKey(_strKey))
			return null;

		return (m_pData[0] as Dictionary<string, string>)[_strKey];
	}

	public string getStrings(int _nIdx, string _strKey)
	{
		if (m_pData == null)
			return "data null";

		// Some callers pass a Strings key with its default text instead of a table index: a number
		// past the tables is read that way.
		if (_nIdx >= NUMBER_OF_DATA || _nIdx < 0)
			return getServerFailStrings(_nIdx.ToString()) ?? _strKey;

		if (m_pData[_nIdx] == null)
			return "data none :" + _strKey;

		if (_strKey == null || _strKey.Length <= 0)
			return "_key is null";

		if (!(m_pData[_nIdx] as Dictionary<string, string>).ContainsKey(_strKey))
			return "data none :" + _strKey;

		return (m_pData[_nIdx] as Dictionary<string, string>)[_strKey];
	}

	/// <summary>
	/// 지역화된 스트링 중 Descriptions에 있는 문자열을 얻어온다.
	/// </summary>
	/// <param name="_strKey"></param>
	/// <returns></returns>
	public string getDescriptions(string _strKey)
	{
		if (m_pData == null)
			return "data null";

		if (m_pData[IDX_DESCRIPTIONS] == null)
			return "data none :" + _strKey;

		if (_strKey == null || _strKey.Length <= 0)
			return "_key is null";

		if (!(m_pData[1] as Dictionary<string, string>).ContainsKey(_strKey))
			return "data none :" + _strKey;

		return (m_pData[1] as Dictionary<string, string>)[_strKey];
	}

	/// <summary>
	/// 언어를 설정해 준다.
	/// </summary>
	/// <param name="_strLang"></param>
	public void setLanguage(string _strLang)
	{
		m_strLanguage = _strLang;
	}

	/// <summary>
	/// 설정된 언어를 얻어온다.
	/// </summary>
	/// <returns></returns>
	public string getLanguage()
	{
		return m_strLanguage;
	}

	public string getEtcStrings(string _strKey)
	{
		if (m_pData == null)
        {
            // ERROR : 최초설치 시 커넥션 팝업창 선택 관련 수정 > 최초설치 후 바로 > 때 에러 나는 현상 file error
            return " ";
        }

		// Index 8 is IDX_ETC. A null key reaches ContainsKey and throws ArgumentNullException.
		if (m_pData[8] == null)
			return "m_pData[9] null";

		if (!(m_pData[8] as Dictionary<string, string>).ContainsKey(_strKey))
			return "data none :" + _strKey;

		return (m_pData[8] as Dictionary<string, string>)[_strKey];
	}
}
