using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pairs a slot with its last fetched damage; list order is the ranking.
/// </summary>
public class WorldBossDamageContributeInfo
{
	public int m_nTotalDmg;
	public UIWorldBossDamageInfoSlot m_cSlot;

	public WorldBossDamageContributeInfo()
	{
		m_nTotalDmg = 0;
	}
}

public class UIWorldBossDamageInfo : MonoBehaviour 
{
	static int MAX_USER_SLOT = 12;

	public GameObject m_gObjCloseBtn = null;
	public Transform m_tmSlotListParent = null;
	public UIWorldBossDamageInfoSlot m_cOriginSlot = null;
	public Transform m_tmMe_Arrow = null;
	private Transform [] m_tmDamageInfo = new Transform[MAX_USER_SLOT];

	private int m_nBigger_FirstDamage = 0;
	private Transform m_tm;
	private Vector3 [] m_vRankPos = new Vector3[MAX_USER_SLOT];
	private List<WorldBossDamageContributeInfo> m_listTotalDamage = new List<WorldBossDamageContributeInfo>();

	public void Init()
	{
		m_cOriginSlot.gameObject.SetActive(false);
		m_listTotalDamage.Clear();
		m_tm = gameObject.transform;

		InGameMainWorldBoss inGameMain = (InGameLoader.m_cInGameMain as InGameMainWorldBoss);
		for(int i = 0; i < InGameLoader.m_cInGameMain.NowAllyList.Count;i++)
		{
			// Only the first 12 allies get a slot, and allies without char info are skipped, so
			// the list can be shorter.
			if(i >= MAX_USER_SLOT) break;

			ObjectActor objActor = InGameLoader.m_cInGameMain.NowAllyList[i];
			if(objActor.m_cCharInfo != null)
			{
				eELEMENTTYPE eElment = DamageAttributeManager.getInstance().GetLastAttributeNormalDamage(objActor);

				GameObject newObj = Instantiate(m_cOriginSlot.gameObject) as GameObject;
				newObj.transform.parent = m_tmSlotListParent;
				newObj.transform.localScale = Vector3.one;
				newObj.transform.localPosition = Vector3.zero;
				newObj.gameObject.SetActive(true);

				WorldBossDamageContributeInfo contributorInfo = new WorldBossDamageContributeInfo();
				contributorInfo.m_cSlot = newObj.GetComponent<UIWorldBossDamageInfoSlot>();
				contributorInfo.m_cSlot.m_nRank = i + 1;
				contributorInfo.m_cSlot.SetRankUI();
				contributorInfo.m_nTotalDmg = 0;

				contributorInfo.m_cSlot.SetActor(objActor, eElment);
				
				m_listTotalDamage.Add(contributorInfo);

				// Requires the current main to be InGameMainWorldBoss with m_cMyActor set.
				if(inGameMain.m_cMyActor.Equals(objActor))
				{
					m_tmMe_Arrow.parent = newObj.transform;
				}
			}
		}

		// Slots sit 90 apart, centered: with 4 slots x is -135, -45, 45, 135; m_vRankPos keeps
		// each rank's spot.
		float fStartPos = (m_listTotalDamage.Count - 1) * 45.0f;

		for(int i = 0; i < m_listTotalDamage.Count; i++)
		{
			m_listTotalDamage[i].m_cSlot.m_nRank = i + 1;
			float youPos = i * 90.0f;
			m_listTotalDamage[i].m_cSlot.gameObject.transform.localPosition = new Vector3(-fStartPos + youPos, 0.0f, 0.0f);
			m_vRankPos[i] = m_listTotalDamage[i].m_cSlot.gameObject.transform.localPosition;
			m_listTotalDamage[i].m_cSlot.SetRankParent();
		}
	}

	void Update()
	{
#if UNITY_EDITOR
		if(m_listTotalDamage.Count > 4 && Input.GetKeyDown(KeyCode.S))
		{
			m_listTotalDamage[2].m_cSlot.MoveGoalPosition(m_vRankPos[4], false, 4);
			m_listTotalDamage[4].m_cSlot.MoveGoalPosition(m_vRankPos[2], true, 2);
		}
		if(m_listTotalDamage.Count > 4 && Input.GetKeyDown(KeyCode.A))
		{
			m_listTotalDamage[2].m_cSlot.MoveGoalPosition(m_vRankPos[2], true, 2);
			m_listTotalDamage[4].m_cSlot.MoveGoalPosition(m_vRankPos[4], false, 4);
		}
#endif

		if(m_tm == null) return;

		if(InGameLoader.m_cInGameMain == null || InGameLoader.m_cInGameMain.NowAllyList == null)
			return;
		
		// No moves while the panel is closed (scale zero or NaN).
		if(m_tm.localScale.x.Equals(float.NaN) || m_tm.localScale.x <= 0.0f) return;
		
		for(int i = 0; i < m_listTotalDamage.Count; i++)
		{
			// After sorting, a slot whose stored rank differs from its index moves to that index's
			// spot.
			if((i + 1) != m_listTotalDamage[i].m_cSlot.m_nRank)
			{
				bool bDownRank;
				// bDownRank is true when the old rank number was larger, e.g. old rank 5 now at
				// index 2.
				if(i < m_listTotalDamage[i].m_cSlot.m_nRank)
				{
					bDownRank = true;
				}
				else
				{
					bDownRank = false;
				}
				m_listTotalDamage[i].m_cSlot.m_nRank = i + 1;
				m_listTotalDamage[i].m_cSlot.MoveGoalPosition(m_vRankPos[i], bDownRank, i + 1);
				m_listTotalDamage[i].m_cSlot.SetRankUI();

				// Percent of top damage, rounded up: 450 of 1000 gives 45; only slots that moved
				// are updated.
				int nRate = Mathf.CeilToInt((float)m_listTotalDamage[i].m_nTotalDmg / (float)m_nBigger_FirstDamage * 100);

				m_listTotalDamage[i].m_cSlot.SetRankFont(nRate);
			}
		}
	}

	public void UpdateDamageInfo()
	{
		m_nBigger_FirstDamage = 0;

		for(int i = 0; i < m_listTotalDamage.Count; i++)
		{
			// Inactive slots keep their previous total but are still sorted.
			if(m_listTotalDamage[i].m_cSlot.gameObject.activeSelf)
			{
				m_listTotalDamage[i].m_nTotalDmg = m_listTotalDamage[i].m_cSlot.Actor.GetElementTotalDamage();
				m_nBigger_FirstDamage = m_listTotalDamage[i].m_nTotalDmg > m_nBigger_FirstDamage ? m_listTotalDamage[i].m_nTotalDmg : m_nBigger_FirstDamage;
			}
		}

		// Descending by damage; List.Sort is unstable, so equal totals may swap order and move
		// slots.
		m_listTotalDamage.Sort((actor1, actor2) => 
		{
			if(actor2.m_nTotalDmg < actor1.m_nTotalDmg)
			{
				return -1;
			}
			if(actor2.m_nTotalDmg > actor1.m_nTotalDmg)
			{
				return 1;
			}
			else
			{
				return 0;
			}
		});
	}

	/////////////////////////////////////////////////////////////////////////////////
	public void OnClose(GameObject _gObjsender)
	{
		InGameLoader.m_cInGameStarter.OnReleaseDmgInfo();
	}

	/////////////////////////////////////////////////////////////////////////////////
	void OnDestroy()
	{
		Common.Util.Del<GameObject>(ref m_gObjCloseBtn);
		Common.Util.Del<Transform>(ref m_tmDamageInfo);

		if(m_listTotalDamage != null)
		{
			m_listTotalDamage.Clear();
		}
		Common.Util.Del<WorldBossDamageContributeInfo>(ref m_listTotalDamage);
	}

	public bool IsOpen()
	{
		// Closed means the scale is exactly zero.
		if(m_tm.localScale == Vector3.zero)
			return false;
		
		return true;
	}
}
