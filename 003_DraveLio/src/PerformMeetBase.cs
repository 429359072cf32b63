/*
 * Holds the shared state and hooks for a hero-meeting cutscene. The owner assigns the main game
 * object, allies, enemies and a handler, and Initialize loads the HeroGetInfo rows for a group.
 * BeginPerform, Progress, SetIndicator and OnTouchEvent are empty hooks for subclasses to
 * override.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PerformMeetBase : MonoBehaviour {

	protected List< HeroGetInfo > m_lData;
	protected int m_nHeroGetGroupID;
	protected InGameMainBase m_cInGameMainBase;
	protected PerformMeetHandler m_cHandler;
	
	protected HeroGetInfo m_cHeroGetInfo;
	
	protected List< ObjectActor > m_lAllies = new List< ObjectActor >();
	protected List< ObjectActor > m_lEnemies = new List< ObjectActor >();
	
	public virtual void AssignInGameMainBase (InGameMainBase _cInGameMainBase)
	{
		m_cInGameMainBase = _cInGameMainBase;
	}
	
	public virtual void SetAllies (List< ObjectActor > _lAllies)
	{
		m_lAllies.Clear ();
		
		// Walks the input from the back and keeps only active allies, so m_lAllies is in reverse
		// input order.
		for (int i = _lAllies.Count - 1 ; i >= 0; --i)
		{
			if (_lAllies[i].gameObject.activeSelf == true)
			{
				m_lAllies.Add(_lAllies[i]);
			}
		}
		
		// Replaces the preloading process's play ally list with the kept allies' hero infos, in
		// m_lAllies order.
		SingletonTemplate<SceneManager>.Instance.m_cInGamePreLoadingProcess.m_listPlayAllyList.Clear ();
		
		for (int i = 0 ; i < m_lAllies.Count; ++i)
		{
			SingletonTemplate<SceneManager>.Instance.m_cInGamePreLoadingProcess.m_listPlayAllyList.Add(m_lAllies[i].m_cInvenHeroInfo);
		}
	}
	
	public virtual void SetEnemies (List< ObjectActor > _lEnemies)
	{
		m_lEnemies.Clear ();
		
		// Keeps only active enemies, in their original order.
		for (int i = 0 ; i < _lEnemies.Count; ++i)
		{
			if (_lEnemies[i].gameObject.activeSelf == true)
			{
				m_lEnemies.Add(_lEnemies[i]);
			}
		}
	}
	
	public void SetHandler (PerformMeetHandler _cHandler)
	{
		m_cHandler = _cHandler;
	}
	
	public virtual void Initialize (int _nGroupUID)
	{
		m_nHeroGetGroupID = _nGroupUID;
		
		m_lData = ManagerBase<HeroGetManager>.getInstance().GetListWithGroupUID(m_nHeroGetGroupID);
		
		// With no rows, this logs an error and returns, leaving m_cHeroGetInfo unset and creating
		// no dialog.
		if (m_lData == null || m_lData.Count == 0)
		{
			Debug.LogError("PerformMeetBase Initialzie Error: Not include HeroGetGroupUID -> " + m_nHeroGetGroupID + " Data");
			
			return;
		}

		m_cHeroGetInfo = m_lData[0];

		// 대사가 없는 경우가 있음. (궁수 3 조각)
		if (m_cInGameMainBase != null)
		{
			m_cInGameMainBase.CreateDialog ();
			m_cInGameMainBase.m_cDialog.gameObject.SetActive (false);
		}
	}
	
	public virtual void BeginPerform ()
	{
		
	}
	
	public virtual void Progress ()
	{
		
	}
	
	public virtual void SetIndicator (Transform _trIndicator, Transform _trIndicatorEffect)
	{
		
	}
	
	public virtual void OnTouchEvent ()
	{
	}

	protected virtual void OnDestroy ()
	{
		Common.Util.Del<HeroGetInfo>(ref m_lData);
		Common.Util.Del<InGameMainBase>(ref m_cInGameMainBase);
		Common.Util.Del<PerformMeetHandler>(ref m_cHandler);
		Common.Util.Del<HeroGetInfo>(ref m_cHeroGetInfo);
	}
}
