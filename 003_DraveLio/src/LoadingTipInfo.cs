/*
 * Holds one loading screen tip row: its type, subtype, title, background key, target resources,
 * names, grades, effect keys and up to five sub tips with titles. SetDataList is the only filler
 * shown; it routes each table cell by eSaveListType. Tip cells replace a whole string field, while
 * the target and effect cells are split on commas and appended to lists. Those lists stay null
 * until the first matching cell arrives, so readers must expect null.
 */
using UnityEngine;
using System.Collections.Generic;


public class LoadingTipInfo  {
	public int			m_nUID;

	public enum eLoadingTipInfoType
	{
		NONE = -1,
		TYPE_1,			// 타입 1
		TYPE_2,			// 타입 2
		TYPE_3,			// 타입 3
		TYPE_4,			// 타입 4
		IMAGE_CUT,		// 이미지 넷상
	}
	public eLoadingTipInfoType m_eLoadingType = eLoadingTipInfoType.NONE;

	public enum eLoadingTipSubType
	{
		NONE = 0,
		NORMAL_IMAGE,
		GUIDE_IMAGE,
	}
	public eLoadingTipSubType m_eSubType = eLoadingTipSubType.NONE;

	/// <summary>
	/// MAX is not handled in SetDataList. The SLT_TIP entries cover only the main tip and sub tips
	/// 1 to 3, so sub tips 4 and 5 and all sub tip titles are not written by SetDataList.
	/// </summary>
	public enum eSaveListType
	{
		NONE = -1,
		RES_TARGET,
		RES_EFFECT,
		TARGET_NAME,
		TARGET_GRADE,
		SLT_TIP_MAIN,
		SLT_TIP_SUB_1,
		SLT_TIP_SUB_2,
		SLT_TIP_SUB_3,
		MAX,
	}

	public string		m_strTitle;

	public int			m_nResTableIdx;

	public string		m_strResKey_BG;
	public List<string> m_strResKey_TargetList;
	public List<string> m_strTargetNameList;
	public List<int		> m_nTargetGradeList;

	public List<string>	m_strEffectResKeyList;

	public string		m_strMainTip;

	public string		m_strSubTipTitle1;
	public string		m_strSubTip1;
	
	public string		m_strSubTipTitle2;
	public string		m_strSubTip2;


	public string		m_strSubTipTitle3;
	public string		m_strSubTip3;

	
	public string		m_strSubTipTitle4;
	public string		m_strSubTip4;

	
	public string		m_strSubTipTitle5;
	public string		m_strSubTip5;
	public int			m_nShowProperty;
	


	public LoadingTipInfo()
	{
		m_nUID				= 0;
		m_eLoadingType		= eLoadingTipInfoType.NONE;
		m_eSubType			= eLoadingTipSubType.NONE;
		m_strTitle			= "";
		m_nResTableIdx		= 0;
		m_strResKey_BG		= "";
		m_strResKey_TargetList	= null;
		m_strTargetNameList		= null;
		m_nTargetGradeList		= null;
		m_strEffectResKeyList	= null;
		m_strMainTip		= "";
		m_strSubTipTitle1	= "";
		m_strSubTip1		= "";
		m_strSubTipTitle2	= "";
		m_strSubTip2		= "";
		m_strSubTipTitle3	= "";
		m_strSubTip3		= "";
		m_strSubTipTitle4	= "";
		m_strSubTip4		= "";
		m_strSubTipTitle5	= "";
		m_strSubTip5		= "";
		m_nShowProperty		= 0;
	}
	~LoadingTipInfo()
	{
		m_strTitle			= "";
		m_strResKey_BG		= "";
		m_strResKey_TargetList		= null;
		m_strTargetNameList			= null;
		m_nTargetGradeList			= null;
		m_strEffectResKeyList		= null;

		m_strMainTip		= "";
		m_strSubTipTitle1	= "";
		m_strSubTip1		= "";
		m_strSubTipTitle2	= "";
		m_strSubTip2		= "";
		m_strSubTipTitle3	= "";
		m_strSubTip3		= "";
		m_strSubTipTitle4	= "";
		m_strSubTip4		= "";		
		m_strSubTipTitle5	= "";
		m_strSubTip5		= "";
	}


	public void SetDataList( eSaveListType _eType, string _strData )
	{
		if( _strData == null )
			return;

		// The tip cells are whole texts, not lists.
		switch( _eType )
		{
			case eSaveListType.SLT_TIP_MAIN:	m_strMainTip = _strData;	return;
			case eSaveListType.SLT_TIP_SUB_1:	m_strSubTip1 = _strData;	return;
			case eSaveListType.SLT_TIP_SUB_2:	m_strSubTip2 = _strData;	return;
			case eSaveListType.SLT_TIP_SUB_3:	m_strSubTip3 = _strData;	return;
		}

		// List cells append rather than replace, so calling twice with the same type doubles the
		// entries. NONE, MAX and TARGET values other than the four handled below are split but
		// change nothing.
		string strData = _strData; 
		string[] strArray = strData.Split(',');


		foreach( string data in strArray )
		{
			switch( _eType )
			{
				case eSaveListType.RES_TARGET:
					if( null == m_strResKey_TargetList )
					{
						m_strResKey_TargetList = new List<string>();
					}
					m_strResKey_TargetList.Add( data );
					break;

				case eSaveListType.TARGET_NAME:
					if( null == m_strTargetNameList )
					{
						m_strTargetNameList = new List<string>();
					}
					m_strTargetNameList.Add( data );
					break;
					
				case eSaveListType.TARGET_GRADE:
					if( null == m_nTargetGradeList )
					{
						m_nTargetGradeList = new List<int>();
					}
					// int.Parse throws on a non-number, and an empty cell or an empty piece
					// between commas counts as one. For example, "3,,5" adds 3 and then throws.
					// String lists keep empty pieces as "" entries.
					m_nTargetGradeList.Add( int.Parse( data ) );
					break;

				case eSaveListType.RES_EFFECT:
					if( null == m_strEffectResKeyList )
					{
						m_strEffectResKeyList = new List<string>();
					}
					m_strEffectResKeyList.Add( data );
					break;
			}
		}
	}
}
