/*
 * Drives a damage-ranking panel. Init fills up to five slots with allied heroes, creates a
 * DamageContributeInfo for each, and records the slots' starting positions as rank positions.
 * UpdateDamageInfo reads each active slot's total, keeps the highest one and sorts the list in
 * descending order. Update then gives each slot its total against that top value and moves any
 * slot whose list index changed to the position of that rank. Update does nothing until Init has
 * set m_tm, or while the panel's scale is zero, negative or NaN.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Links a slot to its latest total damage and its rank index. -1 means not yet placed, so the
/// first Update moves every slot.
/// </summary>
public class DamageContributeInfo
{
	public int m_nTotalDmg;
	public int m_nDamageRank;
	public UIDamageInfoSlot m_cSlot = null;
	
	public DamageContributeInfo()
	{
		m_nTotalDmg = 0;
		m_nDamageRank = -1;
	}
}

public class UIDamageInfo  : MonoBehaviour {
	private static int MAX_USER_SLOT = 5;

	///<summary>
	/// 이하 위젯 담당
	/// </summary>
	public GameObject m_gObjTitle;				// 제목
	public GameObject m_gObjCloseBtn;			// Close 버튼

	public UISprite m_sprBG;					// 백그라운드

	public UILabel m_lblDamageDesc;				// 데미지 설명

	public UISprite[] m_sprProfile;				// 얼굴.
	public UILabel[] m_lblLevel; 				// Level.
	public UISprite[] m_sprElement;				// Element Type.

	public UIDamageInfoSlot[] m_cDamageInfo;				// Component

	/// <summary>
	/// Slot transforms, filled in Init in the same order as the slots.
	/// </summary>
	private Transform[] m_tmDamageInfo = new Transform [MAX_USER_SLOT];

	/// <summary>
	/// Local positions of the slots as laid out, indexed by rank; the slot ranked i moves to entry
	/// i.
	/// </summary>
	private Vector3[] m_vRankPos = new Vector3 [MAX_USER_SLOT];

	private List<DamageContributeInfo> m_listTotalDamage = new List<DamageContributeInfo>();

	/// <summary>
	/// Highest total from the last UpdateDamageInfo; each slot's display is scaled against it.
	/// </summary>
	private int m_nBigger_FirstDamage = 0;

	private Transform m_tm;

	// Use this for initialization
	public void Init()
	{
		SetLayOut();

		int i;
		int count = 0;
		
		// Cleared so that calling Init again does not duplicate entries.
		m_listTotalDamage.Clear();

		m_tm = this.gameObject.transform;

		for(i = 0; i < InGameLoader.m_cInGameMain.NowAllyList.Count; i++)
		{
			// Employed allies are skipped, but i still advances and the cut-off at 480 tests the
			// list index, not the slot count. Only the first five list entries are considered:
			// with entry 1 employed, at most four slots fill.
			if(InGameLoader.m_cInGameMain.NowAllyList[i].m_bIsEmployed == true)
				continue;

			if(i >= 5) // 앞에서부터 순차적으로 5명 뽑기.
				break;

			// 프로필 보여주기.
			if(InGameLoader.m_cInGameMain.NowAllyList[i].m_cCharInfo != null)
			{
				// Only HERO entries that have character info get a slot, and count advances only
				// here, so filled slots stay packed from index 0.
				if(InGameLoader.m_cInGameMain.NowAllyList[i].m_eHeroType == eACTOR_INGAME_TYPE.HERO)
				{
					UI_Manager.Instance.SetInGameProfile(InGameLoader.m_cInGameMain.NowAllyList[i].m_cCharInfo.m_eClassType, ref m_sprProfile[count]);

					eELEMENTTYPE eAttribute = BaseListManager<DamageAttributeManager, DamageAttributeInfo, int>.getInstance().GetLastAttributeNormalDamage(InGameLoader.m_cInGameMain.NowAllyList[i]);
					m_sprElement[count].spriteName = UI_Manager.Instance.GetAttributeImageName(eAttribute);
					m_lblLevel[count].text = InGameLoader.m_cInGameMain.NowAllyList[i].m_cInvenHeroInfo.level.ToString();

					m_cDamageInfo[count].SetActor(InGameLoader.m_cInGameMain.NowAllyList[i]);

					m_tmDamageInfo[count] = m_cDamageInfo[count].gameObject.transform;

					DamageContributeInfo cDmgInfo = new DamageContributeInfo();
					cDmgInfo.m_cSlot = m_cDamageInfo[count];
					cDmgInfo.m_nTotalDmg = 0;
					m_listTotalDamage.Add(cDmgInfo);

					m_cDamageInfo[count++].gameObject.SetActive(true);
				}
			}
		}

		// Rank positions are captured from the slots' current layout, so SetLayOut must run first,
		// which it does at the top of Init.
		for(int n = 0; n < m_cDamageInfo.Length; n++)
		{
			m_vRankPos[n] = m_cDamageInfo[n].gameObject.transform.localPosition;
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		if(m_tm == null)
			return;

		if(InGameLoader.m_cInGameMain == null  || InGameLoader.m_cInGameMain.NowAllyList == null)
			return;
			
		// Equals, unlike ==, returns true for NaN compared with NaN, so this check catches a NaN
		// scale.
		if(m_tm.localScale.x.Equals(float.NaN) || m_tm.localScale.x <= 0)
			return;

		for(int i = 0; i < m_listTotalDamage.Count; i++)
		{
			m_listTotalDamage[i].m_cSlot.UpdateDamageInfo(m_nBigger_FirstDamage, m_listTotalDamage[i].m_nTotalDmg);
			// Slots are moved only when their rank index changes, not every frame.
			if(i != m_listTotalDamage[i].m_nDamageRank)
			{
				m_listTotalDamage[i].m_nDamageRank = i;
				m_listTotalDamage[i].m_cSlot.MoveGoalPosition(m_vRankPos[i]);
			}
		}
	}
	
	public void UpdateDamageInfo()
	{
		m_nBigger_FirstDamage = 0;

		for(int i = 0; i < m_listTotalDamage.Count; i++)
		{
			// 총 데미지가 활성화 안되어 있다면.
			if(m_listTotalDamage[i].m_cSlot.gameObject.activeSelf == false)
				continue;
			
			// Reads the actor's accumulated total and tracks the largest one for the bar scaling.
			m_listTotalDamage[i].m_nTotalDmg = m_listTotalDamage[i].m_cSlot.Actor.GetElementTotalDamage();

			m_nBigger_FirstDamage = m_listTotalDamage[i].m_nTotalDmg > m_nBigger_FirstDamage ? m_listTotalDamage[i].m_nTotalDmg : m_nBigger_FirstDamage;
		}
		
		// 순위 정렬.
		m_listTotalDamage.Sort( (DamageContributeInfo actor1, DamageContributeInfo actor2)=>{					
			if (actor2.m_nTotalDmg < actor1.m_nTotalDmg) return -1;
			if (actor2.m_nTotalDmg > actor1.m_nTotalDmg) return 1;
			return 0;
		} );
	}
	
	/// <summary>
	/// 버튼 처리
	/// </summary>
	/// <param name="_gObjsender"></param>
	public void OnClose(GameObject _gObjsender)
	{
		// Closing is handed to the in-game starter.
		InGameLoader.m_cInGameStarter.OnReleaseDmgInfo();
	}

	private void SetLayOut()
	{
		// Ranking arena uses a taller panel: title at 260 instead of 220, background 560 instead
		// of 480, and the slot group raised by 54.
		if(GlobalVariables.g_eGameMode == eGAMEMODE.PVP && GlobalVariables.g_eArenaMode == UIArena.eMode.RANKING)
		{
			m_gObjTitle.transform.localPosition = new Vector3(0, 260, 0);
			m_gObjCloseBtn.transform.localPosition = new Vector3(367, 262, 0);
			m_lblDamageDesc.transform.localPosition = new Vector3(0, -260, 0);
			m_sprBG.height = 560;
			m_cDamageInfo[0].transform.parent.localPosition = new Vector3(0, 54, 0);
		}
		else
		{
			m_gObjTitle.transform.localPosition = new Vector3(0, 220, 0);
			m_gObjCloseBtn.transform.localPosition = new Vector3(367, 222, 0);
			m_lblDamageDesc.transform.localPosition = new Vector3(0, -220, 0);
			m_sprBG.height = 480;
			m_cDamageInfo[0].transform.parent.localPosition = Vector3.zero;
		}
	}

	#region Destroy
	/// <summary>
	/// Clears the damage list before handing it and the widget arrays to Common.Util.Del.
	/// </summary>
	private void OnDestroy()
	{
		Common.Util.Del(ref m_gObjCloseBtn);						// 닫기.
		
		Common.Util.Del(ref m_sprProfile);							// 얼굴.
		Common.Util.Del(ref m_lblLevel);							// 레벨.
		Common.Util.Del(ref m_sprElement);							// Element Type.

		Common.Util.Del(ref m_cDamageInfo);
		Common.Util.Del(ref m_tmDamageInfo);
		
		if(m_listTotalDamage != null)
			m_listTotalDamage.Clear();

		Common.Util.Del(ref m_listTotalDamage);
	}
	#endregion

	/// <summary>
	/// Any scale other than exactly zero counts as open; m_tm is assigned in Init.
	/// </summary>
	public bool IsOpen()
	{
		if(m_tm.localScale == Vector3.zero)
			return false;
		else
			return true;
	}
}
