/*
 * Sets up the achievement screen's tab buttons and their "new" badges. Awake shows the first tab
 * only once IsClearStage(2, 3) is true, and moves the other two tabs to fill the space. A tab
 * click turns the button index into an eACHIEVEMENT_TYPE and passes it to UIAchievement for
 * sorting and logging. The badge methods map a type to a tab by subtracting one from its value.
 */
using UnityEngine;

public class UIAchievementTab : MonoBehaviour
{
	public static int	OPEN_DAILY_MISSION_CHAPTER;
	public static int	OPEN_DAILY_MISSION_STAGE;
	private readonly Vector3 CHALLENAGE_POS_WITH_DAILY = new Vector3(-70f, 0f, 0f);
	private readonly Vector3 CHALLENAGE_POS_NO_DALILY = Vector3.zero;
	
	private readonly Vector3 ACHIVE_POS_WITH_DAILY = new Vector3(167f, 0f, 0f);
	private readonly Vector3 ACHIVE_POS_NO_DAILY = new Vector3(238f, 0f, 0f);
	
	public UIImageTabButtonInstance[] m_TabList;
	public UIAchievement			  m_UIAchievement;
	[HideInInspector]
	public eACHIEVEMENT_TYPE		  m_eTab;

	public	bool		m_bActiveDailyMission;

	void Awake()
	{
		if (null == m_UIAchievement) 
		{
			GameObject achievement = GameObject.Find("UIAchievement");
			m_UIAchievement = achievement.GetComponent<UIAchievement>();
		}

		m_bActiveDailyMission = UserInfo.getInstance().IsClearStage(2, 3);

		m_TabList[0].gameObject.SetActive(m_bActiveDailyMission);
		if (!m_bActiveDailyMission)
		{
			// The gap between the two tabs stays nearly the same: 238 without the first tab and
			// 237 with it.
			m_TabList[1].transform.localPosition = CHALLENAGE_POS_NO_DALILY;
			m_TabList[2].transform.localPosition = ACHIVE_POS_NO_DAILY;
		}
		else
		{
			m_TabList[1].transform.localPosition = CHALLENAGE_POS_WITH_DAILY;
			m_TabList[2].transform.localPosition = ACHIVE_POS_WITH_DAILY;
		}
	}

	void OnChangeTab(GameObject _gObjsender)
	{
		UIImageTabButtonInstance _cSender = _gObjsender.GetComponent<UIImageTabButtonInstance>();
		if(_cSender != null )
		{
			// The button index is cast straight to the enum, so each button's m_nBtnIdx must equal
			// its type's value.
			m_eTab = (eACHIEVEMENT_TYPE)_cSender.m_nBtnIdx;
			m_UIAchievement.Sort( m_eTab );
			m_UIAchievement.AchievementLogScreen( m_eTab );
		}
	}

	public void	NewMarkEnable( eACHIEVEMENT_TYPE _type, bool _enable )
	{
		// A type with value 1 maps to m_TabList[0], the tab that Awake may hide.
		int _idx = (int)_type - 1;

		Transform _newMark = m_TabList[_idx].transform.FindChild("Image_New");
		if( _newMark )
		{
			_newMark.gameObject.SetActive(_enable);
		}
	}

	public void NewMarkCount( eACHIEVEMENT_TYPE _type, int _nCount )
	{
		int _idx = (int)_type - 1;

		Transform _newMark = m_TabList[_idx].transform.FindChild("Image_New");
		if( _newMark )
		{
			_newMark.gameObject.SetActive(_nCount > 0);
		}

		Transform _label = _newMark.FindChild("Label");
		if( _label != null )
		{
			UILabel _newLabel = _label.GetComponent<UILabel>();

			// Counts above 9 are capped in the display: 12 shows "+9", while 9 shows "9".
			_newLabel.text = _nCount > 9 ? "+9" : _nCount.ToString();
		}
	}

	public void OnDestroy()
	{
		Common.Util.Del(ref m_TabList);
		Common.Util.Del(ref m_UIAchievement);
	}
}
