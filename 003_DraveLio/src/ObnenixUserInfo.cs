/*
 * Holds one user's profile, ranking and messaging fields, filled from a string-keyed dictionary.
 * Init puts every field it touches back to an "unset" value (-1, empty string, false, null). Set
 * then walks the dictionary, matches each key against StringTable entries through IsKey, and
 * parses the value into the matching field. Unmatched keys are ignored, so calling Init before Set
 * gives the untouched fields known values.
 */
using System.Collections.Generic;

using UnityEngine;

using App.StaticHolders;

public class ObnenixUserInfo
{
	public string			m_strObnenixUserID;
	public string			m_strObnenixUserName;
	public string			m_strUserNickName;			// Local Nickname
	public string			m_strCountryLocation;

	public string			m_strProfileImageURL;
	public string			m_strHashedTalkUserId;
	public bool				m_bMessageBlocked;
	
	public int				m_nStatus;
	public bool				m_bVerified;
	public int				m_nRepresentUID;
	public int				m_nRepresentLevel;
	public int				m_nRankerHeroLevel = 1;
	public int				m_nType;
	public long				m_lExp;
	public int				m_nIndex;
	public long				m_lDate;
	public long				m_lLastDate;
	public int				m_nGameDB;

	public bool				m_bIsNew;
	public bool				m_bIsObnenix;
	public bool				m_bIsPlayed;

	public int				m_nRemainSec;
	public int				m_nRank;
	public int				m_nScore;
	
	public long				m_lLastTicketSendTime;
	
	public string			m_strSleepUserCode;

	// 프로필 화면에서 세팅하는 값.
	public Texture			m_texProfile;

	/// <summary>
	/// -1 marks numeric fields as unset, but m_nRankerHeroLevel returns to 1, the same default as
	/// its declaration.
	/// </summary>
	public void Init()
	{
		m_strObnenixUserID = string.Empty;
		m_strCountryLocation = string.Empty;

		m_strProfileImageURL = string.Empty;
		m_strHashedTalkUserId = string.Empty;
		m_strObnenixUserName = string.Empty;
		m_strUserNickName = string.Empty;

		m_bMessageBlocked = false;

		m_nStatus = -1;
		m_bVerified = false;
		m_nIndex = -1;
		m_nRepresentUID = -1;
		m_lDate = -1L;
		m_nGameDB = -1;
		m_lExp = -1L;

		m_bIsNew = false;
		m_bIsObnenix = false;
		m_bIsPlayed = false;

		m_nRemainSec = -1;
		m_nScore = -1;

		m_lLastTicketSendTime = -1L;

		m_nRank = -1;

		// 프로필 관련 변수 초기화.
		m_texProfile = null;
		m_nRankerHeroLevel = 1;
	}

	/// <summary>
	/// bSetObnenix only decides which name field the name keys fill. _dicObjects is read and never
	/// changed.
	/// </summary>
	public void Set( ref Dictionary< string, object > _dicObjects, bool bSetObnenix )
	{
		string id = string.Empty;
		string value = string.Empty;

		foreach( var item in _dicObjects )
		{
			id = string.Empty;
			value = string.Empty;

			// Null keys, null values and values whose text is empty are skipped, so they leave the
			// current field value in place.
			if( item.Key != null && item.Value != null )
			{
				id		= item.Key;
				value	= item.Value.ToString();

				if( id == null || id.Length <= 0 || value == null || value.Length <= 0 )
				{
					continue;
				}

				// Each branch accepts any of its listed StringTable entries, so several key
				// spellings can fill one field. Branches are tested in order, and the first match
				// wins.
				if( IsKey( id, 49396, 105105, 91046, 50591 ) )
				{
					m_strObnenixUserID			= value.Trim();
				}
				else if( IsKey( id, 46849 ) )
				{
					// int.Parse and long.Parse throw on non-numeric text, which ends Set early and
					// keeps the fields already assigned.
					m_nScore					= int.Parse(value);
				}
				else if( IsKey( id, 105118 ) )
				{
					m_strProfileImageURL		= value;
				}
				else if( IsKey( id, 105167 ) )
				{
					// The flag is false only when the value equals StringTable entry 10889. Any
					// other non-empty text sets it to true.
					m_bMessageBlocked			= !value.Equals( StringTable.Get( 10889 ) );
				}
				else if( IsKey( id, 105214 ) )
				{
					m_lLastTicketSendTime		= long.Parse( value );
				}
				else if( IsKey( id, 105267 ) )
				{
					m_strSleepUserCode			= value;
				}
				else if( IsKey( id, 105294 ) )
				{
					m_lDate						= long.Parse(value);
				}
				else if( IsKey( id, 105303, 105324, 45630 ) )
				{
					m_nGameDB					= int.Parse(value);
				}
				else if( IsKey( id, 105349, 105378, 45579 ) )
				{
					if( bSetObnenix == true )
					{
						m_strObnenixUserName		= value;
					}
					else
					{
						m_strUserNickName		= value;
					}
				}
				else if( IsKey( id, 105403 ) )
				{
					m_nRepresentLevel			= int.Parse(value);
				}
				else if( IsKey( id, 52820, 51717 ) )
				{
					m_nRepresentUID				= int.Parse(value);
				}
				else if( IsKey( id, 53637 ) )
				{
					m_lLastDate					= long.Parse(value);
				}
				else if( IsKey( id, 46668 ) )
				{
					m_nType						= int.Parse(value);
				}
				else if( IsKey( id, 48544, 52805 ) )
				{
					m_lExp						= long.Parse(value);
				}
			}

		}
	}

	/// <summary>
	/// Looks up each listed entry again on every call and returns false when none match.
	/// </summary>
	static bool IsKey( string id, params int[] keys )
	{
		foreach( int key in keys )
		{
			if( id == StringTable.Get( key ) )
			{
				return true;
			}
		}
		return false;
	}
	
}
