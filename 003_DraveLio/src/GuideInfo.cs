/// <summary>
/// Describes one guide entry: title key, page, UID, resource key and an activation condition.
/// IsActiveGuide treats a condition type of 0 or less as always active. ACCOUNT_LV requires an
/// account level at least equal to the parsed number. STAGE_CLEAR splits text such as "3-7" at the
/// dash and asks IsClearStage about both numbers. Null info or any other type gives false, and
/// non-numeric text makes int.Parse throw.
/// </summary>
public class GuideInfo
{
	public string m_strGuideTitleKey;
	public int m_nPageValue = -1;
	public int m_nGuideUID = -1;
	public string m_strResKey;
	public int m_nActiveConditionType;
	public string m_strActiveConditionInfo;

	public GuideInfo()
	{
		m_strGuideTitleKey = string.Empty;
		m_nPageValue = -1;
		m_nGuideUID = -1;
		m_strResKey	= string.Empty;

		m_nActiveConditionType = 0;
		m_strActiveConditionInfo = string.Empty;
	}

	~GuideInfo(){}

	public bool IsActiveGuide()
	{
		if( m_nActiveConditionType <= 0 ) { return true; }

		if( m_strActiveConditionInfo == null ) { return false; }

		switch( (GuideManager.eACTIVE_CONDITION_TYPE)m_nActiveConditionType )
		{
		case GuideManager.eACTIVE_CONDITION_TYPE.ACCOUNT_LV:
			UserInfo cUserInfo = UserInfo.getInstance();
			if( cUserInfo.m_cAccountInfo.level >= int.Parse( m_strActiveConditionInfo ) ) { return true; }
			break;
		case GuideManager.eACTIVE_CONDITION_TYPE.STAGE_CLEAR:
			string[] strSpilte = m_strActiveConditionInfo.Split('-');
			if( strSpilte == null ||
				strSpilte.Length < 2 ||
				strSpilte[0] == null ||
				strSpilte[1] == null ) { return false; }
			return UserInfo.getInstance().IsClearStage( int.Parse( strSpilte[0] ), int.Parse( strSpilte[1] ) );
		default:
			break;
		}

		 return false;
	}
}
